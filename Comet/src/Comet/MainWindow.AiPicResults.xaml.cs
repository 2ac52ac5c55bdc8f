/*
 * Sends a picture or picture URL to an image-processing web endpoint for the signed-in user, saves
 * the returned base64 image (wrapped as a one-page PDF when the output path ends in .pdf), then
 * refreshes the preview and charges the user's usage count. ExportImgAiPic checks the user,
 * uploads the data with app credentials and passes the JSON reply to ConvertBase64ToImage. A
 * second group of static helpers turns a reply's result.item_list into description/value pairs and
 * writes them as Excel, Word, PDF or plain text, chosen by the output extension. The image
 * variants also save a cropped image and link to it. When a reply cannot be used, the shared catch
 * logic shows the reply's message field in a MsgDialog.
 */
using comet.Msgbox;
using DocumentFormat.OpenXml.Packaging;
using DocumentFormat.OpenXml.Wordprocessing;
using iTextSharp.text;
using iTextSharp.text.pdf;
using Newtonsoft.Json.Linq;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Windows;
using Document = iTextSharp.text.Document;
using Paragraph = DocumentFormat.OpenXml.Wordprocessing.Paragraph;

namespace comet
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    /// 

    public partial class MainWindow : Window
    {
        /// <summary>
        /// ChooseFilePath may be a local picture path or an absolute URL, and Url is the endpoint
        /// that receives the POST. Only the success paths charge counts, and they run the preview,
        /// wait-dialog and count updates through Dispatcher.Invoke. The catch block and the "not
        /// allowed" branch call StopWaitDialog directly.
        /// </summary>
        public void ExportImgAiPic(string ChooseFilePath, string Url)
        {

            // 1. 检查次数是否充足
            // 1.1 用户是否能使用服务
            string currentUsername = comet.Properties.Settings.Default.LastUsedUsername;
            // The user is resolved from the last used username stored in application settings, not
            // from a parameter.
            int UserID = comet.UserManager.GetUserId(currentUsername);
            // ID不存在
            if (!UserManager.IDExists(UserID))
            {
                // An unknown ID ends the method here with no dialog shown.
                return;
            }
            // 先判断奖励情况，将已经奖励的数据添加到次数中
            UserManager.UpdateBonusStatus(UserID);
            // The bonus update runs first, so any awarded uses count toward this permission check.
            // When the user cannot use the service, tip 32 is shown instead.
            if (comet.UserManager.IsUserCan(UserID))
            {
                // 非标准化处理
                string inputs = ChooseFilePath;  // 输入文件路径
                // For "C:\scans\a.png" these give pureFileName "a", extension ".png" and
                // Directory_output "C:\scans", which the output and temporary names are built
                // from.
                string pureFileName = Path.GetFileNameWithoutExtension(ChooseFilePath);
                string extension = Path.GetExtension(ChooseFilePath);
                string Directory_output = Path.GetDirectoryName(ChooseFilePath);

                // Path.Combine returns the second argument unchanged when it is rooted, so an
                // absolute export path replaces the input directory.
                var SelectItems_or = AiPicMod.returnExportFilePath();

                string outputpath = Path.Combine(Directory_output, SelectItems_or);    // 构建输出文件路径

                // This temporary name (for example "a_1.png") is used only when a non-PDF input
                // must become a PDF. It is deleted after the conversion.
                string Filename1 = pureFileName + "_1" + extension;   //第一版文件名
                string filePath1 = Path.Combine(Directory_output, Filename1);

                // A URL is sent as its own UTF-8 text with text/plain, so the service fetches it.
                // A local file is sent as raw bytes with application/octet-stream.
                bool isUrl = Uri.IsWellFormedUriString(inputs, UriKind.Absolute);
                byte[] inputData;

                if (isUrl)
                {
                    inputData = Encoding.UTF8.GetBytes(inputs);
                }
                else
                {
                    // GetPictureData supplies the file's bytes as the request body.
                    inputData = GetPictureData(inputs);
                }

                // Any exception from the upload, the JSON parse or the file steps inside this
                // block ends up in the catch below. The WebClient is disposed when the block
                // exits.
                using (var client = new WebClient())
                {
                    try
                    {
                        // The credentials come from the window's appId and secretCode fields and
                        // go out as custom headers on every request.
                        client.Headers.Add("x-ti-app-id", this.appId);
                        client.Headers.Add("x-ti-secret-code", this.secretCode);

                        client.Headers.Add("Content-Type", isUrl ? "text/plain" : "application/octet-stream");

                        // UploadData with no method argument sends a POST, and it throws on
                        // non-success HTTP status codes.
                        var responseData = client.UploadData(Url, inputData);
                        var responseString = Encoding.UTF8.GetString(responseData);
                        // A reply that is not a JSON object throws here and goes to the catch.
                        var jsonResult = Newtonsoft.Json.JsonConvert.DeserializeObject<JObject>(responseString);

                        // The output extension picks one of three paths: a PDF from a non-PDF
                        // input, a PDF from a PDF input, or the image written directly.
                        string imageExtension = Path.GetExtension(outputpath);
                        if (imageExtension == ".pdf" && extension != ".pdf")  // 用户将根目录指定为了 pdf 
                        {
                            // ConvertBase64ToImage shows its own dialog when it fails, so this
                            // branch only has to stop the wait dialog.
                            bool isTestify = ConvertBase64ToImage(jsonResult, filePath1);
                            if (isTestify)
                            {
                                // The argument order is (PDF destination, source image). The image
                                // must already be on disk before this call.
                                ConvertImageToPDF(outputpath, filePath1);  // 将图片转化为pdf类型

                                System.IO.File.Delete(filePath1);  // 删除缓存图片

                                // 构建预览视图
                                Dispatcher.Invoke(() =>
                                {
                                    // The preview is refreshed from the final PDF, not from the
                                    // deleted temporary image.
                                    ShowAtPreviewImgListList(outputpath, 120, 90, true);  // 若文件已经保存,将进行提示

                                    this.StopWaitDialog(); // 停止操作提示框

                                    // The usage count is charged and the bonus updated only after
                                    // a file was produced, so a failed conversion costs the user
                                    // nothing.
                                    comet.UserManager.UpdateUserCounts(currentUsername);

                                    UserManager.FromUserIdIntoBonus(UserID);
                                });
                            }
                            else
                            {
                                // Failure path: only the wait dialog is closed, and no count is
                                // charged.
                                Dispatcher.Invoke(() =>
                                {
                                    this.StopWaitDialog(); // 停止操作提示框
                                });
                                return;
                            }

                        }
                        else if (imageExtension == ".pdf" && extension == ".pdf")
                        {
                            // 用户输入的图片格式也为 pdf
                            var Test_file_name = pureFileName + "_temp.jpg";
                            // A PDF input's own extension cannot name the decoded image, so a
                            // separate "_temp.jpg" file is used, for example "a_temp.jpg".
                            var pdfPath = Path.Combine(Directory_output, Test_file_name);

                            bool isTestify = ConvertBase64ToImage(jsonResult, pdfPath);
                            if (isTestify)
                            {
                                // The temporary JPG becomes the single page of outputpath and is
                                // then removed.
                                ConvertImageToPDF(outputpath, pdfPath);

                                System.IO.File.Delete(pdfPath);  // 删除缓存图片

                                // 构建预览视图
                                Dispatcher.Invoke(() =>
                                {
                                    ShowAtPreviewImgListList(outputpath, 120, 90, true);  // 若文件已经保存,将进行提示

                                    this.StopWaitDialog(); // 停止操作提示框

                                    comet.UserManager.UpdateUserCounts(currentUsername);

                                    UserManager.FromUserIdIntoBonus(UserID);
                                });
                            }
                            else
                            {
                                Dispatcher.Invoke(() =>
                                {
                                    this.StopWaitDialog(); // 停止操作提示框
                                });
                                return;
                            }

                        }
                        else
                        {

                            // The decoded bytes are written as they are to outputpath. The output
                            // extension only names the file, and no format conversion happens.
                            bool isTestify = ConvertBase64ToImage(jsonResult, outputpath);
                            // 构建预览视图
                            if (isTestify)
                            {
                                Dispatcher.Invoke(() =>
                                {
                                    ShowAtPreviewImgListList(outputpath, 120, 90, true);  // 若文件已经保存,将进行提示

                                    this.StopWaitDialog(); // 停止操作提示框

                                    comet.UserManager.UpdateUserCounts(currentUsername); // 更新次数

                                    UserManager.FromUserIdIntoBonus(UserID);
                                });
                            }
                            else
                            {
                                Dispatcher.Invoke(() =>
                                {
                                    this.StopWaitDialog(); // 停止操作提示框
                                });
                                return;
                            }


                        }
                    }
                    catch (Exception)
                    {
                        // 请检查参数设置是否正确
                        var msg = new MsgDialog { TipsIndex = 33 };
                        // Tip 33 is shown modally for any exception in the request or save steps.
                        // Counts are left unchanged.
                        msg.ShowDialog();
                        this.StopWaitDialog(); // 停止操作提示框
                    }
                }
            }
            else
            {
                // The user may not use the service, so tip 32 is shown and the wait dialog is
                // closed.
                var msgg = new MsgDialog { TipsIndex = 32 };
                msgg.ShowDialog();
                this.StopWaitDialog();
                return;
            }
        }

        /// <summary>
        /// 将图片生成PDF
        /// </summary>
        /// <param name="outputpath"> pdf的储存位置 </param>
        /// <param name="filepath"> 需要转化的图片 </param>
        public void ConvertImageToPDF(string outputpath, string filepath)
        {
            // Both paths are passed to PdfHelp as byte arrays in the process's default encoding,
            // not as .NET strings.
            byte[] charData = Encoding.Default.GetBytes(outputpath);
            // The calls must run in the order pdf_start, pdf_addPage, pdf_end. A nonzero result
            // only shows a message box, and the calls after it still run.
            int result = PdfHelp.pdf_start(charData);
            if (result != 0)
            {
                System.Windows.MessageBox.Show("发生错误:打开数据");
            }

            byte[] jpg = Encoding.Default.GetBytes(filepath);
            // One page is added from the image at filepath, and the return value of this call is
            // not inspected.
            PdfHelp.pdf_addPage(jpg);

            // The result of pdf_end is checked separately and reported with its own message.
            result = PdfHelp.pdf_end();
            if (result != 0)
            {
                System.Windows.MessageBox.Show("发生错误:导入数据");
            }

        }

        /// <summary>
        /// 包含了无逻辑漏洞检测，使用函数前需要自行处理文件路径问题！，传入url，返回切边高清异图
        /// </summary>
        /// <param name="jsonResult"> 传入文件 </param>
        /// <param name="outputPath"> 传出路径 </param>
        /// <returns></returns>
        public static bool ConvertBase64ToImage(JObject jsonResult, string outputPath)
        {
            // The image is read from result.image in the reply. A missing key, invalid base64 or a
            // file error all fall into the catch, which reports the problem and returns false.
            try
            {
                // 获取API响应中的base64字符串
                string base64String = jsonResult["result"]["image"].ToString();

                // 检查是否是数据URI scheme，如果是，则提取真实的base64数据
                int commaIndex = base64String.IndexOf(',');
                // A data URI such as "data:image/png;base64,AAAA" is cut after its first comma,
                // leaving "AAAA". A plain base64 string has no comma and is left as it is.
                if (commaIndex != -1)
                {
                    base64String = base64String.Substring(commaIndex + 1);
                }

                // 解码base64字符串
                byte[] imageBytes = Convert.FromBase64String(base64String);

                // 将字节数组保存为图片文件
                string directory = Path.GetDirectoryName(outputPath);
                // The destination directory is created if needed, and WriteAllBytes then creates
                // or overwrites the file.
                if (!Directory.Exists(directory))
                {
                    Directory.CreateDirectory(directory);
                }

                File.WriteAllBytes(outputPath, imageBytes);
                return true;
            }
            catch (Exception)
            {
                // The catch reads the reply's message field. If it is missing or the reply is
                // null, errorCode stays null.
                string errorCode = null;
                if (jsonResult != null && jsonResult.TryGetValue("message", out var errorCodeToken))
                {
                    errorCode = errorCodeToken.ToString();
                }

                // A "Success"/"success" message means the call worked but carried no usable image,
                // so the recognized result.type is shown instead. Any other message is shown as it
                // is, and a null one gives a blank dialog.
                if (errorCode == "Success" || errorCode == "success")
                {
                    // 如果返回成功，尝试获取识别类型并显示消息框
                    string type = jsonResult["result"]["type"].ToString();
                    new MsgDialog { CustomMessage = "识别类型为：" + type }.ShowDialog();
                }
                else
                {
                    // 如果没有成功，直接显示错误代码，若代码为空，显示空白
                    new MsgDialog { CustomMessage = errorCode }.ShowDialog();
                }
                return false;
            }
        }


        #region 文档转化
        /// <summary>
        /// 检查文件是否可写，当文档被占用时不可写
        /// </summary>
        /// <param name="filePath"> 文档路径 </param>
        /// <returns></returns>
        private static bool IsFileInUse(string filePath)
        {
            // Opening with FileShare.None fails while any other handle is open.
            // FileNotFoundException derives from IOException, so a missing file also returns true
            // here. Other exception types, such as access denied, propagate to the caller.
            try
            {
                using (FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
                {
                    // 文件可以被访问
                    return false;
                }
            }
            catch (IOException)
            {
                // 文件被其他进程访问
                return true;
            }
        }

        /// <summary>
        /// 包含了无逻辑漏洞检测，使用函数前需要自行处理文件路径问题！，传入url，保存为excel形式，无图片
        /// </summary>
        /// <param name="jsonResult"> 传入文件 </param>
        /// <param name="outputPath"> 传出路径 </param>
        /// <returns></returns>
        private static bool SaveInfo(JObject jsonResult, string outputPath)
        {
            // Builds description/value pairs from result.item_list. A locked existing file
            // produces tip 38 and false, while parse errors go through the same message-field
            // reporting as ConvertBase64ToImage.
            try

            {
                // 存储条目的列表
                List<Tuple<string, string>> items = new List<Tuple<string, string>>();


                // When OcrTextModule.pCardType is 7, each item's label is read from "key";
                // otherwise it is read from "description". The two cases are otherwise the same.
                if (OcrTextModule.pCardType == 7)  // 若为医疗文件的OCR
                {
                    foreach (var item in jsonResult["result"]["item_list"])
                    {
                        string key = item["key"].ToString();
                        string value = item["value"].ToString();
                        items.Add(Tuple.Create(key, value));
                    }
                }
                else  // 非医疗文件的OCR
                {
                    foreach (var item in jsonResult["result"]["item_list"])
                    {
                        string description = item["description"].ToString();
                        string value = item["value"].ToString();
                        items.Add(Tuple.Create(description, value));
                    }
                }


                // The existing file is probed with a write handle and FileShare.None. Only an
                // IOException marks it as in use. A file that does not exist yet skips the probe.
                bool isFileUsed = false;
                if (File.Exists(outputPath))
                {
                    try
                    {
                        // 1，判断文件可用性

                        using (FileStream Test = new FileStream(outputPath, FileMode.Open, FileAccess.Write, FileShare.None))
                        {

                        }
                    }
                    catch (IOException)
                    {
                        isFileUsed = true;
                    }
                }
                if (isFileUsed)
                {
                    MsgDialog msg = new MsgDialog
                    {
                        TipsIndex = 38
                    };
                    msg.ShowDialog();
                    return false;
                }
                // The list order is kept, and duplicate labels are passed on unchanged for each
                // writer to handle.
                SaveItems(items, outputPath);
                return true;

            }
            catch (Exception)
            {
                string errorCode = null;
                if (jsonResult != null && jsonResult.TryGetValue("message", out var errorCodeToken))
                {
                    errorCode = errorCodeToken.ToString();
                }

                if (errorCode == "Success" || errorCode == "success")
                {
                    // 如果返回成功，尝试获取识别类型并显示消息框
                    string type = jsonResult["result"]["type"].ToString();
                    new MsgDialog { CustomMessage = "识别类型为：" + type }.ShowDialog();
                }
                else
                {
                    // 如果没有成功，直接显示错误代码，若代码为空，显示空白
                    new MsgDialog { CustomMessage = errorCode }.ShowDialog();
                }

                return false;
            }
        }
        /// <summary>
        /// The extension is lowercased before matching, so "Out.XLSX" goes to Excel. Any extension
        /// other than xlsx, xls, docx or pdf gets plain "label: value" lines.
        /// </summary>
        private static void SaveItems(List<Tuple<string, string>> Items, string outputPath)
        {
            // 检查文件扩展名来决定保存的格式
            string extension = Path.GetExtension(outputPath).ToLower();
            if (extension == ".xlsx" || extension == ".xls")
            {
                // 如果是.xlsx或.xls格式，使用Excel保存
                SaveInfoToExcel(Items, outputPath);
            }
            else if (extension == ".docx")
            {
                SaveInfoToWord(Items, outputPath);
            }
            else if (extension == ".pdf")
            {
                SaveInfoToPdf(Items, outputPath);
            }
            else
            {
                // 其他格式
                StringBuilder descriptions = new StringBuilder();
                foreach (var item in Items)
                {
                    descriptions.AppendLine($"{item.Item1}: {item.Item2}");
                }

                string directory = Path.GetDirectoryName(outputPath);
                if (!Directory.Exists(directory))
                {
                    Directory.CreateDirectory(directory);
                }

                // WriteAllText replaces any existing file with the new text.
                File.WriteAllText(outputPath, descriptions.ToString());
            }
        }
        /// <summary>
        /// 使用NPOI保存描述和值到Excel
        /// </summary>
        /// <param name="Items">描述和值的列表</param>
        /// <param name="excelPath">Excel文件路径</param>
        public static void SaveInfoToExcel(List<Tuple<string, string>> Items, string excelPath)
        {
            // 检查文件是否已存在
            IWorkbook workbook;
            FileStream fileStream = null;

            // 文件存在，读取现有工作簿
            if (File.Exists(excelPath))
            {
                // The existing workbook is loaded fully into memory, and the stream is closed
                // right away so the same path can be rewritten below.
                fileStream = new FileStream(excelPath, FileMode.Open, FileAccess.ReadWrite);
                workbook = new XSSFWorkbook(fileStream);
                fileStream.Close();
            }
            else
            {
                workbook = new XSSFWorkbook();
                ISheet sheet = workbook.CreateSheet("文件信息");

                // 创建标题行
                IRow headerRow = sheet.CreateRow(0);
                int columnIndex = 0;
                // Distinct keeps the first occurrence, so labels ["Name","Age","Name"] give the
                // header Name, Age.
                List<string> descriptions = Items.Select(Item => Item.Item1).Distinct().ToList();
                foreach (var description in descriptions)
                {
                    headerRow.CreateCell(columnIndex++).SetCellValue(description);
                }
            }

            // 获取工作表
            ISheet workbookSheet = workbook.GetSheet("文件信息");

            // 获取最后一行的索引，以便在新行中添加数据
            int lastRowIndex = workbookSheet.LastRowNum;
            // For a new file the header is row 0, so LastRowNum is 0 and the first data row goes
            // to index 1. Later calls add rows below.
            IRow dataRow = workbookSheet.CreateRow(lastRowIndex + 1);

            // 需要一个字典来跟踪每个描述对应的值
            Dictionary<string, string> valuesByDescription = new Dictionary<string, string>();
            foreach (var Item in Items)
            {
                // 如果描述已经存在，追加值
                if (valuesByDescription.ContainsKey(Item.Item1))
                {
                    // Repeated labels share one cell with their values joined. For example,
                    // Name→"A" then Name→"B" gives "A | B".
                    valuesByDescription[Item.Item1] += " | " + Item.Item2;
                }
                else
                {
                    valuesByDescription[Item.Item1] = Item.Item2;
                }
            }

            // 遍历标题行的描述，并填充对应的值
            foreach (var description in valuesByDescription.Keys)
            {
                IRow headerRow = workbookSheet.GetRow(0); // 标题行索引为0
                                                          // 根据描述查找其在标题行的索引
                int descriptionIndex = -1;
                // The column is found by exact text match against the header cells. A label with
                // no header cell is skipped.
                for (int i = 0; i < headerRow.LastCellNum; i++)
                {
                    if (headerRow.GetCell(i) != null && headerRow.GetCell(i).StringCellValue == description)
                    {
                        descriptionIndex = i;
                        break;
                    }
                }
                if (descriptionIndex != -1)
                {
                    ICell cell = dataRow.CreateCell(descriptionIndex);
                    cell.SetCellValue(valuesByDescription[description]);
                }
            }
            // 自适应列宽
            for (int j = 0; j < Items.Count; j++)
            {
                workbookSheet.AutoSizeColumn(j);
                var autoSizedWidth = workbookSheet.GetColumnWidth(j);
                workbookSheet.SetColumnWidth(j, autoSizedWidth - 128);
            }
            // 写入文件
            using (FileStream fs = new FileStream(excelPath, FileMode.Create, FileAccess.Write))
            {
                workbook.Write(fs);
            }

            if (fileStream != null)
            {
                fileStream.Close();
            }
        }
        /// <summary>
        /// 将描述和值保存到Word文档
        /// </summary>
        /// <param name="Items">描述和值的列表</param>
        /// <param name="wordPath">Word文件路径</param>
        public static void SaveInfoToWord(List<Tuple<string, string>> Items, string wordPath)
        {
            // 使用WordprocessingDocument创建Word文档
            using (WordprocessingDocument wordDocument = WordprocessingDocument.Create(wordPath, DocumentFormat.OpenXml.WordprocessingDocumentType.Document))
            {
                MainDocumentPart mainPart = wordDocument.AddMainDocumentPart();
                mainPart.Document = new DocumentFormat.OpenXml.Wordprocessing.Document();
                Body body = mainPart.Document.AppendChild(new Body());

                // 遍历描述和值的列表，向Word文档添加段落
                foreach (var Item in Items)
                {
                    // 创建一个新的段落
                    Paragraph para = body.AppendChild(new Paragraph());
                    // 段落中的文字
                    Run run = para.AppendChild(new Run());
                    run.AppendChild(new Text($"{Item.Item1}: {Item.Item2}"));
                }
            }
        }
        public static void SaveInfoToPdf(List<Tuple<string, string>> Items, string pdfPath)
        {
            Document document = new Document();

            // The writer is attached to the document before Open. Content added afterward streams
            // into the file, which Close in the finally block finishes.
            PdfWriter.GetInstance(document, new FileStream(pdfPath, FileMode.Create));
            document.Open();
            try
            {

                // 使用系统自带的宋体字体
                BaseFont baseFont = BaseFont.CreateFont("C:\\Windows\\Fonts\\simsun.ttc,0", BaseFont.IDENTITY_H, BaseFont.NOT_EMBEDDED);
                iTextSharp.text.Font font = new iTextSharp.text.Font(baseFont, 12, iTextSharp.text.Font.NORMAL); // 尺寸为12

                foreach (var Item in Items)
                {
                    // 创建一个新的段落，并使用我们创建的宋体Font对象
                    document.Add(new iTextSharp.text.Paragraph(new Chunk($"{Item.Item1}: {Item.Item2}", font)));
                }
            }
            catch (DocumentException dE)
            {
                // DocumentException and IOException are only written to standard error. Any other
                // exception propagates once finally has closed the document.
                Console.Error.WriteLine("DocumentException: " + dE.Message);
                // 在这里处理文档异常，例如记录日志或显示错误提示
            }
            catch (IOException ioE)
            {
                Console.Error.WriteLine("IOException: " + ioE.Message);
                // 在这里处理文件写入异常，例如记录日志或显示错误提示
            }
            finally
            {
                document.Close();
            }
        }
        /// <summary>
        /// 将Base64编码的图片数据保存到指定的文件路径
        /// </summary>
        /// <param name="base64Data">Base64编码的图片数据</param>
        /// <param name="outputPath">图片文件的保存路径</param>
        private static void SaveBase64Image(string base64Data, string outputPath)
        {
            // A null or empty value writes nothing. Unlike ConvertBase64ToImage, no data-URI
            // prefix is stripped here, so the value must be plain base64.
            if (string.IsNullOrEmpty(base64Data))
                return;

            byte[] imageBytes = Convert.FromBase64String(base64Data);
            File.WriteAllBytes(outputPath, imageBytes);
        }
        /// <summary>
        /// 包含了无逻辑漏洞检测，使用函数前需要自行处理文件路径问题！，传入url，保存为excel形式，包含切边图像的url路径
        /// </summary>
        /// <param name="jsonResult"> 传入文件 </param>
        /// <param name="outputPath"> 传出路径 </param>
        /// <param name="outputpath1"> 图像保存路径 </param>
        /// <returns></returns>
        private static bool SaveImageInfo(JObject jsonResult, string outputPath, string outputpath1)
        {
            try

            {
                // 存储条目的列表
                List<Tuple<string, string>> items = new List<Tuple<string, string>>();
                // Items whose description contains 头像 or 身份证号码图像 are left out entirely. Every kept
                // item whose description contains 切边图像 is decoded to outputpath1, so a later match
                // overwrites an earlier one. That item also stays in the list, and the writers
                // skip it by exact name.
                foreach (var item in jsonResult["result"]["item_list"])
                {
                    string description = item["description"].ToString();
                    string value = item["value"].ToString();
                    if (!description.Contains("头像") && !description.Contains("身份证号码图像"))
                    {
                        items.Add(Tuple.Create(description, value));

                        // 切边图像处理
                        if (description.Contains("切边图像"))
                        {
                            // 存放文件
                            SaveBase64Image(value, outputpath1);
                        }
                    }

                }



                // The image has already been written at this point, so it exists even when the
                // locked-file check below returns false.
                bool isFileUsed = false;
                if (File.Exists(outputPath))
                {
                    try
                    {
                        // 1，判断文件可用性

                        using (FileStream Test = new FileStream(outputPath, FileMode.Open, FileAccess.Write, FileShare.None))
                        {

                        }
                    }
                    catch (IOException)
                    {
                        isFileUsed = true;
                    }
                }
                if (isFileUsed)
                {
                    MsgDialog msg = new MsgDialog
                    {
                        TipsIndex = 38
                    };
                    msg.ShowDialog();
                    return false;
                }

                // outputpath1 is passed on so each format can reference the saved image.
                SaveImageInfoItems(items, outputPath, outputpath1);

                return true;

            }
            catch (Exception)
            {
                string errorCode = null;
                if (jsonResult != null && jsonResult.TryGetValue("message", out var errorCodeToken))
                {
                    errorCode = errorCodeToken.ToString();
                }

                if (errorCode == "Success" || errorCode == "success")
                {
                    // 如果返回成功，尝试获取识别类型并显示消息框
                    string type = jsonResult["result"]["type"].ToString();
                    new MsgDialog { CustomMessage = "识别类型为：" + type }.ShowDialog();
                }
                else
                {
                    // 如果没有成功，直接显示错误代码，若代码为空，显示空白
                    new MsgDialog { CustomMessage = errorCode }.ShowDialog();
                }
                return false;
            }

        }
        /// <summary>
        /// Same dispatch as SaveItems. The plain-text branch drops items named exactly 切边图像 and
        /// writes no image reference at all.
        /// </summary>
        private static void SaveImageInfoItems(List<Tuple<string, string>> Items, string outputPath, string base64_Path)
        {
            // 检查文件扩展名来决定保存的格式
            string extension = Path.GetExtension(outputPath).ToLower();
            if (extension == ".xlsx" || extension == ".xls")
            {
                // 如果是.xlsx或.xls格式，使用Excel保存
                SaveImageInfoToExcel(Items, outputPath, base64_Path);
            }
            else if (extension == ".docx")
            {
                SaveImageInfoToWord(Items, outputPath, base64_Path);
            }
            else if (extension == ".pdf")
            {
                SaveImageInfoToPdf(Items, outputPath, base64_Path);
            }
            else
            {
                // 其他格式
                StringBuilder descriptions = new StringBuilder();
                foreach (var item in Items)
                {
                    if (item.Item1 != "切边图像")
                    {
                        descriptions.AppendLine($"{item.Item1}: {item.Item2}");
                    }
                }

                string directory = Path.GetDirectoryName(outputPath);
                if (!Directory.Exists(directory))
                {
                    Directory.CreateDirectory(directory);
                }

                File.WriteAllText(outputPath, descriptions.ToString());
            }
        }
        /// <summary>
        /// 使用NPOI保存描述和值到Excel
        /// </summary>
        /// <param name="Items">描述和值的列表</param>
        /// <param name="excelPath">Excel文件路径</param>
        public static void SaveImageInfoToExcel(List<Tuple<string, string>> Items, string excelPath, string base64_Path)
        {
            // 检查文件是否已存在
            IWorkbook workbook;
            FileStream fileStream = null;

            // 文件存在，读取现有工作簿
            if (File.Exists(excelPath))
            {
                fileStream = new FileStream(excelPath, FileMode.Open, FileAccess.ReadWrite);
                workbook = new XSSFWorkbook(fileStream);
                fileStream.Close();
            }
            else
            {
                workbook = new XSSFWorkbook();
                ISheet sheet = workbook.CreateSheet("文件信息");

                // 创建标题行
                IRow headerRow = sheet.CreateRow(0);
                int columnIndex = 0;
                List<string> descriptions = Items.Select(Item => Item.Item1).Distinct().ToList();
                foreach (var description in descriptions)
                {
                    headerRow.CreateCell(columnIndex++).SetCellValue(description);
                }
            }

            // 获取工作表
            ISheet workbookSheet = workbook.GetSheet("文件信息");

            // 获取最后一行的索引，以便在新行中添加数据
            int lastRowIndex = workbookSheet.LastRowNum;
            IRow dataRow = workbookSheet.CreateRow(lastRowIndex + 1);

            // 需要一个字典来跟踪每个描述对应的值
            Dictionary<string, string> valuesByDescription = new Dictionary<string, string>();
            foreach (var Item in Items)
            {
                // The comparison is exact, so a description that only contains 切边图像 among other
                // text is still written as an ordinary value.
                if (Item.Item1 != "切边图像")
                {
                    // 如果描述已经存在，追加值
                    if (valuesByDescription.ContainsKey(Item.Item1))
                    {
                        valuesByDescription[Item.Item1] += " | " + Item.Item2;
                    }
                    else
                    {
                        valuesByDescription[Item.Item1] = Item.Item2;
                    }
                }

            }

            // 遍历标题行的描述，并填充对应的值
            foreach (var description in valuesByDescription.Keys)
            {
                IRow headerRow = workbookSheet.GetRow(0); // 标题行索引为0
                                                          // 根据描述查找其在标题行的索引
                int descriptionIndex = -1;
                for (int i = 0; i < headerRow.LastCellNum; i++)
                {
                    if (headerRow.GetCell(i) != null && headerRow.GetCell(i).StringCellValue == description)
                    {
                        descriptionIndex = i;
                        break;
                    }
                }
                if (descriptionIndex != -1)
                {
                    ICell cell = dataRow.CreateCell(descriptionIndex);
                    cell.SetCellValue(valuesByDescription[description]);
                }

            }
            // 添加图片链接
            IRow header = workbookSheet.GetRow(0);
            int imageColumnIndex = -1;
            for (int i = 0; i < header.LastCellNum; i++)
            {
                if (header.GetCell(i) != null && header.GetCell(i).StringCellValue == "切边图像")
                {
                    imageColumnIndex = i;
                    break;
                }
            }
            if (imageColumnIndex != -1)
            {
                // 创建一个超链接
                var hyperlink = new XSSFHyperlink(HyperlinkType.Url);
                // The link address and the visible text are both the saved image path. It is
                // stored as a URL-type hyperlink on the new data row.
                hyperlink.Address = base64_Path; // 设置链接的地址为图片的完整路径

                // 创建一个单元格并设置内容为文件路径，并附加超链接
                ICell linkCell = dataRow.CreateCell(imageColumnIndex);
                var linkText = new XSSFRichTextString(base64_Path);

                // 创建字体并将单元格文本设置为带有下划线的字体
                IFont font = workbook.CreateFont();
                font.Underline = FontUnderlineType.Single;
                linkText.ApplyFont(font);

                linkCell.SetCellValue(linkText);
                linkCell.Hyperlink = hyperlink;
            }

            // 自适应列宽
            for (int j = 0; j < Items.Count; j++)
            {
                workbookSheet.AutoSizeColumn(j);
                var autoSizedWidth = workbookSheet.GetColumnWidth(j);
                workbookSheet.SetColumnWidth(j, autoSizedWidth - 128);
            }
            // 写入文件
            using (FileStream fs = new FileStream(excelPath, FileMode.Create, FileAccess.Write))
            {
                workbook.Write(fs);
            }

            if (fileStream != null)
            {
                fileStream.Close();
            }
        }
        /// <summary>
        /// 将描述和值保存到Word文档
        /// </summary>
        /// <param name="Items">描述和值的列表</param>
        /// <param name="wordPath">Word文件路径</param>
        public static void SaveImageInfoToWord(List<Tuple<string, string>> Items, string wordPath, string base64_Path)
        {
            // 使用WordprocessingDocument创建Word文档
            using (WordprocessingDocument wordDocument = WordprocessingDocument.Create(wordPath, DocumentFormat.OpenXml.WordprocessingDocumentType.Document))
            {
                // Builds a fresh document with the same "label: value" paragraphs except the image
                // item, then adds a final "切边图像：" paragraph linking to base64_Path. The link
                // paragraph is added even when no image item was present.
                MainDocumentPart mainPart = wordDocument.AddMainDocumentPart();
                mainPart.Document = new DocumentFormat.OpenXml.Wordprocessing.Document();
                Body body = mainPart.Document.AppendChild(new Body());

                // 遍历描述和值的列表，向Word文档添加段落
                foreach (var Item in Items)
                {
                    if (Item.Item1 != "切边图像")
                    {
                        Paragraph para = body.AppendChild(new Paragraph());

                        Run run = para.AppendChild(new Run());
                        run.AppendChild(new Text($"{Item.Item1}: {Item.Item2}"));
                    }
                }

                // 为文本添加超链接
                Paragraph linkPara = body.AppendChild(new Paragraph());
                Run runLink = linkPara.AppendChild(new Run());
                runLink.AppendChild(new Text("切边图像："));
                // 创建超链接
                Hyperlink hyperlink = new Hyperlink();
                // The fixed id "rId1" ties the Hyperlink element to the external relationship
                // added on the next line. This new document gets only that one hyperlink
                // relationship.
                hyperlink.Id = "rId1";
                // UriKind.Absolute requires a rooted path or full URL. A relative path throws
                // UriFormatException, which propagates to the caller.
                mainPart.AddHyperlinkRelationship(new Uri(base64_Path, UriKind.Absolute), true, "rId1");

                // 创建图片链接文本
                Run linkRun = hyperlink.AppendChild(new Run());
                RunProperties linkProperties = new RunProperties();
                Underline underline = new Underline() { Val = UnderlineValues.Single };
                linkProperties.AppendChild(underline);

                Text linkText = new Text(base64_Path); // 使用图片路径作为文本
                // The run properties are appended before the text, because Word expects rPr as a
                // run's first child.
                linkRun.AppendChild(linkProperties);
                linkRun.AppendChild(linkText);
                linkPara.AppendChild(hyperlink);
            }
        }
        #endregion
    }
}
