/*
 * Turns recognition results into saved documents. For identity cards, fixed fields and two linked
 * file paths go into a Word or PDF file. For invoices, an image file or URL is posted to a remote
 * bill-recognition endpoint, and the JSON reply is parsed into common fields and per-product
 * fields. Those fields are written as xlsx, docx, pdf or plain text, chosen by the output path's
 * extension. In Excel mode every scan appends rows to one shared workbook, with new columns added
 * when new field names appear. Invoice processing only runs for users that UserManager finds and
 * allows, and usage counters are updated only after a successful save.
 */
using comet.Msgbox;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Windows;
using DocParameter = DocumentFormat.OpenXml.Wordprocessing;
using Document = iTextSharp.text.Document;
using Font = iTextSharp.text.Font;
using Paragraph = DocumentFormat.OpenXml.Wordprocessing.Paragraph;
using Text = DocumentFormat.OpenXml.Wordprocessing.Text;
using Path = System.IO.Path;



namespace comet
{
    public partial class MainWindow : Window
    {
        #region 身份识别

        private static void SaveIdCardInfoToWord(IdCardInfo idCardInfo, string wordPath, string base64_1Path,string base64_3Path)
        {
            // The using block disposes the package, and disposing is what writes the parts to
            // wordPath; an existing file at that path is replaced.
            using (WordprocessingDocument wordDocument = WordprocessingDocument.Create(wordPath, WordprocessingDocumentType.Document))
            {
                MainDocumentPart mainPart = wordDocument.AddMainDocumentPart();
                mainPart.Document = new DocParameter.Document();
                Body body = mainPart.Document.AppendChild(new Body());

                // Each field gets its own paragraph holding a single run, so every label/value
                // pair appears on its own line in Word.
                Paragraph para = body.AppendChild(new Paragraph());
                Run run = para.AppendChild(new Run());
                run.AppendChild(new Text("姓名: " + idCardInfo.Name));

                para = body.AppendChild(new Paragraph());
                run = para.AppendChild(new Run());
                run.AppendChild(new Text("性别: " + idCardInfo.Sex));

                para = body.AppendChild(new Paragraph());
                run = para.AppendChild(new Run());
                run.AppendChild(new Text("民族: " + idCardInfo.Nationality));

                para = body.AppendChild(new Paragraph());
                run = para.AppendChild(new Run());
                run.AppendChild(new Text("身份证号: " + idCardInfo.IdNumber));

                para = body.AppendChild(new Paragraph());
                run = para.AppendChild(new Run());
                run.AppendChild(new Text("出生: " + idCardInfo.Birth));

                para = body.AppendChild(new Paragraph());
                run = para.AppendChild(new Run());
                run.AppendChild(new Text("地址: " + idCardInfo.Address));

                para = body.AppendChild(new Paragraph());
                run = para.AppendChild(new Run());
                run.AppendChild(new Text("签证机关: " + idCardInfo.Department));

                para = body.AppendChild(new Paragraph());
                run = para.AppendChild(new Run());
                run.AppendChild(new Text("有效期限: " + idCardInfo.EffectDateandExpireDate));

                para = body.AppendChild(new Paragraph());
                run = para.AppendChild(new Run());
                run.AppendChild(new Text("头像文件："));

                // 添加超链接到头像文件 URL
                var hyperlink = new Hyperlink();
                // The hyperlink's Id must equal the relationship id registered on the next line,
                // which is how Word resolves the link target. rId2 below follows the same pairing.
                hyperlink.Id = "rId1";
                // The Uri is built with UriKind.Absolute, so base64_1Path must be an absolute path
                // or URL; a relative string makes the Uri constructor throw before anything is
                // saved.
                mainPart.AddHyperlinkRelationship(new Uri(base64_1Path, UriKind.Absolute), true, "rId1");
                var imgRun = hyperlink.AppendChild(new Run());

                var imgprop = new RunProperties();
                var underline = new Underline { Val = UnderlineValues.Single };
                imgprop.AppendChild(underline);

                // The visible link text is the raw path itself, underlined by the run properties
                // above, so the reader sees where the link points.
                Text imageUrlText = new Text(base64_1Path);
                imgRun.AppendChild(imgprop);
                imgRun.AppendChild(imageUrlText);

                para.AppendChild(hyperlink);

                para = body.AppendChild(new Paragraph());
                run = para.AppendChild(new Run());
                run.AppendChild(new Text("切边图像："));

                // 添加超链接到图像文件 URL
                var hyperlink2 = new Hyperlink();
                hyperlink2.Id = "rId2";
                // Registered as external (true) with its own id, so both links coexist in the same
                // main part without clashing.
                mainPart.AddHyperlinkRelationship(new Uri(base64_3Path, UriKind.Absolute), true, "rId2");
                var imgRun2 = hyperlink2.AppendChild(new Run());

                var imgprop2 = new RunProperties();
                var underline2 = new Underline { Val = UnderlineValues.Single };
                imgprop2.AppendChild(underline2);

                Text imageUrlText2 = new Text(base64_3Path);
                imgRun2.AppendChild(imgprop2);
                imgRun2.AppendChild(imageUrlText2);
                para.AppendChild(hyperlink2);
            }
        }

