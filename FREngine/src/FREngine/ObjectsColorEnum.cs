/*
 * Color for IImageDocument.RemoveColorObjects, numbered from 0 (OC_Red) to 3 (OC_Yellow).
 */
namespace FREngine
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    public enum ObjectsColorEnum
    {
        OC_Red,
        OC_Green,
        OC_Blue,
        OC_Yellow
    }
}
