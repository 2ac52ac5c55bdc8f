/*
 * Tri-state value where TSPV_Yes is 0, TSPV_No is 1 and TSPV_Auto is 2, so a bool converted to int
 * does not map onto it.
 */
namespace FREngine
{
    using System.Runtime.InteropServices;

    [TypeIdentifier("12000000-0000-1056-976E-008048D53AE3", "FREngine.ThreeStatePropertyValueEnum")]
    public enum ThreeStatePropertyValueEnum
    {
        TSPV_Yes,
        TSPV_No,
        TSPV_Auto
    }
}
