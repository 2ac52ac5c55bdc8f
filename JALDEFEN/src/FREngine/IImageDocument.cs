/*
 * Image-level view of a page. ImageColorType, BlackWhiteImage and ColorImage are read-only
 * properties. The void methods act on the document itself: rotation and mirroring, deskew,
 * color-object, blur, noise and garbage removal, brightness, texture, dithering, cropping and
 * contrast.
 */
namespace FREngine
{
    using System;
    using System.Runtime.InteropServices;

    [ComImport, Guid("1200104D-0000-1056-976E-008048D53AE3"), TypeIdentifier]
    public interface IImageDocument
    {
        ImageColorTypeEnum ImageColorType { [DispId(4)] get; }
        IImage BlackWhiteImage { [DispId(12)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        IImage ColorImage { [DispId(14)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        /// <summary>
        /// Rotation takes RotationTypeEnum, where RT_UnknownRotation is -1; Mirror and Invert are
        /// independent flags.
        /// </summary>
        [DispId(20)]
        void Transform([In] RotationTypeEnum Rotation, [In] bool Mirror, [In] bool Invert);
        /// <summary>
        /// CorrectSkewFlags is a raw int rather than an enum, so the caller supplies the flag bits
        /// directly.
        /// </summary>
        [DispId(25)]
        void CorrectSkew([In] int CorrectSkewFlags);
        /// <summary>
        /// Color picks OC_Red through OC_Yellow and Mode picks full, background or stamp objects.
        /// </summary>
        [DispId(29)]
        void RemoveColorObjects([In, MarshalAs(UnmanagedType.Interface)] IRegion Region, [In] ObjectsColorEnum Color, [In] ObjectsTypeEnum Mode);
        [DispId(30)]
        void RemoveMotionBlur([In, MarshalAs(UnmanagedType.Interface), Optional] IRegion Region);
        [DispId(32)]
        void EqualizeBrightness(bool HasWhiteBackground);
        [DispId(33)]
        void SmoothTexture();
        [DispId(34)]
        void DitherImage([In] DitheringMethodEnum Method);
        [DispId(35)]
        void RemoveNoise([In] NoiseModelEnum NoiseModel, [In] bool HasLargeCharacters);
        [DispId(36)]
        void CropImage();
        [DispId(37)]
        void EnhanceLocalContrast();
        /// <summary>
        /// When omitted, GarbageSize is -1 and Region is optional.
        /// </summary>
        [DispId(45)]
        void RemoveGarbage([In, MarshalAs(UnmanagedType.Interface), Optional] IRegion Region, [In] int GarbageSize = -1);
    }
}
