namespace FREngine
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Values are positional from zero; the engine reads them as integers, so members must keep
    /// this order.
    /// </summary>
    [TypeIdentifier("12000000-0000-1056-976E-008048D53AE3", "FREngine.DitheringMethodEnum")]
    public enum DitheringMethodEnum
    {
        DM_Bayer,
        DM_FloydSteinberg
    }
}
