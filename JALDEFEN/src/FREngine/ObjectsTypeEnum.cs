/*
 * Mode argument for IImageDocument.RemoveColorObjects: OT_Full is 0, OT_Background is 1 and
 * OT_Stamp is 2.
 */
namespace FREngine
{
    using System.Runtime.InteropServices;

    [TypeIdentifier("12000000-0000-1056-976E-008048D53AE3", "FREngine.ObjectsTypeEnum")]
    public enum ObjectsTypeEnum
    {
        OT_Full,
        OT_Background,
        OT_Stamp
    }
}
