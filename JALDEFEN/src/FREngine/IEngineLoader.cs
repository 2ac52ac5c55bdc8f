/*
 * Entry point that returns the IEngine used for all later document and parameter creation;
 * ExplicitlyUnload is its only other member.
 */
namespace FREngine
{
    using System;
    using System.Runtime.InteropServices;

    [ComImport, TypeIdentifier, Guid("12001032-0000-1056-976E-008048D53AE3")]
    public interface IEngineLoader
    {
        [DispId(3)]
        void ExplicitlyUnload();
        /// <summary>
        /// Every string argument defaults to "0" and IsSharedCPUCoresMode defaults to true, so a
        /// call with no arguments sends those values as BSTRs.
        /// </summary>
        [DispId(5)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IEngine InitializeEngine([In, MarshalAs(UnmanagedType.BStr)] string CustomerProjectId = "0", [In, MarshalAs(UnmanagedType.BStr)] string LicensePath = "0", [In, MarshalAs(UnmanagedType.BStr)] string LicensePassword = "0", [In, MarshalAs(UnmanagedType.BStr)] string FREngineDataFolder = "0", [In, MarshalAs(UnmanagedType.BStr)] string FREngineTempFolder = "0", [In] bool IsSharedCPUCoresMode = true);
    }
}
