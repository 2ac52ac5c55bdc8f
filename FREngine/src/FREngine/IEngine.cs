/*
 * Declares the engine object that IEngineLoader.InitializeEngine returns. It is the factory for
 * documents, document-processing parameters, image-preparation modes and classification engines.
 * It also loads a named profile and lists the predefined languages.
 */
namespace FREngine
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Interop type: only the members listed here are callable, and each DispId must match
    /// the engine's dispatch table.
    /// </summary>
    [ComImport, Guid("12001031-0000-1056-976E-008048D53AE3")]
    public interface IEngine
    {
        /// <summary>
        /// Returns an IPredefinedLanguages collection, which can be enumerated or read by index and
        /// Count.
        /// </summary>
        [DispId(10)]
        IPredefinedLanguages AvailablePredefinedLanguages { [return: MarshalAs(UnmanagedType.Interface)] get; }

        /// <summary>
        /// DispId 0x13 is 19; hex and decimal ids are mixed in these declarations, so compare them
        /// by value.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(0x13)]
        DocumentProcessingParams CreateDocumentProcessingParams();
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(0x1f)]
        PrepareImageMode CreatePrepareImageMode();
        [return: MarshalAs(UnmanagedType.Interface)]
        [DispId(0x38)]
        FRDocument CreateFRDocument();
        /// <summary>
        /// The profile name crosses to the engine as a BSTR.
        /// </summary>
        [DispId(0x5e)]
        void LoadPredefinedProfile([In, MarshalAs(UnmanagedType.BStr)] string ProfileName);
        [DispId(0x61)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IClassificationEngine CreateClassificationEngine();
    }
}
