/*
 * Declares an image view; GetBitmap applies an IImageModification and returns the bitmap as an
 * IHandle.
 */
namespace FREngine
{
    using System;
    using System.Runtime.InteropServices;

    [ComImport, Guid("1200104C-0000-1056-976E-008048D53AE3")]
    public interface IImage
    {
        [DispId(8)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IHandle GetBitmap([In, MarshalAs(UnmanagedType.Interface)] IImageModification Modification);
    }
}
