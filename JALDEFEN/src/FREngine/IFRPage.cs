/*
 * Page interface that exposes its ImageDocument for image-level edits, plus a geometric distortion
 * correction that takes optional objects-extraction parameters.
 */
namespace FREngine
{
    using System;
    using System.Runtime.InteropServices;

    [ComImport, Guid("12001041-0000-1056-976E-008048D53AE3"), TypeIdentifier]
    public interface IFRPage
    {
        ImageDocument ImageDocument { [DispId(2)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        [DispId(10)]
        void CorrectGeometricalDistortions([In, Optional, MarshalAs(UnmanagedType.Interface)] ObjectsExtractionParams ExtractionParams);
    }
}
