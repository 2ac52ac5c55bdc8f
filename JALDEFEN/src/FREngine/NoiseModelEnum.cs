/*
 * Noise model for IImageDocument.RemoveNoise: NM_WhiteNoise is 0 and NM_CorrelatedNoise is 1.
 */
namespace FREngine
{
    using System.Runtime.InteropServices;

    [TypeIdentifier("12000000-0000-1056-976E-008048D53AE3", "FREngine.NoiseModelEnum")]
    public enum NoiseModelEnum
    {
        NM_WhiteNoise,
        NM_CorrelatedNoise
    }
}
