namespace FREngine
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// How an image file is prepared when it is added to a document.
    /// </summary>
    [ComImport, Guid("E139CBB6-F876-4B6A-8466-6A9BFDFD534A")]
    public interface PrepareImageMode
    {
    }
}
