namespace FREngine
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// A modification applied to an image before its bitmap is taken.
    /// </summary>
    [ComImport, Guid("5329AD19-D62E-463C-970C-2CA792072A03")]
    public interface IImageModification
    {
    }
}
