namespace FREngine
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Explicit values; -1 marks a rotation that could not be determined.
    /// </summary>
    [TypeIdentifier("12000000-0000-1056-976E-008048D53AE3", "FREngine.RotationTypeEnum")]
    public enum RotationTypeEnum
    {
        RT_UnknownRotation = -1,
        RT_NoRotation = 0,
        RT_Clockwise = 1,
        RT_Counterclockwise = 2,
        RT_Upsidedown = 3
    }
}
