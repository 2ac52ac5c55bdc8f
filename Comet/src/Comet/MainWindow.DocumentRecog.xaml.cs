/*
 * Turns document and table recognition into Word, PDF, plain-text and Excel files for the main
 * window. Each export entry point starts with a Pro wrapper that waits 300 ms and then runs the
 * worker synchronously on the dispatcher thread. The worker checks the last used user, then posts
 * either the image bytes or its URL text to a remote recognition endpoint. Text and table results
 * are copied into RootObject or ExcelObject models, and a writer chosen by the output path's
 * extension saves them. The picture-to-Word path instead writes the .docx the service returns. The
 * preview, the closing of the wait dialog and the user count updates happen only after the save
 * step reports success.
 */
using System;
using System.Collections.Generic;
using comet.Msgbox;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Windows;
using Window = System.Windows.Window;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using Document = iTextSharp.text.Document;
using Paragraph = DocumentFormat.OpenXml.Wordprocessing.Paragraph;
using Newtonsoft.Json;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Newtonsoft.Json.Linq;
using MessageBox = System.Windows.MessageBox;
using OfficeOpenXml;




namespace comet
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    //进行写入文本的模块

    public partial class MainWindow : Window
    {
        /// <summary>
        /// Writes each label/value pair as its own paragraph, in the form "label: value", into a
        /// new .docx. Create replaces any file already at wordPath, and the package is written out
        /// when the using block disposes it. An empty list gives a document with an empty body.
        /// </summary>
        public static void SaveInvoiceInfoToWord(List<Tuple<string, string>> Items, string wordPath)
        {
            using (var wordDoc = DocumentFormat.OpenXml.Packaging.WordprocessingDocument.Create(wordPath, DocumentFormat.OpenXml.WordprocessingDocumentType.Document))
            {
                var mainPart = wordDoc.AddMainDocumentPart();
                // A new main part has no document element, so one must be assigned before a body
                // can be appended to it.
                mainPart.Document = new DocumentFormat.OpenXml.Wordprocessing.Document();

                var body = mainPart.Document.AppendChild(new DocumentFormat.OpenXml.Wordprocessing.Body());
                
                foreach (var line in Items)
                {
                    var paragraph = body.AppendChild(new DocumentFormat.OpenXml.Wordprocessing.Paragraph());
                    var run = paragraph.AppendChild(new DocumentFormat.OpenXml.Wordprocessing.Run());
                    // For example, the pair ("Total", "12.50") becomes a single run reading
                    // "Total: 12.50".
                    run.AppendChild(new DocumentFormat.OpenXml.Wordprocessing.Text($"{line.Item1}: {line.Item2}"));
                }
            }
        }
        /// <summary>
        /// Writes each pair as a "label: value" paragraph into a new PDF at pdfPath.
        /// </summary>
        public static void SaveInvoiceInfoToPdf(List<Tuple<string, string>> Items, string pdfPath)
        {
            Document document = new Document();
            // The writer binds the document to a new file stream, and FileMode.Create truncates
            // any existing file. This call sits before the try, so a failure to open the file goes
            // straight to the caller.
            iTextSharp.text.pdf.PdfWriter.GetInstance(document, new FileStream(pdfPath, FileMode.Create));
            document.Open();

            try
            {
                // The ",0" suffix picks the first face in the SimSun collection, and IDENTITY_H
                // gives horizontal Unicode encoding so CJK text can render. NOT_EMBEDDED leaves
                // the font out of the file.
                var baseFont = BaseFont.CreateFont("C:\\Windows\\Fonts\\simsun.ttc,0", BaseFont.IDENTITY_H, BaseFont.NOT_EMBEDDED);
                var normalFont = new iTextSharp.text.Font(baseFont, 12, iTextSharp.text.Font.NORMAL);
                var heightFont = new iTextSharp.text.Font(baseFont, 16, iTextSharp.text.Font.BOLD);
                foreach (var line in Items)
                {
                    // Every pair uses the 12-point normal font.
                    document.Add(new iTextSharp.text.Paragraph(new Chunk($"{line.Item1}: {line.Item2}", normalFont)));
                }
            }
            catch (DocumentException de)
            {
                // Font and document errors are only written to standard error. The method still
                // returns normally, and the file keeps whatever was added before the failure.
                Console.Error.WriteLine("DocumentException: " + de.Message);
            }
            catch (IOException ioe)
            {
                Console.Error.WriteLine("IOException: " + ioe.Message);
            }
            finally
            {
                // Runs whether or not adding paragraphs failed, so the document is always closed.
                document.Close();
            }
        }
        /// <summary>
        /// The calling thread sleeps 300 ms first. Dispatcher.Invoke then runs the whole export,
        /// including the blocking upload, on the dispatcher thread and waits until it finishes.
        /// </summary>
        public void ExportImgDocumentPro(string ChooseFilePath)
        {
            Thread.Sleep(300);
            Dispatcher.Invoke(new pDelegate(ExportImgDocument), ChooseFilePath);
        }
        /// <summary>
        /// Sends the chosen image to the multipage text endpoint and saves the recognised lines to
        /// the export path in the format its extension selects. Nothing is uploaded and no counts
        /// change unless the user passes both checks.
        /// </summary>
        public void ExportImgDocument(string ChooseFilePath)
        {
            string currentUsername = comet.Properties.Settings.Default.LastUsedUsername;
            int UserID = UserManager.GetUserId(currentUsername);
            // An unknown user ends the export here with no dialog and no call to StopWaitDialog.
            if (!UserManager.IDExists(UserID))
            {
                return;
            }
            // The bonus status update runs before the permission check, whatever that check's
            // result turns out to be.
            UserManager.UpdateBonusStatus(UserID);
            if (UserManager.IsUserCan(UserID))
            {
                string picPath = ChooseFilePath;
                OcrTextMod.GetOcrTextExtension();
                // The extension of this path later decides the writer: .docx, .pdf or .txt.
                string outputpath1 = OcrTextMod.GetOcrTextExportPath(this);
                // Only a well-formed absolute URI counts as a URL. Anything else is treated as a
                // local file and read through GetPictureData.
                bool isUrl = Uri.IsWellFormedUriString(picPath, UriKind.Absolute);
                byte[] imageData;
                if (isUrl)
                {
                    // For a URL, the request body is the URL's own UTF-8 text, not image bytes.
                    imageData = Encoding.UTF8.GetBytes(picPath);
                }
                else
                {
                    imageData = GetPictureData(picPath);
                }
                string apiUrl = "https://api.textin.com/ai/service/v2/recognize/multipage";
                using (var client = new WebClient())
                {
                    try
                    {
                        client.Headers.Add("x-ti-app-id", appId);
                        client.Headers.Add("x-ti-secret-code", secretCode);
                        // The content type has to match the body: plain text for a URL, raw bytes
                        // for a file.
                        client.Headers.Add("Content-Type", isUrl ? "text/plain" : "application/octet-stream");
                        // UploadData sends a POST and throws on an HTTP error status. That
                        // exception lands in the catch below.
                        byte[] responseArray = client.UploadData(apiUrl, imageData);
                        string jsonResult = Encoding.UTF8.GetString(responseArray);
                        var json = JsonConvert.DeserializeObject<JObject>(jsonResult);
                        // A parse or save failure shows its own dialog inside ParseDocumentInfo
                        // and returns false, so only the wait dialog is closed here.
                        bool isSuccess = ParseDocumentInfo(json, outputpath1);
                        if (isSuccess)
                        {
                            Dispatcher.Invoke(new Action(() =>
                            {
                                // The preview, the closing of the wait dialog and both user
                                // updates run only after a successful parse.
                                ShowAtPreviewImgListList(outputpath1, 120, 90, true);
                                StopWaitDialog();
                                UserManager.UpdateUserCounts(currentUsername);
                                UserManager.FromUserIdIntoBonus(UserID);
                            }));
                        }
                        else
                        {
                            Dispatcher.Invoke(new Action(StopWaitDialog));
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any exception from the upload, the JSON decoding or the success branch
                        // shows the dialog with TipsIndex 33 and closes the wait dialog. The
                        // exception itself is dropped.
                        new MsgDialog() { TipsIndex = 33 }.ShowDialog();
                        StopWaitDialog();
                    }
                }
            }
            else
            {
                // A user who fails IsUserCan gets the dialog with TipsIndex 32, and nothing is
                // sent.
                new MsgDialog() { TipsIndex = 32 }.ShowDialog();
                StopWaitDialog();
            }

        }
        /// <summary>
        /// Extracts the pages from the service JSON and saves them. Any exception during extraction
        /// or saving is turned into a dialog and a false result, so the caller only has to branch
        /// on the return value.
        /// </summary>
        public static bool ParseDocumentInfo(JObject jsonResult, String outputPath)
        {
            try
            {
                // 提取 JSON 解析逻辑
                var documentInfo = ExtractDocumentInfo(jsonResult);
                // If the extension matches none of the writers, nothing is written, yet the method
                // still returns true.
                SaveDocumentInfo(documentInfo, outputPath);

                return true;

            }
            catch (Exception ex)
            {
                // The dialog text comes from the service's top-level "message" field when one is
                // present.
                string ErrorMessage = null;
                // 解析 JSON 时发生错误
                if (jsonResult != null && jsonResult.TryGetValue("message", out JToken messageToken))
                {
                    ErrorMessage = messageToken.ToString();
                }

                // A success message means the request itself worked but the content could not be
                // turned into pages. In that case the dialog shows result.type after its prefix.
                if (ErrorMessage == "Success" || ErrorMessage == "success")
                {
                    string type = jsonResult["result"]["type"].ToString();
                    new MsgDialog() { CustomMessage = "识别类型为：" + type }.ShowDialog();

                }
                else
                {
                    // Otherwise the service message is shown as it is, or null when the field was
                    // missing.
                    new MsgDialog() { CustomMessage = ErrorMessage }.ShowDialog();
                }
                return false;
            }
        }
        /// <summary>
        /// The extension is lower-cased, so "Scan.PDF" still picks the PDF writer. Any other
        /// extension writes no file at all.
        /// </summary>
        private static void SaveDocumentInfo(RootObject documentInfo, string outputPath)
        {
            string extension = Path.GetExtension(outputPath).ToLower();
            if (extension == ".docx")
            {
                SaveDocumentInfoToWord(documentInfo, outputPath);
            }
            else if (extension == ".pdf")
            {
                SaveDocumentInfoToPdf(documentInfo, outputPath);
            }
            else if (extension == ".txt")
            {
                SaveDocumentInfoToTxt(documentInfo, outputPath);
            }
        }
        /// <summary>
        /// Writes one paragraph per recognised line, page by page, into a new .docx.
        /// </summary>
        private static void SaveDocumentInfoToWord(RootObject documentInfo, string wordPath)
        {
            using (WordprocessingDocument wordDoc = WordprocessingDocument.Create(wordPath, WordprocessingDocumentType.Document))
            {

                MainDocumentPart mainPart = wordDoc.AddMainDocumentPart();
                mainPart.Document = new DocumentFormat.OpenXml.Wordprocessing.Document();

                Body body = mainPart.Document.AppendChild(new DocumentFormat.OpenXml.Wordprocessing.Body());


                // The page and line arrays are never null here, because ExtractDocumentInfo fills
                // missing ones with empty arrays.
                foreach (Page page in documentInfo.pages)
                {
                    foreach (Line line in page.lines)
                    {
                        DocumentFormat.OpenXml.Wordprocessing.Paragraph paragraph = body.AppendChild(new DocumentFormat.OpenXml.Wordprocessing.Paragraph());
                        DocumentFormat.OpenXml.Wordprocessing.Run run = paragraph.AppendChild(new DocumentFormat.OpenXml.Wordprocessing.Run());
                        run.AppendChild(new DocumentFormat.OpenXml.Wordprocessing.Text(line.text));
                    }

                
                    // A page break follows every page, including the last one. A two-page result
                    // therefore has a break after each of its two pages.
                    DocumentFormat.OpenXml.Wordprocessing.Paragraph pageBreakParagraph = body.AppendChild(new DocumentFormat.OpenXml.Wordprocessing.Paragraph());
                    DocumentFormat.OpenXml.Wordprocessing.Run pageBreakRun = pageBreakParagraph.AppendChild(new DocumentFormat.OpenXml.Wordprocessing.Run());
                    pageBreakRun.AppendChild(new DocumentFormat.OpenXml.Wordprocessing.Break() { Type = BreakValues.Page });
                }

                //  保存文档
                mainPart.Document.Save();
            }
        }


        /// <summary>
        /// Writes the lines page by page as UTF-8, replacing any existing file.
        /// </summary>
        private static void SaveDocumentInfoToTxt(RootObject documentInfo, string txtPath)
        {
            // The false argument means overwrite, not append.
            using (StreamWriter writer = new StreamWriter(txtPath, false, Encoding.UTF8))
            {
                foreach (Page page in documentInfo.pages)
                {
                    foreach (Line line in page.lines)
                    {
                        writer.WriteLine(line.text);
                    }
                    // A blank line closes each page. Two pages with 3 and 1 lines give: 3 lines, a
                    // blank line, 1 line, a blank line.
                    writer.WriteLine();
                }
            }
        }

        /// <summary>
        /// Writes the lines into a PDF using the same SimSun font setup as the invoice writer.
        /// </summary>
        private static void SaveDocumentInfoToPdf(RootObject documentInfo, string pdfPath)
        {
            Document document = new Document();
            // FileMode.Create replaces any existing file at pdfPath.
            PdfWriter.GetInstance(document, new FileStream(pdfPath, FileMode.Create));
            document.Open();
  
            // 加载支持中文的字体
            var baseFont = BaseFont.CreateFont("C:\\Windows\\Fonts\\simsun.ttc,0", BaseFont.IDENTITY_H, BaseFont.NOT_EMBEDDED); 
            // Every line uses this 12-point font, because there is no heading style in this
            // output.
            iTextSharp.text.Font normalFont = new iTextSharp.text.Font(baseFont, 12, iTextSharp.text.Font.NORMAL);

            foreach (Page page in documentInfo.pages)
            {

                foreach (Line line in page.lines)
                {
                    // Each recognised line becomes its own paragraph.
                    document.Add(new iTextSharp.text.Paragraph(new Chunk(line.text, normalFont)));
                }


                // A paragraph holding a single space separates the pages. No page break is
                // inserted, so the pages flow on continuously in the PDF.
                document.Add(new iTextSharp.text.Paragraph(" "));
            }

            // Closing the document completes the PDF. An exception before this point skips the
            // close and reaches ParseDocumentInfo.
            document.Close();
        }
        /// <summary>
        /// Copies only result.pages[].lines[].text out of the response and ignores every other
        /// field.
        /// </summary>
        private static RootObject ExtractDocumentInfo(JObject json)
        {
            // If "result" is missing, reading json["result"]["pages"] throws. The exception
            // reaches ParseDocumentInfo, which reports the service message instead.
            var documentInfo = new RootObject();

            // 解析 pages 信息
            if (json["result"]["pages"] != null && json["result"]["pages"] is JArray pagesArray)
            {
                var pagesList = new List<Page>();
                foreach (var pageToken in pagesArray)
                {
                    // The cast throws if a page element is not a JSON object, and that also ends
                    // the parse as a failure.
                    var pageObject = (JObject)pageToken;
                    var page = new Page();



                    // 解析 lines 信息
                    if (pageObject["lines"] != null && pageObject["lines"] is JArray linesArray)
                    {
                        var linesList = new List<Line>();
                        foreach (var lineToken in linesArray)
                        {
                            var lineObject = (JObject)lineToken;
                            var line = new Line();
                            // A line with no "text" field ends up with a null text.
                            line.text = (string)lineObject["text"];

                            linesList.Add(line);
                        }
                        page.lines = linesList.ToArray();
                    }
                    else
                    {
                        // A page without a lines array gets an empty array, so the writers can
                        // loop over it without null checks.
                        page.lines = new Line[] { };
                    }

                    pagesList.Add(page);
                }
                documentInfo.pages = pagesList.ToArray();
            }
            else
            {
                // With no pages array, the result has zero pages, and the writers produce a file
                // with no content.
                documentInfo.pages = new Page[] { };
            }


            return documentInfo;
        }
        /// <summary>
        /// Same deferred dispatch as ExportImgDocumentPro: a 300 ms sleep, then a synchronous run
        /// on the dispatcher thread.
        /// </summary>
        public void ExportImgExcelPro(string ChooseFilePath)
        {
            Thread.Sleep(300);
            Dispatcher.Invoke(new pDelegate(ExportImgExcel), ChooseFilePath);
        }
        /// <summary>
        /// Follows the same user checks and upload flow as ExportImgDocument, but calls the table
        /// endpoint and ParseExcelInfo.
        /// </summary>
        public void ExportImgExcel(string ChooseFilePath)
        {
            string currentUsername = comet.Properties.Settings.Default.LastUsedUsername;
            int UserID = UserManager.GetUserId(currentUsername);
            if (!UserManager.IDExists(UserID))
            {
                return;
            }
            UserManager.UpdateBonusStatus(UserID);
            if (UserManager.IsUserCan(UserID))
            {
                string picPath = ChooseFilePath;
                OcrTextMod.GetOcrTextExtension();
                // Only an .xlsx path is saved. SaveExcelInfo rejects every other extension with a
                // message box.
                string outputpath1 = OcrTextMod.GetOcrTextExportPath(this);
                bool isUrl = Uri.IsWellFormedUriString(picPath, UriKind.Absolute);
                byte[] imageData;
                if (isUrl)
                {
                    imageData = Encoding.UTF8.GetBytes(picPath);
                }
                else
                {
                    imageData = GetPictureData(picPath);
                }
                // This is the table-recognition endpoint, and it takes the same headers and body
                // as the text endpoint.
                string apiUrl = "https://api.textin.com/ai/service/v2/recognize/table/multipage";
                using (var client = new WebClient())
                {
                    try
                    {
                        client.Headers.Add("x-ti-app-id", appId);
                        client.Headers.Add("x-ti-secret-code", secretCode);
                        client.Headers.Add("Content-Type", isUrl ? "text/plain" : "application/octet-stream");
                        byte[] responseArray = client.UploadData(apiUrl, imageData);
                        string jsonResult = Encoding.UTF8.GetString(responseArray);
                        var json = JsonConvert.DeserializeObject<JObject>(jsonResult);
                        // False here means a dialog or message box has already been shown, so only
                        // the wait dialog still needs closing.
                        bool isSuccess = ParseExcelInfo(json, outputpath1);
                        if (isSuccess)
                        {
                            Dispatcher.Invoke(new Action(() =>
                            {
                                ShowAtPreviewImgListList(outputpath1, 120, 90, true);
                                StopWaitDialog();
                                UserManager.UpdateUserCounts(currentUsername);
                                UserManager.FromUserIdIntoBonus(UserID);
                            }));
                        }
                        else
                        {
                            Dispatcher.Invoke(new Action(StopWaitDialog));
                        }
                    }
                    catch (Exception ex)
                    {
                        new MsgDialog() { TipsIndex = 33 }.ShowDialog();
                        StopWaitDialog();
                    }
                }
            }
            else
            {
                new MsgDialog() { TipsIndex = 32 }.ShowDialog();
                StopWaitDialog();
            }



        }
        /// <summary>
        /// Extracts table pages and saves them as a workbook. An empty result is reported
        /// separately from a parse error.
        /// </summary>
        public static bool ParseExcelInfo(JObject jsonResult, String outputPath)
        {
            try
            {
                // 提取 JSON 解析逻辑
                var excelInfo = ExtractExcelInfo(jsonResult);
                // The pages are null when the response had no pages array, and empty when that
                // array was empty. Both cases show the message box and return false.
                if (excelInfo.excelpages == null || excelInfo.excelpages.Length == 0)
                {
                    MessageBox.Show("解析的文档信息为空");
                    return false;
                }

                // A path that is not .xlsx shows a message box inside SaveExcelInfo, yet this
                // method still returns true.
                SaveExcelInfo(excelInfo, outputPath);

                return true;
            }
            catch (Exception ex)
            {
                string ErrorMessage = null;
                if (jsonResult != null && jsonResult.TryGetValue("message", out JToken messageToken))
                {
                    // 将 token 赋值 给引用消息的实际变量
                    ErrorMessage = messageToken.ToString();
                }
                // 解析 JSON 时发生错误
                if (ErrorMessage == "Success" || ErrorMessage == "success")
                {
                    // This mirrors ParseDocumentInfo: a success message with a failed parse shows
                    // result.type instead of the message text.
                    string type = jsonResult["result"]["type"].ToString();
                    new MsgDialog() { CustomMessage = "识别类型为：" + type }.ShowDialog();

                }
                else
                {
                    new MsgDialog() { CustomMessage = ErrorMessage }.ShowDialog();
                }
                return false;
            }
        }
        /// <summary>
        /// The extension check ignores case, so ".XLSX" is accepted.
        /// </summary>
        private static void SaveExcelInfo(ExcelObject excelInfo, string outputPath)
        {
            string extension = Path.GetExtension(outputPath).ToLower();
            if (extension == ".xlsx")
            {
                SaveExcelInfoToExcel(excelInfo, outputPath);
            }
            else
            {
                MessageBox.Show("不支持的输出格式");
            }
        }

        /// <summary>
        /// Copies result.pages[].tables[] into ExcelPage and TableWithoutLine models. Each missing
        /// field gets an empty array, 0 or an empty string.
        /// </summary>
        private static ExcelObject ExtractExcelInfo(JObject json)
        {
            var excelInfo = new ExcelObject();

            if (json["result"]["pages"] != null && json["result"]["pages"] is JArray pagesArray)
            {
                var pagesList = new List<ExcelPage>();
                foreach (var pageToken in pagesArray)
                {
                    var pageObject = (JObject)pageToken;
                    var page = new ExcelPage();
                    // Both arrays start empty, so a page without tables still gives a worksheet
                    // with no table content.
                    page.excellines = new List<ExcelLine>().ToArray();
                    page.tables = new List<TableWithoutLine>().ToArray();

                    // 解析 tables 信息
                    if (pageObject["tables"] != null && pageObject["tables"] is JArray tablesArray)
                    {
                        var tablesList = new List<TableWithoutLine>();
                        foreach (var tableToken in tablesArray)
                        {
                            var tableObject = (JObject)tableToken;
                            var table = new TableWithoutLine();

                            // 解析 height_of_rows 信息
                            if (tableObject["height_of_rows"] != null && tableObject["height_of_rows"] is JArray heightArray)
                            {
                                // Row heights are kept but never read by the Excel writer, which
                                // uses a fixed height instead.
                                table.height_of_rows = ((JToken)heightArray).ToObject<int[]>();
                            }
                            else
                            {
                                table.height_of_rows = new int[] { };
                            }

                            // 解析 width_of_cols 信息
                            if (tableObject["width_of_cols"] != null && tableObject["width_of_cols"] is JArray widthArray)
                            {
                                table.width_of_cols = ((JToken)widthArray).ToObject<int[]>();
                            }
                            else
                            {
                                table.width_of_cols = new int[] { };
                            }

                            // 解析 table_rows 和 table_cols 信息
                            table.table_rows = tableObject["table_rows"] != null ? tableObject["table_rows"].ToObject<int>() : 0;
                            // Missing counts become 0, and a table with 0 rows or 0 columns
                            // produces an empty grid when it is written.
                            table.table_cols = tableObject["table_cols"] != null ? tableObject["table_cols"].ToObject<int>() : 0;
                            // 解析 position 信息
                            if (tableObject["position"] != null && tableObject["position"] is JArray positionArray)
                            {
                                table.position = ((JToken)positionArray).ToObject<int[]>();
                            }
                            else
                            {
                                table.position = new int[] { };
                            }
                            // 解析 exlines 信息
                            if (tableObject["lines"] != null && tableObject["lines"] is JArray exlinesArray)
                            {
                                var exlinesList = new List<ExcelLine>();
                                foreach (var lineToken in exlinesArray)
                                {
                                    var exlineObject = (JObject)lineToken;
                                    var exline = new ExcelLine();

                                    // These are the table's own text lines. The writer places them
                                    // above the grid.
                                    exline.exceltext = (string)exlineObject["text"];

                                    exlinesList.Add(exline);
                                }

                                table.Tablelines = exlinesList.ToArray();
                            }
                            else
                            {
                                table.Tablelines = new ExcelLine[] { };
                            }


                            // 解析 table_cells 信息
                            if (tableObject["table_cells"] != null && tableObject["table_cells"] is JArray cellsArray)
                            {
                                var cellsList = new List<Table_Cell[]>();
                                foreach (var cellToken in cellsArray)
                                {
                                    var cellObject = (JObject)cellToken;
                                    // Missing coordinates default to 0, so a cell with no position
                                    // is treated as starting at the top-left cell.
                                    var cell = new Table_Cell()
                                    {
                                        start_row = cellObject["start_row"] != null ? cellObject["start_row"].ToObject<int>() : 0,
                                        start_col = cellObject["start_col"] != null ? cellObject["start_col"].ToObject<int>() : 0,
                                        end_row = cellObject["end_row"] != null ? cellObject["end_row"].ToObject<int>() : 0,
                                        end_col = cellObject["end_col"] != null ? cellObject["end_col"].ToObject<int>() : 0,
                                        tabletext = cellObject["text"] != null ? cellObject["text"].ToString() : string.Empty,
                                    };
                                    // Each cell is wrapped in its own one-element array. Three
                                    // cells give table_cells = [[c0], [c1], [c2]].
                                    cellsList.Add(new Table_Cell[] { cell });
                                }
                                table.table_cells = cellsList.ToArray();
                            }
                            else
                            {
                                // A table without cells gets an empty jagged array, and the writer
                                // then skips its grid.
                                table.table_cells = new Table_Cell[][] { };
                            }

                            tablesList.Add(table);

                        }
                        page.tables = tablesList.ToArray();
                    }

                    pagesList.Add(page);
                }
                // excelpages is set only inside this branch, so it stays null when there is no
                // pages array. ParseExcelInfo checks for that.
                excelInfo.excelpages = pagesList.ToArray();
            }

            return excelInfo;
        }
        /// <summary>
        /// Creates one worksheet per page. For each table it writes the table's text lines, then
        /// its cell grid, leaving a blank row after each block.
        /// </summary>
        private static void SaveExcelInfoToExcel(ExcelObject excelInfo, string excelPath)

        {
            // The old file is deleted so the package starts a new workbook rather than opening the
            // existing one.
            if (File.Exists(excelPath))
            {
                File.Delete(excelPath);
            }
            using (ExcelPackage package = new ExcelPackage(new FileInfo(excelPath)))
            {
                int pageIndex = 1;
                foreach (ExcelPage excelPage in excelInfo.excelpages)
                {
                    // Sheets are named "Page 1", "Page 2" and so on, in the order of the pages.
                    ExcelWorksheet worksheet = package.Workbook.Worksheets.Add($"Page {pageIndex}");
                    pageIndex++;

                    // 添加行信息
                    int row = 1;
                    if (excelPage.tables != null)
                    {
                        foreach (TableWithoutLine table in excelPage.tables)
                        {
                            // Text lines go down column 1, one row each. A blank row then
                            // separates them from the grid.
                            if (table.Tablelines != null && table.Tablelines.Length > 0)
                            {
                                foreach (ExcelLine line in table.Tablelines)
                                {
                                    worksheet.Cells[row, 1].Value = line.exceltext;
                                    row++;
                                }
                                row++;
                            }
                            // 提取 table.Cells 中的所有 Cell 对象
                            if (table.table_cells != null && table.table_cells.Length > 0)
                            {
                                // The grid starts on the next free row and always at column A.
                                int startRow = row;
                                int startCol = 1;

                                // 首先根据 Cell 信息填充表格数据
                                string[,] tableData = new string[table.table_rows, table.table_cols];
                                for (int i = 0; i < table.table_rows; i++)
                                {
                                    for (int j = 0; j < table.table_cols; j++)
                                    {
                                        // The search scans every cell for the one whose start is
                                        // (i, j). This costs rows × columns × cells comparisons
                                        // per table.
                                        Table_Cell cell = null;
                                        foreach (var item in table.table_cells)
                                        {
                                            if (item.Length > 0)
                                            {
                                                foreach (var c in item)
                                                {
                                                    if (c.start_row == i && c.start_col == j)
                                                    {
                                                        cell = c;
                                                        break;
                                                    }
                                                }
                                                if (cell != null)
                                                {
                                                    break;
                                                }
                                            }
                                        }
                                        // Only the start position of a spanning cell gets its
                                        // text. For a cell covering rows 0 to 1 at column 0,
                                        // position (1, 0) stays empty, and no Excel merge is
                                        // applied.
                                        tableData[i, j] = cell != null ? cell.tabletext : string.Empty;
                                    }
                                }
                              

                                // 填充工作表数据
                                for (int i = 0; i < table.table_rows; i++)
                                {
                                    for (int j = 0; j < table.table_cols; j++)
                                    {
                                        // Grid position (i, j) maps to the sheet cell (startRow +
                                        // i, 1 + j).
                                        worksheet.Cells[startRow + i, startCol + j].Value = tableData[i, j];
                                    }
                                }
                                // 设置列宽
                                if (table.width_of_cols != null && table.width_of_cols.Length > 0)
                                {
                                    for (int col = 0; col < table.width_of_cols.Length; col++)
                                    {
                                        // Widths are divided by 7.5. For example, 150 becomes 20,
                                        // and every width in the array is applied even if there
                                        // are more widths than table_cols.
                                        worksheet.Column(startCol + col).Width = table.width_of_cols[col] / 7.5;
                                    }
                                }
                                // 设置行高
                                for (int r = 0; r < table.table_rows; r++)
                                {
                                    // Every grid row gets the same height of 20, whatever
                                    // height_of_rows holds.
                                    worksheet.Row(startRow + r).Height = 20;

                                }
                                // The next block starts after a blank row. With startRow 5 and 3
                                // rows, the grid uses rows 5 to 7, row 8 stays blank, and writing
                                // continues at row 9.
                                row = startRow + table.table_rows + 1; // 更新行数
                            }
                        }
                    }
                    // Column autofit runs once per sheet, after every table on that page has been
                    // written.
                    worksheet.Cells.AutoFitColumns();
                }
                package.Save();
            }
        }
        /// <summary>
        /// Same deferred dispatch, now forwarding the input path, the output extension and the
        /// endpoint URL.
        /// </summary>
        public void ExportPicToWordPro(string ChooseFilePath, string extension, string Url)
        {
            Thread.Sleep(300);
            Dispatcher.Invoke(new ProDelegate(ExportPicToWord), ChooseFilePath, extension, Url);
        }
        /// <summary>
        /// Posts the image to the given endpoint and writes the .docx the service returns next to
        /// the input file.
        /// </summary>
        public void ExportPicToWord(string ChooseFilePath, string extension, string Url)
        {
            string currentUsername = comet.Properties.Settings.Default.LastUsedUsername;
            int UserID = UserManager.GetUserId(currentUsername);
            if (!UserManager.IDExists(UserID))
            {
                return;
            }
            UserManager.UpdateBonusStatus(UserID);
            if (UserManager.IsUserCan(UserID))
            {
                string picPath = ChooseFilePath;


                string fileNameWithoutExtension = Path.GetFileNameWithoutExtension(ChooseFilePath);
                string directoryPath = Path.GetDirectoryName(ChooseFilePath);
                string newFileName = fileNameWithoutExtension + extension;
                // The output takes the input's folder and base name with the new extension. For
                // example, C:\scan\a.png with ".docx" gives C:\scan\a.docx.
                string outputpath1 = Path.Combine(directoryPath, newFileName);
                bool isUrl = Uri.IsWellFormedUriString(picPath, UriKind.Absolute);
                byte[] imageData;
                if (isUrl)
                {
                    imageData = Encoding.UTF8.GetBytes(picPath);
                }
                else
                {
                    imageData = GetPictureData(picPath);
                }

                using (var client = new WebClient())
                {
                    try
                    {
                        client.Headers.Add("x-ti-app-id", appId);
                        client.Headers.Add("x-ti-secret-code", secretCode);
                        client.Headers.Add("Content-Type", isUrl ? "text/plain" : "application/octet-stream");
                        // The endpoint comes from the caller's Url argument rather than a fixed
                        // address.
                        byte[] responseArray = client.UploadData(Url, imageData);
                        string picResult = Encoding.UTF8.GetString(responseArray);
                        // A response without result.docx, or with invalid base64, throws here. The
                        // catch below then shows TipsIndex 33.
                        SavePicInfoToWord(picResult, outputpath1);
                        // These UI calls run directly without Dispatcher.Invoke, because the Pro
                        // wrapper has already put this method on the dispatcher thread.
                        ShowAtPreviewImgListList(outputpath1, 120, 90, true);
                        StopWaitDialog();
                        UserManager.UpdateUserCounts(currentUsername);
                        UserManager.FromUserIdIntoBonus(UserID);
                    }
                    catch (Exception ex)
                    {
                        new MsgDialog() { TipsIndex = 33 }.ShowDialog();
                        StopWaitDialog();
                    }
                }
            }
            else
            {
                new MsgDialog() { TipsIndex = 32 }.ShowDialog();
                StopWaitDialog();
            }

        }
        /// <summary>
        /// Decodes result.docx from the response as base64 and writes the bytes unchanged to
        /// outputpath, replacing any existing file. A missing field makes the dynamic access or the
        /// decoding throw, and the caller catches that.
        /// </summary>
        public void SavePicInfoToWord(String jsonResult, String outputpath)
        {
            // 反序列化 JSON 响应内容
            dynamic jsonResponse = JsonConvert.DeserializeObject(jsonResult);

            // 提取 result.docx 部分

            string base64EncodedDocx = jsonResponse.result.docx;
            // 解码 Base64 数据
            byte[] fileBytes = Convert.FromBase64String(base64EncodedDocx);

            // 保存为 Word 文件
            File.WriteAllBytes(outputpath, fileBytes);
        }
        /// <summary>
        /// Same 300 ms wait and synchronous dispatch, forwarding the path and extension to
        /// ExportPicToPDF.
        /// </summary>
        public void ExportPicToPDFPro(string ChooseFilePath, string extension)
        {
            Thread.Sleep(300);
            Dispatcher.Invoke(new proDelegate(ExportPicToPDF), ChooseFilePath, extension);
        }
    }

}
