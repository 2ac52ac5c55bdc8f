/*
 * Color argument for IImageDocument.RemoveColorObjects, with implicit values running from OC_Red 0
 * to OC_Yellow 3.
 */
namespace FREngine
{
    using System.Runtime.InteropServices;

    [TypeIdentifier("12000000-0000-1056-976E-008048D53AE3", "FREngine.ObjectsColorEnum")]
    public enum ObjectsColorEnum
    {
        OC_Red,
        OC_Green,
        OC_Blue,
        OC_Yellow
    }
}
