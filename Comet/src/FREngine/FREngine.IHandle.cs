using System;
using System.Runtime.InteropServices;

namespace FREngine
{
    #region IHandle Interface
    /// <summary>
    /// Wraps a native bitmap handle; CloseHandle must be called once the handle is no longer used,
    /// otherwise the bitmap stays allocated outside the garbage collector.
    /// </summary>
    [Guid("12001048-0000-1056-976E-008048D53AE3")]
	[ComImport, 
    TypeIdentifier] 
    public interface IHandle
    {
        #region Properties

        // <summary>
        // Returns a Handle.
        // </summary>
        IntPtr Handle { [DispId(2)] get; }

        #endregion

        #region Methods

        // <summary>
        // Releases a Handle associated to a bitmap.
        // </summary>
        [DispId(6)]
        void CloseHandle();

        #endregion
    }
    #endregion
}