        private static void SaveIdCardInfoToPdf(IdCardInfo idCardInfo, string pdfPath, string base64_1Path, string base64_3Path)
        {
            Document document = new Document();
            // The writer binds the document to a new file stream, truncating any existing file.
            // Content only becomes a valid PDF once document.Close runs in the finally block.
            PdfWriter.GetInstance(document, new FileStream(pdfPath, FileMode.Create));
            document.Open();

            try
            {
                // Index 0 selects the first face inside the SimSun TrueType collection. The path
                // is fixed to the Windows font folder, so on a machine without it CreateFont fails
                // inside the try.
                var fontPath = @"C:\Windows\Fonts\simsun.ttc,0"; // 适用于 Windows
                // IDENTITY_H encoding lets the base font render the Chinese labels. NOT_EMBEDDED
                // leaves the glyphs out of the PDF, so viewers must supply the font.
                BaseFont baseFont = BaseFont.CreateFont(fontPath, BaseFont.IDENTITY_H, BaseFont.NOT_EMBEDDED);
                Font font = new iTextSharp.text.Font(baseFont, 12, iTextSharp.text.Font.NORMAL);

                document.Add(new iTextSharp.text.Paragraph(new Chunk("姓名: " + idCardInfo.Name, font)));
                document.Add(new iTextSharp.text.Paragraph(new Chunk("性别: " + idCardInfo.Sex, font)));
                document.Add(new iTextSharp.text.Paragraph(new Chunk("民族: " + idCardInfo.Nationality, font)));
                document.Add(new iTextSharp.text.Paragraph(new Chunk("身份证号: " + idCardInfo.IdNumber, font)));
                document.Add(new iTextSharp.text.Paragraph(new Chunk("出生: " + idCardInfo.Birth, font)));
                document.Add(new iTextSharp.text.Paragraph(new Chunk("地址: " + idCardInfo.Address, font)));
                document.Add(new iTextSharp.text.Paragraph(new Chunk("签证机关: " + idCardInfo.Department, font)));
                document.Add(new iTextSharp.text.Paragraph(new Chunk("有效期限: " + idCardInfo.EffectDateandExpireDate, font)));

                var paragraph3 = new iTextSharp.text.Paragraph();
                paragraph3.Add(new Chunk("头像文件：", font));

                Chunk linkedText1 = new Chunk(base64_1Path, font);
                // Thickness 0.1 and a vertical offset of -2 draw a thin line just below the
                // baseline, imitating the underlined link style of the Word version.
                linkedText1.SetUnderline(0.1f, -2f);
                var anchor1 = new Anchor();
                anchor1.Add(linkedText1);
                // Setting Reference turns the anchored chunk into a clickable link to the same
                // path it displays.
                anchor1.Reference = base64_1Path;
                paragraph3.Add(anchor1);

                document.Add(paragraph3);

                var paragraph7 = new iTextSharp.text.Paragraph();
                paragraph7.Add(new Chunk("图像文件：", font));

                Chunk linkedText2 = new Chunk(base64_3Path, font);
                linkedText2.SetUnderline(0.1f, -2f);
                var anchor2 = new Anchor();
                anchor2.Add(linkedText2);
                anchor2.Reference = base64_3Path;
                paragraph7.Add(anchor2);

                document.Add(paragraph7);


            }

            catch (DocumentException de)
            {
                // Only document and IO errors are reported here, to the error console. Other
                // exception types propagate to the caller after finally has closed the document.
                Console.Error.WriteLine("DocumentException: " + de.Message);
            }
            catch (IOException ioe)
            {
                Console.Error.WriteLine("IOException: " + ioe.Message);
            }
            finally
            {
                // Closing flushes and completes the PDF; it runs even after a caught error,
                // leaving whatever paragraphs were already added.
                document.Close();
            }
        }

