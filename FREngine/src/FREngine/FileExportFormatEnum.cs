/*
 * Gives the output format for IFRDocument.Export. Values are implicit and count up from zero in
 * declaration order, so FEF_RTF is 0 and FEF_PDF is 4.
 */
namespace FREngine
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    public enum FileExportFormatEnum
    {
        FEF_RTF,
        FEF_HTMLVersion10Defaults,
        FEF_HTMLUnicodeDefaults,
        FEF_XLS,
        FEF_PDF,
        FEF_TextVersion10Defaults,
        FEF_TextUnicodeDefaults,
        FEF_XML,
        FEF_DOCX,
        FEF_XLSX,
        FEF_PPTX,
        FEF_ALTO,
        FEF_EPUB,
        FEF_FB2,
        FEF_ODT,
        /// <summary>
        /// FEF_XPS is 15; inserting or reordering members would shift every later number sent to
        /// the engine.
        /// </summary>
        FEF_XPS
    }
}
