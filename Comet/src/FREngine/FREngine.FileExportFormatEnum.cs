using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace FREngine
{
    #region FREngine FILEEXPORTFORMATENUM Enum

    // <summary>
    // Defines an export format.
    // </summary>
    [TypeIdentifierAttribute("12000000-0000-1056-976E-008048D53AE3", "FREngine.FileExportFormatEnum")]
    public enum FileExportFormatEnum
    {

        // <summary>
        // RTF.
        // </summary>
        FEF_RTF	=	0,

        // <summary>
        // HTML v.1.0, default settings.
        // </summary>
        FEF_HTMLVersion10Defaults	=	1,

        // <summary>
        // HTML v.1.0 with Unicode, default settings.
        // </summary>
        FEF_HTMLUnicodeDefaults	=	2,

        // <summary>
        // XLS without formatting.
        // </summary>
        FEF_XLS	=	3,

        // <summary>
        // PDF, Adobe Acrobat format.
        // </summary>
        FEF_PDF	=	4,

        // <summary>
        // Text v.1.0 without markup, default settings.
        // </summary>
        FEF_TextVersion10Defaults	=	5,

        // <summary>
        // Text v.1.0 with Unicode, default settings.
        // </summary>
        FEF_TextUnicodeDefaults	=	6,

        // <summary>
        // XML, Abby XmlDocument format.
        // </summary>
        FEF_XML	=	7,

        // <summary>
        // DOCX, Microsoft(R) Office Open XML format.
        // </summary>
        FEF_DOCX	=	8,

        // <summary>
        // XLSX, Microsoft(R) Office Open XML format.
        // </summary>
        FEF_XLSX	=	9,

        // <summary>
        // PPTX, Microsoft(R) Office Open XML format.
        // </summary>
        FEF_PPTX	=	10,

        // <summary>
        // ALTO. XML format. See also XmlAttributesDictionaryAlto.
        // </summary>
        FEF_ALTO	=	11,

        // <summary>
        // E-book for ebook reader.
        // </summary>
        FEF_EPUB	=	12,

        // <summary>
        // FB2.
        // </summary>
        FEF_FB2	=	13,

        // <summary>
        // OpenOffice.org XML format.
        // </summary>
        FEF_ODT	=	14,

        // <summary>
        // XPS format.
        // </summary>
        FEF_XPS	=	15
    }
    #endregion //FileExportFormatEnum

}
