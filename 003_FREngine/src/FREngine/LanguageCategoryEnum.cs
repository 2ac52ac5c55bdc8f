namespace FREngine
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Implicit values from zero; the order must match the engine.
    /// </summary>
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
