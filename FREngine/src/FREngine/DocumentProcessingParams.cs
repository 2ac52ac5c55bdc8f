namespace FREngine
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Processing settings for a whole document; the page settings inside carry the recognition language.
    /// </summary>
    [ComImport, Guid("DB6A0A97-D51C-4F6D-A978-F8C1B8589177")]
    public interface DocumentProcessingParams
    {
        [DispId(2)]
        PageProcessingParams PageProcessingParams { [return: MarshalAs(UnmanagedType.Interface)] get; }
    }
}
