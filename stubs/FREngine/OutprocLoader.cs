// STAND-IN for the OCR engine, an outside program: the COM server registered as
// "FREngine.OutprocLoader" (IEngineLoader) and the engine objects it hands out (IEngine,
// FRDocument, DocumentProcessingParams, PageProcessingParams, RecognizerParams,
// IPredefinedLanguages). Sample.EngineLoader takes it where that server is not installed.
// It implements only the members the project calls. Its "recognition" is computed from each
// image: the file name and the pixel size, with the language it was asked for; Export writes
// that text as docx, xlsx, pdf, rtf or Unicode text.
namespace FREngine
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Text;
    using DocumentFormat.OpenXml;
    using DocumentFormat.OpenXml.Packaging;
    using W = DocumentFormat.OpenXml.Wordprocessing;
    using S = DocumentFormat.OpenXml.Spreadsheet;

    public class OutprocLoader : IEngineLoader
    {
        private StubEngine engine;

        public IEngine InitializeEngine(string CustomerProjectId, string LicensePath, string LicensePassword, string FREngineDataFolder, string FREngineTempFolder, bool IsSharedCPUCoresMode)
        {
            engine = new StubEngine();
            return engine;
        }

        public void ExplicitlyUnload()
        {
            engine = null;
        }
    }

    internal class StubEngine : IEngine
    {
        // The engine's language dictionary: internal name and category.
        private static readonly string[] coreLanguages = { "English", "ChinesePRC", "ChineseTaiwan", "Japanese", "Korean", "Russian", "French", "German", "Spanish", "Portuguese", "Italian", "Greek", "Vietnamese", "Thai", "Arabic", "Turkish", "Ukrainian", "Malay" };
        private static readonly string[] dataTypes = { "Digits" };

        internal static readonly StubLanguages Languages = new StubLanguages(
            coreLanguages.Select(n => new StubLanguage(n, LanguageCategoryEnum.LC_CoreLanguage))
                .Concat(dataTypes.Select(n => new StubLanguage(n, LanguageCategoryEnum.LC_DataType))).ToList());

        internal string Profile;

        public IPredefinedLanguages AvailablePredefinedLanguages { get { return Languages; } }

        public DocumentProcessingParams CreateDocumentProcessingParams() { return new StubDocumentProcessingParams(); }

        public FRDocument CreateFRDocument() { return new StubDocument(); }

        public void LoadPredefinedProfile(string ProfileName) { Profile = ProfileName; }

        public PrepareImageMode CreatePrepareImageMode() { throw new NotImplementedException(); }

        public IClassificationEngine CreateClassificationEngine() { throw new NotImplementedException(); }
    }

    internal class StubLanguage : IPredefinedLanguage
    {
        public StubLanguage(string name, LanguageCategoryEnum category) { InternalName = name; LanguageCategory = category; }
        public string InternalName { get; private set; }
        public LanguageCategoryEnum LanguageCategory { get; private set; }
    }

    internal class StubLanguages : IPredefinedLanguages
    {
        private readonly List<StubLanguage> items;
        public StubLanguages(List<StubLanguage> items) { this.items = items; }
        public IPredefinedLanguage this[int Index] { get { return items[Index]; } }
        public int Count { get { return items.Count; } }
        public IEnumerator GetEnumerator() { return items.GetEnumerator(); }
    }

    internal class StubDocumentProcessingParams : DocumentProcessingParams
    {
        private readonly StubPageProcessingParams page = new StubPageProcessingParams();
        public PageProcessingParams PageProcessingParams { get { return page; } }
    }

    internal class StubPageProcessingParams : PageProcessingParams
    {
        public RecognizerParams RecognizerParams { get; set; } = new StubRecognizerParams();
        public ObjectsExtractionParams ObjectsExtractionParams { get; set; }
        public PagePreprocessingParams PagePreprocessingParams { get; set; }
    }

    internal class StubRecognizerParams : RecognizerParams
    {
        internal string Language = "English";

        public void SetPredefinedTextLanguage(string LanguageName)
        {
            // Like the engine: every name of a comma separated list must be a predefined language.
            foreach (string name in LanguageName.Split(','))
            {
                if (!StubEngine.Languages.Cast<IPredefinedLanguage>().Any(l => l.InternalName == name.Trim()))
                {
                    throw new ArgumentException("Unknown predefined language: " + name, "LanguageName");
                }
            }
            Language = LanguageName;
        }
    }

    internal class StubDocument : FRDocument
    {
        private readonly List<string> files = new List<string>();
        private readonly List<string> sizes = new List<string>();
        private List<string> pageTexts;

        public void AddImageFile(string ImageFileName, PrepareImageMode PrepareMode, IIntsCollection PageIndices)
        {
            if (!File.Exists(ImageFileName))
            {
                throw new FileNotFoundException("Image file not found", ImageFileName);
            }
            using (System.Drawing.Image image = System.Drawing.Image.FromFile(ImageFileName))
            {
                files.Add(ImageFileName);
                sizes.Add(image.Width + "x" + image.Height);
            }
        }

        public void Process(DocumentProcessingParams DocumentProcessingParams)
        {
            string language = ((StubRecognizerParams)(DocumentProcessingParams ?? new StubDocumentProcessingParams()).PageProcessingParams.RecognizerParams).Language;
            pageTexts = new List<string>();
            for (int i = 0; i < files.Count; i++)
            {
                pageTexts.Add(Path.GetFileName(files[i]) + " " + sizes[i] + " " + language);
            }
        }

        public void Export(string ExportFileName, FileExportFormatEnum Format, object ExportParams)
        {
            if (pageTexts == null)
            {
                throw new InvalidOperationException("The document has not been processed");
            }
            switch (Format)
            {
                case FileExportFormatEnum.FEF_TextUnicodeDefaults:
                    File.WriteAllText(ExportFileName, string.Join(Environment.NewLine, pageTexts), Encoding.Unicode);
                    break;
                case FileExportFormatEnum.FEF_RTF:
                    File.WriteAllText(ExportFileName, "{\\rtf1\\ansi " + string.Join("\\par ", pageTexts.Select(RtfText)) + "}", Encoding.ASCII);
                    break;
                case FileExportFormatEnum.FEF_DOCX:
                    using (WordprocessingDocument doc = WordprocessingDocument.Create(ExportFileName, WordprocessingDocumentType.Document))
                    {
                        doc.AddMainDocumentPart().Document = new W.Document(new W.Body(
                            pageTexts.Select(t => new W.Paragraph(new W.Run(new W.Text(t))))));
                    }
                    break;
                case FileExportFormatEnum.FEF_XLSX:
                    using (SpreadsheetDocument xls = SpreadsheetDocument.Create(ExportFileName, SpreadsheetDocumentType.Workbook))
                    {
                        WorkbookPart book = xls.AddWorkbookPart();
                        book.Workbook = new S.Workbook();
                        WorksheetPart sheet = book.AddNewPart<WorksheetPart>();
                        sheet.Worksheet = new S.Worksheet(new S.SheetData(pageTexts.Select(t => new S.Row(
                            new S.Cell(new S.InlineString(new S.Text(t))) { DataType = S.CellValues.InlineString }))));
                        book.Workbook.AppendChild(new S.Sheets(new S.Sheet { Id = book.GetIdOfPart(sheet), SheetId = 1, Name = "Sheet1" }));
                    }
                    break;
                case FileExportFormatEnum.FEF_PDF:
                    using (FileStream stream = new FileStream(ExportFileName, FileMode.Create))
                    {
                        iTextSharp.text.Document pdf = new iTextSharp.text.Document();
                        iTextSharp.text.pdf.PdfWriter.GetInstance(pdf, stream);
                        pdf.Open();
                        for (int i = 0; i < pageTexts.Count; i++)
                        {
                            if (i > 0) pdf.NewPage();
                            pdf.Add(new iTextSharp.text.Paragraph(pageTexts[i]));
                        }
                        pdf.Close();
                    }
                    break;
                default:
                    throw new NotSupportedException("Export format not in the stand-in: " + Format);
            }
        }

        private static string RtfText(string text)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char c in text)
            {
                if (c == '\\' || c == '{' || c == '}') sb.Append('\\').Append(c);
                else if (c > 127) sb.Append("\\u").Append((int)(short)c).Append('?');
                else sb.Append(c);
            }
            return sb.ToString();
        }

        public FRPages Pages { get { throw new NotImplementedException(); } }

        public void Close()
        {
            files.Clear();
            sizes.Clear();
            pageTexts = null;
        }
    }
}
