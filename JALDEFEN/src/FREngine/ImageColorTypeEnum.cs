/*
 * Color type reported by IImageDocument.ImageColorType: ICT_BlackWhite is 0, ICT_Gray is 1 and
 * ICT_Color is 2.
 */
namespace FREngine
{
    using System.Runtime.InteropServices;

    [TypeIdentifier("12000000-0000-1056-976E-008048D53AE3", "FREngine.ImageColorTypeEnum")]
    public enum ImageColorTypeEnum
    {
        ICT_BlackWhite,
        ICT_Gray,
        ICT_Color
    }
}