        #endregion



        #region 发票识别

        // 发票扫描
        public void ExportImgInvoicePro(string ChooseFilePath)
        {
            // Waits briefly, then runs ExportImgInvoice synchronously on the window's dispatcher
            // thread through the pDelegate wrapper.
            Thread.Sleep(300);
            Dispatcher.Invoke(new pDelegate(ExportImgInvoice), ChooseFilePath);
        }

        public void ExportImgInvoice(string ChooseFilePath)
        {
            // The acting user is taken from the last-used username in settings. An unknown id
            // silently ends the export without any dialog.
            string currentUsername = comet.Properties.Settings.Default.LastUsedUsername;
            int UserID = UserManager.GetUserId(currentUsername);
            if (!UserManager.IDExists(UserID))
                return; // 如果不存在具有给定 ID 的用户，则退出方法
            // Bonus status is refreshed before IsUserCan, so the permission check sees the updated
            // state.
            UserManager.UpdateBonusStatus(UserID);
            if (UserManager.IsUserCan(UserID))
                {
                // Fixed base name of the shared workbook that collects every invoice when Excel
                // output is selected.
                var titlename = "发票集合";
                var _path1 = ChooseFilePath;
                
                   // <!--选中目录默认格式-->
                   var _exno = OcrTextMod.GetOcrTextExtension();

                    //<!--选中目录默认地址-->
                    var outputpath1 = OcrTextMod.GetOcrTextExportPath(this);

                    //<!--表格格式时写入汇总表格-->
                    if (_exno == ".xlsx")
                    {
                        // In Excel mode the per-file export path is replaced by one fixed file in
                        // the configured folder, e.g. FolderPath\发票集合.xlsx. Repeated scans
                        // therefore append to the same workbook instead of creating new ones.
                        string FilePahts = CfgHandle.FolderPath;
                        outputpath1 = FilePahts + "\\" + titlename + _exno;
                    }


                    bool isurl;

                    byte[] imageData;
                    // An absolute, well-formed URI is sent as its own UTF-8 text, so the service
                    // fetches the image itself; anything else is treated as a local file and its
                    // bytes are uploaded.
                    isurl = Uri.IsWellFormedUriString(_path1, UriKind.Absolute);
                    if (isurl)
                        imageData = Encoding.UTF8.GetBytes(_path1);
                    else
                        imageData = GetPictureData(_path1);

                    // Bill-recognition endpoint; the app id and secret code headers below
                    // authenticate each request.
                    string url = "https://api.textin.com/ai/service/v1/bill_recognize_v2";
                    // 创建WebClient实例
                    using (var client = new WebClient())
                    {
                        try
                        {
                            // 设置请求头
                            client.Headers.Add("x-ti-app-id",  appId);
                            client.Headers.Add("x-ti-secret-code", secretCode);
                            // The content type must match the payload chosen above: text/plain for
                            // a URL string, application/octet-stream for raw image bytes.
                            client.Headers.Add("Content-Type", isurl ? "text/plain" : "application/octet-stream");

                            // 发送POST请求并获取响应
                            byte[] response = client.UploadData(url, imageData);

                            // 将响应转换为字符串
                            string responseString = Encoding.UTF8.GetString(response);
                            // 解析JSON响应
                            JObject jsonResult = JsonConvert.DeserializeObject<JObject>(responseString);
                            // Returns false when nothing was recognised, when the target file is
                            // locked, or on any save error. Only a true result refreshes the
                            // preview and counts the use.
                            bool success = SaveInvoiceInfo(jsonResult, outputpath1);
                            if (success)
                            {
                                // The preview refresh, the wait dialog and the usage and bonus
                                // updates all run on the UI thread, in this order, and only after
                                // the file is written.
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
                                this.Dispatcher.Invoke(new Action(() => { StopWaitDialog(); }));
                            }
                        }
                        catch (Exception)
                        {
                            // Any failure in the request, JSON parsing or saving shows tip 33 and
                            // closes the wait dialog, and no usage is recorded.
                            new MsgDialog(null) { TipsIndex = 33 }.ShowDialog();
                            StopWaitDialog();
                        }
                    }



                }
                else
                {
                // Users that exist but fail IsUserCan get tip 32 and no request is sent.
                new MsgDialog(null) { TipsIndex = 32 }.ShowDialog();
                StopWaitDialog();
            }
        }

