/*
 * Returned by IImage.GetBitmap; Handle yields the native handle as an IntPtr.
 */
namespace FREngine
{
    using System;
    using System.Runtime.InteropServices;

    [ComImport, Guid("12001048-0000-1056-976E-008048D53AE3"), TypeIdentifier]
    public interface IHandle
    {
        IntPtr Handle { [DispId(2)] get; }

        [DispId(6)]
        void CloseHandle();
    }
}
