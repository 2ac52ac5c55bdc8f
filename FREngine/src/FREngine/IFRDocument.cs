/*
 * Declares the document object that IEngine.CreateFRDocument produces. Images enter through
 * AddImageFile and are run through Process. Results are written with Export in a
 * FileExportFormatEnum format, and pages are reached through Pages.
 */
namespace FREngine
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Interop type; DispIds must match the engine, while declaration order here is free.
    /// </summary>
    [ComImport, Guid("1200103F-0000-1056-976E-008048D53AE3")]
    public interface IFRDocument
    {
        /// <summary>
        /// Process takes an optional DocumentProcessingParams object.
        /// </summary>
        [DispId(2)]
        void Process([In, Optional, MarshalAs(UnmanagedType.Interface)] DocumentProcessingParams DocumentProcessingParams);
        /// <summary>
        /// ExportParams is marshalled as IUnknown, so any COM object fits the slot; Format goes as
        /// its integer, e.g. FEF_DOCX as 8.
        /// </summary>
        [DispId(12)]
        void Export([In, MarshalAs(UnmanagedType.BStr)] string ExportFileName, [In] FileExportFormatEnum Format, [In, MarshalAs(UnmanagedType.IUnknown)] object ExportParams);
        /// <summary>
        /// Only the file name is required; PrepareMode and PageIndices are optional interface
        /// arguments.
        /// </summary>
        [DispId(14)]
        void AddImageFile([MarshalAs(UnmanagedType.BStr), In] string ImageFileName, [In, Optional, MarshalAs(UnmanagedType.Interface)] PrepareImageMode PrepareMode, [Optional, MarshalAs(UnmanagedType.Interface), In] IIntsCollection PageIndices);
        [DispId(0x13)]
        FRPages Pages { [return: MarshalAs(UnmanagedType.Interface)] get; }
        [DispId(0x18)]
        void Close();
    }
}
