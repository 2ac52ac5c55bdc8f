namespace FREngine
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Settings of object extraction on a page.
    /// </summary>
    [ComImport, Guid("4069DEBB-F405-4A4A-9E89-E2DA1186D38D")]
    public interface ObjectsExtractionParams
    {
    }
}
