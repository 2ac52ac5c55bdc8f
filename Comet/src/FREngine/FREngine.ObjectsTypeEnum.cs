using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace FREngine
{
    #region FREngine OBJECTSTYPEENUM Enum

    // <summary>
    // Defines possible types of object that are to be removed.
    // </summary>
    [TypeIdentifierAttribute("12000000-0000-1056-976E-008048D53AE3", "FREngine.ObjectsTypeEnum")]
    public enum ObjectsTypeEnum
    {

        // <summary>
        // Full removal
        // </summary>
        OT_Full	=	0,

        // <summary>
        // Remove background only
        // </summary>
        OT_Background	=	1,

        // <summary>
        // Removes stamp only
        // </summary>
        OT_Stamp	=	2
    }
    #endregion //ObjectsTypeEnum
}
