using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace FREngine
{
    #region FREngine NOISEMODELENUM Enum

    // <summary>
    // Defines possible noise models
    // </summary>
    [TypeIdentifierAttribute("12000000-0000-1056-976E-008048D53AE3", "FREngine.NoiseModelEnum")]
    public enum NoiseModelEnum
    {

        // <summary>
        // White noise
        // </summary>
        NM_WhiteNoise	=	0,

        // <summary>
        // Correlated noise
        // </summary>
        NM_CorrelatedNoise	=	1
    }
    #endregion //NoiseModelEnum

}
