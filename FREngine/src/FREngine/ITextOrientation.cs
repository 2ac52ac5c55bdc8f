/*
 * Result of IFRPage.DetectOrientation; RotationType can be read and written through one DispId.
 */
namespace FREngine
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [Guid("120010A3-0000-1056-976E-008048D53AE3"), ComImport]
    public interface ITextOrientation
    {
        [DispId(2)]
        RotationTypeEnum RotationType { get; [param: In] set; }
    }
}
