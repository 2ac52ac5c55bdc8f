/*
 * Selects the algorithm for IImageDocument.DitherImage: DM_Bayer is sent as 0 and
 * DM_FloydSteinberg as 1.
 */
namespace FREngine
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    public enum DitheringMethodEnum
    {
        DM_Bayer,
        DM_FloydSteinberg
    }
}
