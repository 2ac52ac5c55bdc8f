/*
 * Declares one page image and the operations on it. Reads give its ImageColorType and its
 * black-white and color IImage views. The void methods change this image in place: resolution,
 * rotation, mirroring and inversion, deskew, removal of colored objects, blur, noise and garbage,
 * brightness equalization, texture smoothing, dithering, cropping and local contrast.
 */
namespace FREngine
{
    using System;
    using System.Runtime.InteropServices;

    [Guid("1200104D-0000-1056-976E-008048D53AE3"), ComImport]
    public interface IImageDocument
    {
        [DispId(4)]
        ImageColorTypeEnum ImageColorType { get; }
        [DispId(12)]
        IImage BlackWhiteImage { [return: MarshalAs(UnmanagedType.Interface)] get; }
        [DispId(14)]
        IImage ColorImage { [return: MarshalAs(UnmanagedType.Interface)] get; }
        [DispId(0x13)]
        void ChangeResolution([In] int NewResolution);
        /// <summary>
        /// Rotation, mirroring and inversion are applied in one call, e.g. RT_Clockwise (1) with
        /// Mirror false and Invert false.
        /// </summary>
        [DispId(20)]
        void Transform([In] RotationTypeEnum Rotation, [In] bool Mirror, [In] bool Invert);
        /// <summary>
        /// CorrectSkewFlags is a plain int, so the compiler checks no flag values here.
        /// </summary>
        [DispId(0x19)]
        void CorrectSkew([In] int CorrectSkewFlags);
        /// <summary>
        /// Color and Mode are sent as their integers, e.g. OC_Blue is 2 and OT_Stamp is 2.
        /// </summary>
        [DispId(0x1d)]
        void RemoveColorObjects([In, MarshalAs(UnmanagedType.Interface)] IRegion Region, [In] ObjectsColorEnum Color, [In] ObjectsTypeEnum Mode);
        [DispId(30)]
        void RemoveMotionBlur([MarshalAs(UnmanagedType.Interface), Optional, In] IRegion Region);
        [DispId(0x20)]
        void EqualizeBrightness(bool HasWhiteBackground);
        [DispId(0x21)]
        void SmoothTexture();
        [DispId(0x22)]
        void DitherImage([In] DitheringMethodEnum Method);
        [DispId(0x23)]
        void RemoveNoise([In] NoiseModelEnum NoiseModel, [In] bool HasLargeCharacters);
        [DispId(0x24)]
        void CropImage();
        [DispId(0x25)]
        void EnhanceLocalContrast();
        /// <summary>
        /// Omitting GarbageSize sends -1, and Region may be left out as well.
        /// </summary>
        [DispId(0x2d)]
        void RemoveGarbage([Optional, MarshalAs(UnmanagedType.Interface), In] IRegion Region, [In] int GarbageSize = -1);
    }
}
