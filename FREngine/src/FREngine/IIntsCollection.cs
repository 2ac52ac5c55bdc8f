namespace FREngine
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// A collection of page indices.
    /// </summary>
    [ComImport, Guid("9123D702-6955-4737-8FF1-32C37DB6824F")]
    public interface IIntsCollection
    {
    }
}
