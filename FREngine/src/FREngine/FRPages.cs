namespace FREngine
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The pages of a document.
    /// </summary>
    [ComImport, Guid("BF09BFC9-771C-4546-96B8-8FB18D05B3BC")]
    public interface FRPages
    {
    }
}