        #region Excel

        /// <summary>
        /// Returns true only after a save succeeds. Every exception, including those from the
        /// writers, is swallowed and reported as false.
        /// </summary>
        private static bool SaveInvoiceInfo(JObject jsonResult, string outputPath)
        {
            try
            {
                var commonFields = new Dictionary<string, string>();
                var productList = new List<Dictionary<string, string>>();

                // 解析公共字段

                ExtractCommonFields(jsonResult, "item_list", commonFields);
                // All three lists write into one dictionary keyed by description, so a later list
                // overwrites an earlier one with the same description; qr_code_list wins over
                // stamp_list, which wins over item_list.
                ExtractCommonFields(jsonResult, "stamp_list", commonFields);
                ExtractCommonFields(jsonResult, "qr_code_list", commonFields);

                // 解析商品明细
                ExtractProductList(jsonResult, "product_list", productList);

                // 未解析到任何字段时不保存
                if (commonFields.Count == 0 && productList.Count == 0)
                {
                    // An empty result skips writing entirely, so no blank row or empty file is
                    // produced.
                    return false;
                }

                // 检查文件是否可以写入
                var isFileLocked = false;
                // Opening for write with FileShare.None fails with IOException while another
                // program, such as Excel, holds the file; the stream is closed straight away and
                // nothing is changed.
                if (File.Exists(outputPath))
                {
                    try
                    {
                        // 尝试打开文件进行写入
                        using (var fileStream = new FileStream(outputPath, FileMode.Open, FileAccess.Write, FileShare.None))
                        {
                            // 文件可以写入
                        }
                    }
                    catch (IOException)
                    {
                        // 文件被占用或无法写入
                        isFileLocked = true;

                    }
                }

                // 如果文件被占用，提示并返回
                if (isFileLocked)
                {
                    // Tip 38 is shown from here, and false tells the caller to just close the wait
                    // dialog.
                    new MsgDialog(null) { TipsIndex = 38 }.ShowDialog();
                    return false;
                }

                // 调用保存数据的方法
                SaveItems(commonFields, productList, outputPath);
                return true;

            }
            catch (Exception) { return false; }
        }
        /// <summary>
        /// Reads only the first page and the first recognised object. If any step along that path
        /// is missing, indexing a null token throws, and the empty catch leaves commonFields
        /// unchanged.
        /// </summary>
        private static void ExtractCommonFields(JObject json, string fieldPath, Dictionary<string, string> commonFields)
        {
            try
            {
                var commonField = json["pages"][0]["result"]["object_list"][0][fieldPath];
                if (commonField == null) return;

                foreach (var field in commonField)
                {
                    // Entries without a description all share the key 未知字段, so only the last such
                    // non-empty value survives.
                    var description = field["description"] != null ? field["description"].ToString() : "未知字段";
                    var value = field["value"] != null ? field["value"].ToString() : string.Empty;

                    // Empty or missing values are skipped, so they never overwrite a value already
                    // collected under the same description.
                    if (!string.IsNullOrEmpty(value))
                    {
                        commonFields[description] = value;
                    }
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Uses the same first-page, first-object path as ExtractCommonFields. Each product is an
        /// array of description/value entries and becomes one dictionary in the list.
        /// </summary>
        private static void ExtractProductList(JObject json, string fieldPath, List<Dictionary<string, string>> productList)
        {
            try
            {
                var products = json["pages"][0]["result"]["object_list"][0][fieldPath];
                if (products == null) return;

                foreach (var product in products)
                {
                    var productDetails = new Dictionary<string, string>();

                    // Duplicate descriptions inside one product keep the last non-empty value.
                    foreach (var detail in product)
                    {
                        var description = detail["description"] != null ? detail["description"].ToString() : "未知字段";
                        var value = detail["value"] != null ? detail["value"].ToString() : string.Empty;

                        if (!string.IsNullOrEmpty(value))
                        {
                            productDetails[description] = value;
                        }
                    }

                    // A product whose values are all empty is still added as an empty dictionary,
                    // so it counts toward productList.Count and later produces an empty row in
                    // Excel.
                    productList.Add(productDetails);
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// 保存用户数据根据对应后缀
        /// </summary>
        /// <param name="commonFields"></param>
        /// <param name="productList"></param>
        /// <param name="outputPath"></param>
        private static void SaveItems(Dictionary<string, string> commonFields, List<Dictionary<string, string>> productList, string outputPath)
        {
            // The extension is lower-cased, so .XLSX and .xlsx behave the same. Unrecognised
            // extensions fall through to plain text.
            var extension = Path.GetExtension(outputPath).ToLower();
            if (extension == ".xlsx" || extension == ".xls")
            {
                // .xls paths also go to the XSSF writer, which always produces the xlsx format
                // whatever the extension says.
                SaveInvoiceInfoToExcel(commonFields, productList, outputPath);
            }
            else if (extension == ".docx")
            {
                //docx


                // 将公共字段和商品字段合并到一个列表中
                var items = commonFields.Select(p => Tuple.Create(p.Key, p.Value)).ToList();

                // Flattening puts common fields first and then each product's fields in order, so
                // keys repeated across products appear once per product.
                foreach (var product in productList)
                {
                    items.AddRange(product.Select(p => Tuple.Create(p.Key, p.Value)));
                }

                // Word and PDF outputs receive the same flat list of key/value tuples.
                SaveInvoiceInfoToWord(items, outputPath);

            }
            else if (extension == ".pdf")
            {
                //Pdf
                var items = commonFields.Select(p => Tuple.Create(p.Key, p.Value)).ToList();

                foreach (var product in productList)
                {
                    items.AddRange(product.Select(p => Tuple.Create(p.Key, p.Value)));
                }

                SaveInvoiceInfoToPdf(items, outputPath);

            }
            else
            {
                //直接写入txt
                var sb = new StringBuilder();

                // Text layout is one "key: value" line per common field, then a block per product
                // with two-space indented entries.
                foreach (var field in commonFields)
                {
                    sb.AppendLine(string.Format("{0}: {1}", field.Key, field.Value));
                }

                foreach (var product in productList)
                {
                    // The embedded \n plus AppendLine puts a blank line before each 商品信息: header.
                    sb.AppendLine("\n商品信息:");
                    foreach (var detail in product)
                    {
                        sb.AppendLine(string.Format("  {0}: {1}", detail.Key, detail.Value));
                    }
                }

                // WriteAllText replaces any existing file, so text output keeps only the latest
                // invoice, unlike Excel mode, which appends.
                File.WriteAllText(outputPath, sb.ToString());

            }
        }
        //保存Excel
        public static void SaveInvoiceInfoToExcel(Dictionary<string, string> commonFields, List<Dictionary<string, string>> productList, string excelPath)
        {
            IWorkbook workbook;
            FileStream fs = null;

            // 读取现有的Excel文件，如果不存在则新建
            if (File.Exists(excelPath))
            {
                // An existing workbook is loaded so new rows are appended after the existing data
                // rather than overwriting it.
                fs = new FileStream(excelPath, FileMode.Open, FileAccess.Read);
                workbook = new XSSFWorkbook(fs);
            }
            else
            {
                workbook = new XSSFWorkbook();
            }

            // 获取或创建名为 "发票信息" 的工作表
            ISheet sheet = workbook.GetSheet("发票信息");
            if (sheet == null)
            {
                sheet = workbook.CreateSheet("发票信息");
            }

            // 获取表头行
            IRow headerRow = sheet.GetRow(0) ?? sheet.CreateRow(0);
            // Maps each header text to its column. Only string cells count, and for duplicate
            // names the first column is kept.
            Dictionary<string, int> headerIndexMap = new Dictionary<string, int>();
            int maxColIndex = 0;

            // 读取现有表头
            for (int i = 0; i < headerRow.LastCellNum; i++)
            {
                ICell cell = headerRow.GetCell(i);
                if (cell != null && cell.CellType == NPOI.SS.UserModel.CellType.String)
                {
                    string headerName = cell.StringCellValue;
                    if (!headerIndexMap.ContainsKey(headerName))
                    {
                        headerIndexMap.Add(headerName, i);
                        // maxColIndex ends one past the rightmost string header. For headers at
                        // columns 0 and 1 it becomes 2, so the first new field goes into column 2.
                        maxColIndex = Math.Max(maxColIndex, i + 1);
                    }
                }
            }

            // 收集所有商品信息的字段
            HashSet<string> allFields = new HashSet<string>(commonFields.Keys);
            foreach (var item in productList)
            {
                foreach (var field in item.Keys)
                {
                    allFields.Add(field);
                }
            }

            // 在表头中插入新的字段
            foreach (string field in allFields)
            {
                // Fields not yet in the header row get new columns appended on the right, so
                // earlier rows keep their column meanings.
                if (!headerIndexMap.ContainsKey(field))
                {
                    ICell newHeaderCell = headerRow.CreateCell(maxColIndex);
                    newHeaderCell.SetCellValue(field);
                    headerIndexMap[field] = maxColIndex;
                    maxColIndex++;
                }
            }

            // 计算插入的起始行
            int rowIndex = sheet.LastRowNum + 1;

            // 插入数据行
            int row = rowIndex;
            // 插入公共信息行
            IRow commonRow = sheet.CreateRow(row++);
            // The common row holds the invoice-level fields; fields without a mapped column are
            // skipped.
            foreach (var field in commonFields)
            {
                if (headerIndexMap.TryGetValue(field.Key, out int cellIndex))
                {
                    ICell cell = commonRow.CreateCell(cellIndex);
                    cell.SetCellValue(field.Value);
                }
            }

            // 插入商品明细行
            if (productList.Count > 0)
            {
                // 插入第一行商品明细
                var firstProduct = productList[0];
                // The first product shares the common row, so a single-product invoice fills one
                // row. If a product key matches a common key, CreateCell replaces that cell with
                // the product value.
                foreach (var field in firstProduct)
                {
                    if (headerIndexMap.TryGetValue(field.Key, out int cellIndex))
                    {
                        ICell cell = commonRow.CreateCell(cellIndex);
                        cell.SetCellValue(field.Value);
                    }
                }

                // 插入后续的每一行商品明细
                for (int i = 1; i < productList.Count; i++)
                {
                    IRow productRow = sheet.CreateRow(row++);
                    var product = productList[i];
                    foreach (var field in product)
                    {
                        if (headerIndexMap.TryGetValue(field.Key, out int cellIndex))
                        {
                            ICell cell = productRow.CreateCell(cellIndex);
                            cell.SetCellValue(field.Value);
                        }
                    }
                }
            }



            // 自动调整列宽
            for (int i = 0; i < headerIndexMap.Count; i++)
            {
                // Sizes columns 0 through Count-1, which match all header columns as long as the
                // existing headers sit in consecutive columns from 0.
                sheet.AutoSizeColumn(i);
            }

            // 保存Excel
            using (FileStream newFs = new FileStream(excelPath, FileMode.Create, FileAccess.Write))
            {
                // FileMode.Create truncates the file, and the whole workbook, including the
                // previously loaded rows, is written back.
                workbook.Write(newFs);
            }

            // The read stream stays open until after the write and is closed here only when an
            // existing file was loaded.
            if (fs != null)
                fs.Close();
        }

        #endregion
        #endregion
    }
}
