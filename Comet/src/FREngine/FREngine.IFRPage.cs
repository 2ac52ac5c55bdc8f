using System;
using System.Runtime.InteropServices;

namespace FREngine
{
    #region IFRPage Interface
    /// <summary>
    /// Only the members this program calls are declared; the DispId values, not the order of
    /// members, bind each call.
    /// </summary>
    [Guid("12001041-0000-1056-976E-008048D53AE3")]
	[ComImport, 
    TypeIdentifier] 
    public interface IFRPage
    {

        #region Properties

        // <summary>
        // Returns a reference to the <see cref="ImageDocument"/> of a page.
        // </summary>
        // <value>
        // A reference to the <see cref="ImageDocument"/> of a page.
        // </value>
		ImageDocument ImageDocument{ [DispId(2)] [return: MarshalAs(UnmanagedType.Interface)] get;}


        /// <summary>
        /// ExtractionParams is optional and may be omitted, which leaves the choice of extraction
        /// settings to the engine.
        /// </summary>
        [DispId(10)]
		void CorrectGeometricalDistortions(
			[In, Optional, MarshalAs(UnmanagedType.Interface)] ObjectsExtractionParams ExtractionParams);
    
        #endregion
    }
    #endregion
}
