/*
 * Rotation used by IImageDocument.Transform and ITextOrientation.RotationType. The values are
 * explicit, so reordering keeps their numbers.
 */
namespace FREngine
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    public enum RotationTypeEnum
    {
        /// <summary>
        /// -1 marks a rotation that is not known.
        /// </summary>
        RT_UnknownRotation = -1,
        RT_NoRotation = 0,
        RT_Clockwise = 1,
        RT_Counterclockwise = 2,
        RT_Upsidedown = 3
    }
}
