using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace FREngine
{
    #region FREngine ROTATIONTYPEENUM Enum

    // <summary>
    // Defines the kinds of rotation.
    // </summary>
    [TypeIdentifierAttribute("12000000-0000-1056-976E-008048D53AE3", "FREngine.RotationTypeEnum")]
    public enum RotationTypeEnum
    {

        // <summary>
        // Unknown angle of rotation (may be obtained from image analysis).
        // </summary>
        RT_UnknownRotation	=	-1,

        // <summary>
        // No rotation
        // </summary>
        RT_NoRotation	=	0,

        // <summary>
        // 90 degrees clockwise rotation
        // </summary>
        RT_Clockwise	=	1,

        // <summary>
        // 90 degrees counter-clockwise rotation
        // </summary>
        RT_Counterclockwise	=	2,

        // <summary>
        // 180 degrees clockwise rotation
        // </summary>
        RT_Upsidedown	=	3
    }
    #endregion //RotationTypeEnum

}
