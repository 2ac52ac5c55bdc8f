// Stand-in for Spire.Pdf's print settings (Spire.Pdf is a commercial PDF library that no registry
// here serves): only the members comet sets.
using System.Drawing.Printing;

namespace Spire.Pdf.Print
{
    public class PdfPrintSettings
    {
        public string DocumentName { get; set; }

        public PrintController PrintController { get; set; }

        public string PrinterName { get; set; }

        public short Copies { get; set; } = 1;
    }
}
