namespace FREngine
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Object kinds passed as the Mode of RemoveColorObjects.
    /// </summary>
    [TypeIdentifier("12000000-0000-1056-976E-008048D53AE3", "FREngine.ObjectsTypeEnum")]
    public enum ObjectsTypeEnum
    {
        OT_Full,
        OT_Background,
        OT_Stamp
    }
}
