namespace FREngine
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The engine's document classification part.
    /// </summary>
    [ComImport, Guid("32CC1A65-A1A1-4464-B614-25EB7830BD64")]
    public interface IClassificationEngine
    {
    }
}
