// Stand-in for Spire.Pdf (a commercial PDF library that no registry here serves): only the members
// comet calls. The work is handed to served packages: Docnet.Core (PDFium) renders the pages for
// printing, Ofdrw.Net.Converter.Pdf converts PDF to OFD.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using Docnet.Core;
using Docnet.Core.Models;
using Docnet.Core.Readers;
using Ofdrw.Net.Converter.Pdf.Converters;

namespace Spire.Pdf
{
    /// <summary>
    /// The target formats of PdfDocument.SaveToFile that comet uses.
    /// </summary>
    public enum FileFormat
    {
        OFD,
    }

    public class PdfDocument
    {
        // Pages are rendered at twice 72 dpi for printing.
        private const double PrintScale = 2.0;
        private byte[] pdfBytes;

        public Print.PdfPrintSettings PrintSettings { get; } = new Print.PdfPrintSettings();

        /// <summary>
        /// Reads the PDF; a file that is not a readable PDF throws here.
        /// </summary>
        public void LoadFromFile(string filename)
        {
            byte[] bytes = File.ReadAllBytes(filename);
            using (IDocReader reader = DocLib.Instance.GetDocReader(bytes, new PageDimensions(1.0)))
            {
                reader.GetPageCount();
            }
            pdfBytes = bytes;
        }

        /// <summary>
        /// Writes the loaded document to filename in fileFormat (OFD: every page converted).
        /// </summary>
        public void SaveToFile(string filename, FileFormat fileFormat)
        {
            using (MemoryStream input = new MemoryStream(pdfBytes))
            using (FileStream output = File.Create(filename))
            {
                // Run off the caller's thread, so a UI thread's dispatcher cannot block the
                // converter's continuations.
                Task.Run(() => new PdfToOfdConverter().ConvertAsync(input, output)).GetAwaiter().GetResult();
            }
        }

        /// <summary>
        /// Prints every page with PrintSettings (the default printer when it names none), each page
        /// scaled to fit the printable area.
        /// </summary>
        public void Print()
        {
            using (IDocReader reader = DocLib.Instance.GetDocReader(pdfBytes, new PageDimensions(PrintScale)))
            using (PrintDocument printDocument = new PrintDocument())
            {
                int pageCount = reader.GetPageCount();
                int pageIndex = 0;
                printDocument.DocumentName = PrintSettings.DocumentName ?? "";
                printDocument.PrintController = PrintSettings.PrintController ?? new StandardPrintController();
                if (!string.IsNullOrEmpty(PrintSettings.PrinterName))
                    printDocument.PrinterSettings.PrinterName = PrintSettings.PrinterName;
                printDocument.PrinterSettings.Copies = PrintSettings.Copies;
                printDocument.PrintPage += (sender, e) =>
                {
                    using (Bitmap page = RenderPage(reader, pageIndex))
                    {
                        Rectangle area = e.MarginBounds;
                        double fit = Math.Min((double)area.Width / page.Width, (double)area.Height / page.Height);
                        int w = (int)(page.Width * fit), h = (int)(page.Height * fit);
                        e.Graphics.DrawImage(page, area.Left + (area.Width - w) / 2, area.Top + (area.Height - h) / 2, w, h);
                    }
                    pageIndex++;
                    e.HasMorePages = pageIndex < pageCount;
                };
                if (pageCount > 0)
                    printDocument.Print();
            }
        }

        private static Bitmap RenderPage(IDocReader reader, int index)
        {
            using (IPageReader pageReader = reader.GetPageReader(index))
            {
                int width = pageReader.GetPageWidth();
                int height = pageReader.GetPageHeight();
                byte[] bgra = pageReader.GetImage();
                Bitmap bitmap = new Bitmap(width, height, PixelFormat.Format32bppArgb);
                BitmapData data = bitmap.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
                for (int y = 0; y < height; y++)
                    Marshal.Copy(bgra, y * width * 4, data.Scan0 + y * data.Stride, width * 4);
                bitmap.UnlockBits(data);
                return bitmap;
            }
        }
    }
}
