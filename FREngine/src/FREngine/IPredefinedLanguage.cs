/*
 * Describes one predefined language by its InternalName, a BSTR, and a LanguageCategoryEnum value
 * such as LC_CoreLanguage (0).
 */
namespace FREngine
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport, Guid("1200107B-0000-1056-976E-008048D53AE3")]
    public interface IPredefinedLanguage
    {
        [DispId(3)]
        string InternalName { [return: MarshalAs(UnmanagedType.BStr)] get; }
        [DispId(5)]
        LanguageCategoryEnum LanguageCategory { get; }
    }
}
