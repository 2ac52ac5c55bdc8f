/*
 * Category reported by IPredefinedLanguage.LanguageCategory, numbered from 0 (LC_CoreLanguage) to
 * 4 (LC_DataType) in declaration order.
 */
namespace FREngine
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    public enum LanguageCategoryEnum
    {
        LC_CoreLanguage,
        LC_AdditionalLanguage,
        LC_ConstructedLanguage,
        LC_FormalLanguage,
        LC_DataType
    }
}
