/*
 * Groups three replaceable parameter objects for page processing: objects extraction, recognizer
 * and preprocessing, each marshaled as a COM interface.
 */
namespace FREngine
{
    using System;
    using System.Runtime.InteropServices;

    [ComImport, Guid("12001064-0000-1056-976E-008048D53AE3"), TypeIdentifier]
    public interface IPageProcessingParams
    {
        /// <summary>
        /// The getter and setter share DispId 2, and the setter replaces the whole parameter
        /// object.
        /// </summary>
        ObjectsExtractionParams ObjectsExtractionParams { [DispId(2)] [return: MarshalAs(UnmanagedType.Interface)] get; [DispId(2)] [param: In, MarshalAs(UnmanagedType.Interface)] set; }

        RecognizerParams RecognizerParams { [DispId(3)] [return: MarshalAs(UnmanagedType.Interface)] get; [DispId(3)] [param: In, MarshalAs(UnmanagedType.Interface)] set; }

        PagePreprocessingParams PagePreprocessingParams { [DispId(5)] [return: MarshalAs(UnmanagedType.Interface)] get; [DispId(5)] [param: In, MarshalAs(UnmanagedType.Interface)] set; }
    }
}
