namespace FREngine
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Settings of page preprocessing.
    /// </summary>
    [ComImport, Guid("363316A1-2372-472D-B812-DE4E6ADE51C2")]
    public interface PagePreprocessingParams
    {
    }
}
