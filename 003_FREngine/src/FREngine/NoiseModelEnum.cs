namespace FREngine
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Two noise models are offered; RemoveNoise takes one of them.
    /// </summary>
    [TypeIdentifier("12000000-0000-1056-976E-008048D53AE3", "FREngine.NoiseModelEnum")]
    public enum NoiseModelEnum
    {
        NM_WhiteNoise,
        NM_CorrelatedNoise
    }
}
