/*
 * Noise model for IImageDocument.RemoveNoise: NM_WhiteNoise is 0 and NM_CorrelatedNoise is 1.
 */
namespace FREngine
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    public enum NoiseModelEnum
    {
        NM_WhiteNoise,
        NM_CorrelatedNoise
    }
}
