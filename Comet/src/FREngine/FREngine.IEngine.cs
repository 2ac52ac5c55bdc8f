using System;
using System.Runtime.InteropServices;

namespace FREngine
{
    #region IEngine Interface
    /// <summary>
    /// COM interop view of the recognition engine; the Guid and each DispId must match the engine's
    /// type library, so members cannot be renamed to other ids or given different marshalling.
    /// </summary>
    [Guid("12001031-0000-1056-976E-008048D53AE3")]
	[ComImport, 
    TypeIdentifier] 
    public interface IEngine
    {

        #region Methods

        // <summary>
        // Creates a new <see cref="DocumentProcessingParams"/> object to be used in <see cref="IFRDocument.Process"/> method.
        // </summary>
        // <returns>An instance of the <see cref="DocumentProcessingParams"/> interface.
        // </returns>
        [return: MarshalAs(UnmanagedType.Interface)]
		[DispId(19)]
        DocumentProcessingParams CreateDocumentProcessingParams();

        // <summary>
        // Creates a new FRDocument object.
        // </summary>
        // <return>An instance of the <see cref="FRDocument"/> interface.</return>
        [return: MarshalAs(UnmanagedType.Interface)]
		[DispId(56)]
		FRDocument CreateFRDocument();

        // <summary>
        // Loads settings from the predefined profile.
        // </summary>
		[DispId(94)]
        void LoadPredefinedProfile([In, MarshalAs(UnmanagedType.BStr)] string ProfileName);

        // <summary>
        // Creates a new <see cref="ClassificationEngine"/> object.
        // </summary>
        // <returns>An instance of the <see cref="ClassificationEngine"/> interface.</returns>
		[DispId(97)]
		[return: MarshalAs(UnmanagedType.Interface)]
        IClassificationEngine CreateClassificationEngine();

        #endregion
    }
    #endregion
}
