using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace FREngine
{
    #region FREngine OBJECTSCOLORENUM Enum

    // <summary>
    // Defines potential colors of image objects to be removed.
    // </summary>
    [TypeIdentifierAttribute("12000000-0000-1056-976E-008048D53AE3", "FREngine.ObjectsColorEnum")]
    public enum ObjectsColorEnum
    {

        // <summary>
        // Red objects
        // </summary>
        OC_Red	=	0,

        // <summary>
        // Green objects
        // </summary>
        OC_Green	=	1,

        // <summary>
        // Blue objects
        // </summary>
        OC_Blue	=	2,

        // <summary>
        // Yellow objects
        // </summary>
        OC_Yellow	=	3
    }
    #endregion //ObjectsColorEnum

}
