/*
 * Dithering methods for IImageDocument.DitherImage: DM_Bayer is 0 and DM_FloydSteinberg is 1.
 */
namespace FREngine
{
    using System.Runtime.InteropServices;

    [TypeIdentifier("12000000-0000-1056-976E-008048D53AE3", "FREngine.DitheringMethodEnum")]
    public enum DitheringMethodEnum
    {
        DM_Bayer,
        DM_FloydSteinberg
    }
}
