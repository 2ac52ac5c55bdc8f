/*
 * Wraps a native handle: Handle reads it as an IntPtr and CloseHandle is the paired call.
 */
namespace FREngine
{
    using System;
    using System.Runtime.InteropServices;

    [ComImport, Guid("12001048-0000-1056-976E-008048D53AE3")]
    public interface IHandle
    {
        [DispId(2)]
        IntPtr Handle { get; }
        [DispId(6)]
        void CloseHandle();
    }
}
