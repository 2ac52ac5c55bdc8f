using System;
using System.Runtime.InteropServices;

namespace FREngine
{
    #region IImage Interface

    /// <summary>
    /// Image view from the engine; GetBitmap returns an IHandle whose native bitmap the caller owns
    /// and releases through CloseHandle.
    /// </summary>
    [Guid("1200104C-0000-1056-976E-008048D53AE3")]
	[ComImport, 
    TypeIdentifier] 
    public interface IImage
    {
        #region Methods

        // <summary>
        // Returns a handle of a Windows bitmap object associated with this image.
        // </summary>
        // <param name="Modification">Specifies parameters for unliving modifications to the image.</param>
        // <returns>A handle of a Windows bitmap object associated with this image.</returns>
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(8)]
        IHandle GetBitmap (
            [In, MarshalAs(UnmanagedType.Interface)] IImageModification Modification);

        #endregion
    }
    #endregion
}
