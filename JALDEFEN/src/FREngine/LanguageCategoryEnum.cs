/*
 * Category reported by IPredefinedLanguage.LanguageCategory. Values 0 to 4 follow declaration
 * order and must match the COM library's numbering.
 */
namespace FREngine
{
    using System.Runtime.InteropServices;

    [TypeIdentifier("12000000-0000-1056-976E-008048D53AE3", "FREngine.LanguageCategoryEnum")]
    public enum LanguageCategoryEnum
    {
        LC_CoreLanguage,
        LC_AdditionalLanguage,
        LC_ConstructedLanguage,
        LC_FormalLanguage,
        LC_DataType
    }
}
