using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace FREngine
{
    #region FREngine IMAGECOLORTYPEENUM Enum

    // <summary>
    // Defines possible image types.
    // </summary>
    [TypeIdentifierAttribute("12000000-0000-1056-976E-008048D53AE3", "FREngine.ImageColorTypeEnum")]
    public enum ImageColorTypeEnum
    {

        // <summary>
        // Black&White image.
        // </summary>
        ICT_BlackWhite	=	0,

        // <summary>
        // Gray image.
        // </summary>
        ICT_Gray	=	1,

        // <summary>
        // Color image.
        // </summary>
        ICT_Color	=	2
    }
    #endregion //ImageColorTypeEnum
}
