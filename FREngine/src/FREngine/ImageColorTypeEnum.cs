/*
 * Type reported by IImageDocument.ImageColorType: 0 black-white, 1 gray, 2 color.
 */
namespace FREngine
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    public enum ImageColorTypeEnum
    {
        ICT_BlackWhite,
        ICT_Gray,
        ICT_Color
    }
}
