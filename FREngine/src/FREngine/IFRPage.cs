/*
 * Declares per-page work. It gives access to the page's ImageDocument, corrects geometric
 * distortions, detects text orientation and resolution, and flushes the page. Most calls take an
 * ObjectsExtractionParams, so the same extraction settings can be shared across these steps.
 */
namespace FREngine
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Interop type; every call goes through the DispId shown, so those numbers must stay
    /// matched to the engine.
    /// </summary>
    [Guid("12001041-0000-1056-976E-008048D53AE3"), ComImport]
    public interface IFRPage
    {
        [DispId(2)]
        ImageDocument ImageDocument { [return: MarshalAs(UnmanagedType.Interface)] get; }
        [DispId(10)]
        void CorrectGeometricalDistortions([In, Optional, MarshalAs(UnmanagedType.Interface)] ObjectsExtractionParams ExtractionParams);
        /// <summary>
        /// All three parameter objects are optional. The result is an ITextOrientation whose
        /// RotationType holds a RotationTypeEnum value, such as RT_Upsidedown (3).
        /// </summary>
        [DispId(11)]
        [return: MarshalAs(UnmanagedType.Interface)]
        ITextOrientation DetectOrientation([MarshalAs(UnmanagedType.Interface), Optional, In] OrientationDetectionParams OrientationParams, [MarshalAs(UnmanagedType.Interface), Optional, In] ObjectsExtractionParams ExtractionParams, [Optional, MarshalAs(UnmanagedType.Interface), In] RecognizerParams RecognizerParams);
        /// <summary>
        /// Unlike DetectOrientation, the extraction params are required here. The two ints bound
        /// the resolution being detected, and the detected resolution comes back as an int.
        /// </summary>
        [DispId(12)]
        int DetectResolution([In, MarshalAs(UnmanagedType.Interface)] ObjectsExtractionParams ExtractionParams, [In] int MinResolution, [In] int MaxResolution);
        /// <summary>
        /// The IsSaveRequired flag goes in, and the engine's bool result comes back.
        /// </summary>
        [DispId(0x16)]
        bool Flush([In] bool IsSaveRequired);
    }
}
