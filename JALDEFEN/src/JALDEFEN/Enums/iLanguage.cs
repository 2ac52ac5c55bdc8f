/*
 * Supported languages numbered from zh_cn 0 to Poland 17. ToString returns each name exactly as
 * written, so the mixed casing (english, Italian) appears in any text built from these names.
 */
namespace JALDEFEN.Enums
{
    /// <summary>
    /// 支持的语言
    /// </summary>
    public enum iLanguage
    {
        zh_cn,
        zh_tw,
        english,
        spain,
        german,
        portuguese,
        russian,
        french,
        turkey,
        Italian,
        Korean,
        Arabic,
        Malaysian,
        Vietnamese,
        Japanese,
        Thai,
        Ukrainian,
        Poland,
    }
}
