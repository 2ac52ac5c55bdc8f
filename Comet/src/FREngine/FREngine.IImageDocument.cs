using System;
using System.Runtime.InteropServices;

namespace FREngine
{
    #region FREngine IIMAGEDOCUMENT Interface
    /// <summary>
    /// Page image editing interface; the cleanup methods change the image in place, so the order of
    /// calls decides the result, for example skew correction before cropping.
    /// </summary>
    [Guid("1200104D-0000-1056-976E-008048D53AE3")]
	[ComImport, 
    TypeIdentifier] 
    public interface IImageDocument
    {

        #region Properties

        // <summary>
        // Specifies the color type of an input source.
        // </summary>
        ImageColorTypeEnum ImageColorType{ [DispId(4)] get;}


        // <summary>
        // Returns the image converted into the black-and-white format, if available.
        // </summary>
        // <value>
        // Returns the image converted into the black-and-white format, if available.
        // </value>
        IImage BlackWhiteImage { [DispId(12)] [return: MarshalAs(UnmanagedType.Interface)] get;}


        // <summary>
        // Returns the image converted into the RGB (color) format, if available.
        // </summary>
        // <value>
        // Returns the image converted into the RGB (color) format, if available.
        // </value>
        IImage ColorImage{ [DispId(14)] [return: MarshalAs(UnmanagedType.Interface)] get;}
        #endregion

        #region Methods

        // <summary>
        // Performs geometrical transformations of an image.
        // </summary>
        // <param name="Rotation">Specifies type of clockwise rotation.</param>
        // <param name="Mirror">If <b>true</b> then mirroring transformation is performed.</param>
        // <param name="Invert">If <b>true</b> then negation transformation is performed.</param>
        [DispId(20)]
		void Transform(
			[In] RotationTypeEnum Rotation, 
			[In] bool Mirror, 
			[In] bool Invert);

        // <summary>
        // Performs geometric transformations to correct skew of an image.
        // </summary>
        // <param name="CorrectSkewFlags">Flags of <see cref="CorrectSkew"/> method.</param>
        [DispId(25)]
		void CorrectSkew([In] int CorrectSkewFlags );

        // <summary>
        // Removes color objects from an image.
        // </summary>
        // <param name="Region">Specifies a region, where  object of the color will be removed; <b>null</b> specifies the entire image.</param>
        // <param name="Color">Color of objects to be removed.</param>
        // <param name="Mode">Specifies what types of object should be removed from the image.</param>
        [DispId(29)]
		void RemoveColorObjects(
			[In, MarshalAs(UnmanagedType.Interface)] IRegion Region,
			[In] ObjectsColorEnum Color,
			[In] ObjectsTypeEnum Mode);

        // <summary>
        // Removes blur from an image.
        // </summary>
        // <param name="Region">Specifies a region, where  blur  will be removed; <b>null</b> specifies the entire image. May be null.</param>
        [DispId(30)]
		void RemoveMotionBlur([In, Optional, MarshalAs(UnmanagedType.Interface)] IRegion Region);

        // <summary>
        // Equalizes brightness of an image.
        // </summary>
        // <param name="HasWhiteBackground">Specifies whether image has white background.</param>
        [DispId(32)]
		void EqualizeBrightness(bool HasWhiteBackground);

        // <summary>
        // Performs smoothing of an image.
        // </summary>
        [DispId(33)]
		void SmoothTexture();

        // <summary>
        // Dithers image.
        // </summary>
        // <param name="Method">Specifies the dithering method.</param>
        [DispId(34)]
		void DitherImage([In] DitheringMethodEnum Method);

        // <summary>
        // Removes noise from an image.
        // </summary>
        // <param name="NoiseModel">Specifies what types of noise have to be removed from the image.</param>
        // <param name="HasLargeCharacters">Specifies whether the image has large characters.</param>
        [DispId(35)]
		void RemoveNoise( 
			[In] NoiseModelEnum NoiseModel, 
			[In] bool HasLargeCharacters );

        // <summary>
        // Crops an image.
        // </summary>
        [DispId(36)]
		void CropImage();

        // <summary>
        // Enhances local contrast of an image.
        // </summary>
        [DispId(37)]
		void EnhanceLocalContrast();

        // <summary>
        // Removes garbage from an image.
        // </summary>
        // <param name="Region">Specifies the region that should be processed; <b>null</b> specifies the entire image. May be null.</param>
        // <param name="GarbageSize">Specifies the size of the largest object to be considered as garbage.</param>
        [DispId(45)]
        void RemoveGarbage( 
            [In, Optional, MarshalAs(UnmanagedType.Interface)] IRegion Region,
		    [In] int GarbageSize = -1 );
        #endregion
    }
    #endregion
}
