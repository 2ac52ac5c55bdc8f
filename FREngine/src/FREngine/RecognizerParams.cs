namespace FREngine
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Recognition settings of a page.
    /// </summary>
    [ComImport, Guid("83F00F6B-2A10-46D9-BDC8-B74232CA7770")]
    public interface RecognizerParams
    {
        /// <summary>
        /// The language is the engine's internal language name, or a comma separated list of them.
        /// </summary>
        [DispId(0x20)]
        void SetPredefinedTextLanguage([In, MarshalAs(UnmanagedType.BStr)] string LanguageName);
    }
}
