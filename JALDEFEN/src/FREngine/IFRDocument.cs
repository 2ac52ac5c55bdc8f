/*
 * Document interface. Image files are added with AddImageFile, the document is handled by Process,
 * and the result is written by Export in one of the FileExportFormatEnum formats; Close is the
 * remaining member.
 */
namespace FREngine
{
    using System;
    using System.Runtime.InteropServices;

    [ComImport, Guid("1200103F-0000-1056-976E-008048D53AE3"), TypeIdentifier]
    public interface IFRDocument
    {
        [DispId(2)]
        void Process([In, Optional, MarshalAs(UnmanagedType.Interface)] DocumentProcessingParams DocumentProcessingParams);
        /// <summary>
        /// ExportParams is marshaled as a plain IUnknown, so a parameter object of any COM type can
        /// be passed for the chosen format.
        /// </summary>
        [DispId(12)]
        void Export([In, MarshalAs(UnmanagedType.BStr)] string ExportFileName, [In] FileExportFormatEnum Format, [In, MarshalAs(UnmanagedType.IUnknown)] object ExportParams);
        /// <summary>
        /// PrepareMode and PageIndices are optional interface arguments, so a caller can pass only
        /// the file name.
        /// </summary>
        [DispId(14)]
        void AddImageFile([In, MarshalAs(UnmanagedType.BStr)] string ImageFileName, [In, Optional, MarshalAs(UnmanagedType.Interface)] PrepareImageMode PrepareMode, [In, Optional, MarshalAs(UnmanagedType.Interface)] IIntsCollection PageIndices);
        [DispId(24)]
        void Close();
    }
}
