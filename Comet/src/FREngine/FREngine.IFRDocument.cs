using System;
using System.Runtime.InteropServices;

namespace FREngine
{
    #region IFRDocument Interface
    // <summary>
    // Encapsulates a document being recognized
    // </summary>
    [Guid("1200103F-0000-1056-976E-008048D53AE3")]
	[ComImport, 
    TypeIdentifier] 
    public interface IFRDocument
    {
        #region Methods

        // <summary>
        // Recognizes an input document.
        // </summary>
        // <param name="DocumentProcessingParams">Specifies document processing parameters. May be null.</param>
        [DispId(2)]
        void Process([In, Optional, MarshalAs(UnmanagedType.Interface)] DocumentProcessingParams DocumentProcessingParams);

        // <summary>
        // Exports recognized document to a file.
        // </summary>
        // <param name="ExportFileName"> File name of export result. Specifies the name of the file to be saved.</param>
        // <param name="Format">File format</param>
        // <param name="ExportParams"> Parameters of a document export to file. May be null.</param>
        [DispId(12)]
		void Export([In, MarshalAs(UnmanagedType.BStr)] string ExportFileName, 
			[In] FileExportFormatEnum Format, 
			[In, MarshalAs(UnmanagedType.IUnknown)] object ExportParams);

        // <summary>
        // Adds a specified image file to the document to be recognized.
        // </summary>
        // <param name="ImageFileName">File name of an input image of a document to be recognized, UNC is supported.</param>
        // <param name="PrepareMode">Mode of image preparation. May be null.</param>
        // <param name="PageIndices">Input parameter that specifies page indices to be analyzed from the input file; indices of pages start from 0.
        // In output parameter <paramref name="PageIndices"/> returns indices of successfully opened pages.</param>
        [DispId(14)]
		void AddImageFile(
			[In, MarshalAs(UnmanagedType.BStr)] string ImageFileName,
			[In, Optional, MarshalAs(UnmanagedType.Interface)] PrepareImageMode PrepareMode,
			[In, Optional, MarshalAs(UnmanagedType.Interface)] IIntsCollection PageIndices);

        // <summary>
        // Release processed document.
        // </summary>
        [DispId(24)]
		void Close();
    	
        #endregion
    }
    #endregion
}
