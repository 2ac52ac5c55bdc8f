namespace FREngine
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Settings of orientation detection.
    /// </summary>
    [ComImport, Guid("7EBEA257-CAEA-4B01-A79A-01CB55E3A088")]
    public interface OrientationDetectionParams
    {
    }
}
