using System;
using System.Runtime.InteropServices;

namespace FREngine
{
    #region IPageProcessingParams Interface
    [Guid("12001064-0000-1056-976E-008048D53AE3")]
	[ComImport, 
    TypeIdentifier] 
    public interface IPageProcessingParams
    {

        #region Properties

        // <summary>
        // Content extraction parameters.
        // </summary>
        // <value>
        // This property allows one to get or set content extraction parameters.
        // </value>
		ObjectsExtractionParams ObjectsExtractionParams
        {
            // The setter and getter share DispId 2, as a COM property put and get pair; both must
            // keep the same id.
            [DispId(2)]
            [param: In, MarshalAs(UnmanagedType.Interface)]
            set;
            [DispId(2)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        
        // <summary>
        // Text recognition parameters. 
        // </summary>
        // <value>
        // This property allows one to get or set text recognition parameters.
        // </value>
		RecognizerParams RecognizerParams
        {
            // Setter and getter share DispId 3 for the same reason.
            [DispId(3)]
            [param: In, MarshalAs(UnmanagedType.Interface)]
            set;
            [DispId(3)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }

        // <summary>
        // Contains the parameters of PagePreprocessing. This object defines settings for preprocessing.
        // </summary>
		PagePreprocessingParams PagePreprocessingParams
        {
            // Setter and getter share DispId 5 for the same reason.
            [DispId(5)]
            [param: In, MarshalAs(UnmanagedType.Interface)]
            set;
            [DispId(5)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
        
        #endregion

    }
    #endregion
  
}
