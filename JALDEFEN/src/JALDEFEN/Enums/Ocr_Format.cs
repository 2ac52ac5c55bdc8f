/*
 * OCR save formats with lowercase names: doc is 0, xls is 1, txt is 2 and pdf is 3.
 */
namespace JALDEFEN.Enums
{
    /// <summary>
    /// Ocr保存格式
    /// </summary>
    public enum Ocr_Format
    {
        doc,
        xls,
        txt,
        pdf
    }

}
