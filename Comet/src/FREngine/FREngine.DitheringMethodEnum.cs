using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace FREngine
{
    #region FREngine DITHERINGMETHODENUM Enum

    // <summary>
    // Defines behavior of dithering method.
    // </summary>
    [TypeIdentifierAttribute("12000000-0000-1056-976E-008048D53AE3", "FREngine.DitheringMethodEnum")]
    public enum DitheringMethodEnum
    {

        // <summary>
        // Ordered dithering (Bayer method)
        // </summary>
        DM_Bayer	=	0,

        // <summary>
        // Floyd-Steinberg algorithms
        // </summary>
        DM_FloydSteinberg	=	1
    }
    #endregion //DitheringMethodEnum

}
