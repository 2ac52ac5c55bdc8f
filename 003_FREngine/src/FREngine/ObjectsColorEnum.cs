namespace FREngine
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Colours accepted by RemoveColorObjects; positional values.
    /// </summary>
    [TypeIdentifier("12000000-0000-1056-976E-008048D53AE3", "FREngine.ObjectsColorEnum")]
    public enum ObjectsColorEnum
    {
        OC_Red,
        OC_Green,
        OC_Blue,
        OC_Yellow
    }
}
