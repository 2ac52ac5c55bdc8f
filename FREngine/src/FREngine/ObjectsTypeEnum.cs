/*
 * Mode for IImageDocument.RemoveColorObjects: OT_Full 0, OT_Background 1, OT_Stamp 2.
 */
namespace FREngine
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    public enum ObjectsTypeEnum
    {
        OT_Full,
        OT_Background,
        OT_Stamp
    }
}
