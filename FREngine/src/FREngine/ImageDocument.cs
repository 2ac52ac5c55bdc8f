namespace FREngine
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Page image object; its members are those of IImageDocument.
    /// </summary>
    [ComImport, Guid("1200104D-0000-1056-976E-008048D53AE3")]
    public interface ImageDocument : IImageDocument
    {
    }
}
