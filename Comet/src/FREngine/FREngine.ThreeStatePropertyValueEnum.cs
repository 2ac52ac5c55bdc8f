using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace FREngine
{
    #region FREngine THREESTATEPROPERTYVALUEENUM Enum

    // <summary>
    // Defines possible values for the three states property.
    // </summary>
    [TypeIdentifierAttribute("12000000-0000-1056-976E-008048D53AE3", "FREngine.ThreeStatePropertyValueEnum")]
    public enum ThreeStatePropertyValueEnum
    {

        // <summary>
        // The property takes the <b>true</b> value.
        // </summary>
        TSPV_Yes	=	0,

        // <summary>
        // The property takes the <b>false</b> value.
        // </summary>
        TSPV_No	=	1,

        // <summary>
        // Property value is determined automatically.
        // </summary>
        TSPV_Auto	=	2
    }
    #endregion //ThreeStatePropertyValueEnum
}
