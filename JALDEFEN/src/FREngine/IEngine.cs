/*
 * Engine object returned by IEngineLoader.InitializeEngine. It creates documents, processing
 * parameters and classification engines, and lists the predefined languages through
 * AvailablePredefinedLanguages.
 */
namespace FREngine
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The Guid ties this interface to its COM counterpart, so it must not change.
    /// </summary>
    [ComImport, Guid("12001031-0000-1056-976E-008048D53AE3"), TypeIdentifier]
    public interface IEngine
    {
        IPredefinedLanguages AvailablePredefinedLanguages { [DispId(10)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        [DispId(19)]
        [return: MarshalAs(UnmanagedType.Interface)]
        DocumentProcessingParams CreateDocumentProcessingParams();
        [DispId(56)]
        [return: MarshalAs(UnmanagedType.Interface)]
        FRDocument CreateFRDocument();
        /// <summary>
        /// The profile name is passed to COM as a BSTR.
        /// </summary>
        [DispId(94)]
        void LoadPredefinedProfile([In, MarshalAs(UnmanagedType.BStr)] string ProfileName);
        [DispId(97)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IClassificationEngine CreateClassificationEngine();
    }
}
