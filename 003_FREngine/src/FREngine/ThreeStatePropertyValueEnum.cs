namespace FREngine
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The third value, TSPV_Auto, leaves the choice to the engine.
    /// </summary>
    [TypeIdentifier("12000000-0000-1056-976E-008048D53AE3", "FREngine.ThreeStatePropertyValueEnum")]
    public enum ThreeStatePropertyValueEnum
    {
        TSPV_Yes,
        TSPV_No,
        TSPV_Auto
    }
}
