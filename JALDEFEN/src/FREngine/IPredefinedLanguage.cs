/*
 * One entry of IPredefinedLanguages: a read-only InternalName, marshaled as a BSTR, and its
 * LanguageCategoryEnum category.
 */
namespace FREngine
{
    using System;
    using System.Runtime.InteropServices;

    [ComImport, Guid("1200107B-0000-1056-976E-008048D53AE3"), TypeIdentifier]
    public interface IPredefinedLanguage
    {
        string InternalName { [DispId(3)] [return: MarshalAs(UnmanagedType.BStr)] get; }
        LanguageCategoryEnum LanguageCategory { [DispId(5)] get; }
    }
}
