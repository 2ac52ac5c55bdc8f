namespace FREngine
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// A region of a page image.
    /// </summary>
    [ComImport, Guid("951189BF-777D-42EA-8926-B77AEF08A06A")]
    public interface IRegion
    {
    }
}
