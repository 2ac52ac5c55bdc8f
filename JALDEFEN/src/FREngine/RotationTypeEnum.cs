/*
 * Rotation for IImageDocument.Transform. RT_UnknownRotation is pinned to -1, so numbering restarts
 * at RT_NoRotation 0 and ends at RT_Upsidedown 3.
 */
namespace FREngine
{
    using System.Runtime.InteropServices;

    [TypeIdentifier("12000000-0000-1056-976E-008048D53AE3", "FREngine.RotationTypeEnum")]
    public enum RotationTypeEnum
    {
        RT_UnknownRotation = -1,
        RT_NoRotation,
        RT_Clockwise,
        RT_Counterclockwise,
        RT_Upsidedown
    }
}
