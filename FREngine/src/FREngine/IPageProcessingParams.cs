/*
 * Groups three parameter objects for page work: object extraction, recognition and page
 * preprocessing. Each can be read or replaced.
 */
namespace FREngine
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, Guid("12001064-0000-1056-976E-008048D53AE3")]
    public interface IPageProcessingParams
    {
        /// <summary>
        /// Here the DispIds sit on the accessors, so the get and set of one property share one id,
        /// e.g. 2 for ObjectsExtractionParams.
        /// </summary>
        ObjectsExtractionParams ObjectsExtractionParams { [DispId(2)] [return: MarshalAs(UnmanagedType.Interface)] get; [DispId(2)] [param: MarshalAs(UnmanagedType.Interface), In] set; }
        RecognizerParams RecognizerParams { [DispId(3)] [return: MarshalAs(UnmanagedType.Interface)] get; [DispId(3)] [param: In, MarshalAs(UnmanagedType.Interface)] set; }
        PagePreprocessingParams PagePreprocessingParams { [DispId(5)] [return: MarshalAs(UnmanagedType.Interface)] get; [DispId(5)] [param: MarshalAs(UnmanagedType.Interface), In] set; }
    }
}
