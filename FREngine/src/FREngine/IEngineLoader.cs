/*
 * Declares the loader that starts the engine: InitializeEngine returns the IEngine that all other
 * calls go through, and ExplicitlyUnload is its only other member.
 */
namespace FREngine
{
    using System;
    using System.Runtime.InteropServices;

    [ComImport, Guid("12001032-0000-1056-976E-008048D53AE3")]
    public interface IEngineLoader
    {
        [DispId(3)]
        void ExplicitlyUnload();
        /// <summary>
        /// A call with no arguments sends "0" for every string and true for IsSharedCPUCoresMode;
        /// each string is marshalled as a BSTR.
        /// </summary>
        [DispId(5)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IEngine InitializeEngine([In, MarshalAs(UnmanagedType.BStr)] string CustomerProjectId = "0", [In, MarshalAs(UnmanagedType.BStr)] string LicensePath = "0", [In, MarshalAs(UnmanagedType.BStr)] string LicensePassword = "0", [In, MarshalAs(UnmanagedType.BStr)] string FREngineDataFolder = "0", [In, MarshalAs(UnmanagedType.BStr)] string FREngineTempFolder = "0", [In] bool IsSharedCPUCoresMode = true);
    }
}
