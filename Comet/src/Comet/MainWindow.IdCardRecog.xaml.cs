/*
 * Sends an image, or an image URL as text, to a remote OCR service and saves what comes back as
 * table, image or ID-card output files. Each job has a *Pro entry point that waits briefly and
 * then runs the real export on the window's dispatcher thread. The export checks the current
 * user's permission, posts the data with credential headers, saves the result, adds preview
 * entries and records usage. ID-card replies are matched to a side of the card, the side sets
 * which item_list indices hold which fields, and the fields go to a text, Excel, Word or PDF file
 * chosen by extension.
 */
using comet.Msgbox;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Windows;
using NPOI.XSSF.UserModel;
using NPOI.SS.UserModel;
using iTextSharp.text.pdf;
using MessageBox = System.Windows.MessageBox;

namespace comet
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : Window
    {

        #region-PDF_Info_Image处理


        /// <summary>
        /// Writes each recognised item as a "label: value" line into a new PDF at pdfPath, skipping
        /// the cropped-image item, then ends with one underlined link whose text and target are
        /// both base64_Path.
        /// </summary>
        public static void SaveImageInfoToPdf(List<Tuple<string, string>> Items, string pdfPath, string base64_Path)
        {
            // The document must be bound to a writer and opened before anything is added; Close in
            // the finally block finishes the PDF and releases the file.
            iTextSharp.text.Document document = new iTextSharp.text.Document();

            // FileMode.Create truncates any existing file at pdfPath.
            PdfWriter.GetInstance(document, new FileStream(pdfPath, FileMode.Create));
            document.Open();

            try
            {
                // IDENTITY_H encoding lets the SimSun face draw Chinese labels; NOT_EMBEDDED
                // leaves the font out of the PDF, so the reader needs it too.
                BaseFont baseFont = BaseFont.CreateFont("C:\\Windows\\Fonts\\simsun.ttc,0", BaseFont.IDENTITY_H, BaseFont.NOT_EMBEDDED);
                iTextSharp.text.Font font = new iTextSharp.text.Font(baseFont, 12, iTextSharp.text.Font.NORMAL);
                foreach (var Item in Items)
                {
                    // The cropped-image item holds image data rather than text, so it is not
                    // printed here and is linked at the end instead.
                    if (Item.Item1 == "切边图像")
                        continue;
                    // Add the identification item and its value to the PDF
                    document.Add(new iTextSharp.text.Paragraph(new iTextSharp.text.Chunk($"{Item.Item1}: {Item.Item2}", font)));
                }
                // Add the hyperlink to the PDF
                iTextSharp.text.Paragraph paragraph = new iTextSharp.text.Paragraph();
                // The label is a plain chunk; only the anchor that follows is clickable.
                paragraph.Add(new iTextSharp.text.Chunk("切边图像：", font));

                iTextSharp.text.Chunk linkChunk = new iTextSharp.text.Chunk(base64_Path, font);
                linkChunk.SetUnderline(0.1f, -2f);

                // An anchor with Reference set turns the underlined path into a link that points
                // to the same text it shows.
                iTextSharp.text.Anchor linkAnchor = new iTextSharp.text.Anchor();
                linkAnchor.Add(linkChunk);
                linkAnchor.Reference = base64_Path;
                paragraph.Add(linkAnchor);

                document.Add(paragraph);
            }
            catch (iTextSharp.text.DocumentException de)
            {
                // Both handlers only log to standard error, so the caller is not told that the PDF
                // may be incomplete.
                Console.Error.WriteLine("DocumentException: " + de.Message);
            }
            catch (IOException ioe)
            {
                Console.Error.WriteLine("IOException: " + ioe.Message);
            }
            finally
            {
                document.Close();
            }
        }


        #endregion


        #region-OCR_INFO处理
        /// <summary>
        /// Shared signature for marshalling the table and image exports onto the dispatcher; its
        /// second argument arrives in the target as FileName.
        /// </summary>
        public delegate void ProDelegate(string ChooseFilePath, string extension ,string Url);

        /// <summary>
        /// Sleeps 300 ms on the calling thread, then runs ExportInfo synchronously on the UI
        /// thread, so this call returns only after the whole export has finished.
        /// </summary>
        public void ExportInfoPro(string ChooseFilePath, string extension, string Url)
        {
            Thread.Sleep(300);
            this.Dispatcher.Invoke(new ProDelegate(this.ExportInfo), ChooseFilePath, extension, Url);
        }

        //OCR表格
        public void ExportInfo(string ChooseFilePath, string FileName, string Url)
        {
            // The user is found by the last-used username kept in application settings; an unknown
            // ID ends the export with no dialog and no StopWaitDialog call.
            string currentUsername = Properties.Settings.Default.LastUsedUsername;
            int UserID = UserManager.GetUserId(currentUsername);
            if (!UserManager.IDExists(UserID))
            {
                return;
            }
            // Bonus status is refreshed before the permission check, so that check sees the
            // updated state.
            UserManager.UpdateBonusStatus(UserID);

            if (UserManager.IsUserCan(UserID))
            {

                string imagepath = ChooseFilePath;

                string extension = OcrTextMod.GetOcrTextExtension();

                string outputpath1 = OcrTextMod.GetOcrTextExportPath(this);

                // For Excel output, the configured export path is replaced by the folder from
                // CfgHandle plus FileName; for example, FileName "table" gives
                // FolderPath\table.xlsx.
                if (extension == ".xlsx")
                {
                    outputpath1 = CfgHandle.FolderPath + "\\" + FileName + extension;
                }


                // An absolute, well-formed URI is sent as its own UTF-8 text with a text/plain
                // type; anything else is read as picture bytes and sent as an octet stream.
                bool isUrl = Uri.IsWellFormedUriString(imagepath, UriKind.Absolute);

                byte[] bytes;

                if (isUrl)
                {
                    bytes = Encoding.UTF8.GetBytes(imagepath);
                }
                else
                {
                    bytes = GetPictureData(imagepath);
                }
                // WebClient is disposed at the end of the block whether the upload succeeds or
                // throws.
                using (var webClient = new WebClient())
                {

                    try
                    {
                        // The credential headers come from the instance members appId and
                        // secretCode; all three requests in this file send the same three headers.
                        webClient.Headers.Add("x-ti-app-id", appId);
                        webClient.Headers.Add("x-ti-secret-code", secretCode);
                        webClient.Headers.Add("Content-Type", isUrl ? "text/plain" : "application/octet-stream");

                        // UploadData posts synchronously and throws on network or HTTP errors,
                        // which the catch below turns into tip dialog 33.
                        var result = webClient.UploadData(Url, bytes);

                        string res = Encoding.UTF8.GetString(result);
                        JObject json = JsonConvert.DeserializeObject<JObject>(res);

                        // The bool from SaveInfo decides whether a preview is added and usage is
                        // counted; on false only the wait dialog is closed.
                        bool isSuccess = SaveInfo(json, outputpath1);

                        if (isSuccess)
                        {
                            // The preview is added before usage is counted, and usage is counted
                            // only on success; the upload and the bonus transfer are both keyed to
                            // the same user.
                            this.Dispatcher.Invoke(new Action(() =>
                            {
                                // 添加预览图片到图片列表中
                                ShowAtPreviewImgListList(outputpath1, 120, 90, true);
                                StopWaitDialog();
                                UserManager.UpdateUserCounts(currentUsername);
                                UserManager.FromUserIdIntoBonus(UserID);
                            }));
                        }
                        else
                        {
                            this.Dispatcher.Invoke(new Action(StopWaitDialog));
                        }
                    }
                    catch (System.Exception ex) 
                    {
                        // Any failure from the upload, the JSON parsing or the save ends here with
                        // tip 33; usage is not counted.
                        MsgDialog msg = new MsgDialog(null) { TipsIndex = 33 };
                        msg.ShowDialog();
                        StopWaitDialog();
                    }
                    

                }
            }
            else
            {
                // Users without permission get tip 32 and no request is sent.
                MsgDialog msg = new MsgDialog(null) { TipsIndex = 32 };
                msg.ShowDialog();
                StopWaitDialog();
            }
        }
        #endregion


        #region-OCR_IMAGE处理

        /// <summary>
        /// Same pattern as ExportInfoPro: a 300 ms pause, then ExportImageInfo runs synchronously
        /// on the dispatcher thread.
        /// </summary>
        public void ExportImageInfoPro(string ChooseFilePath, string extension, string Url)
        {
            Thread.Sleep(300);
            this.Dispatcher.Invoke(new ProDelegate(this.ExportImageInfo), ChooseFilePath, extension, Url);
        }

        //OCR识别图像
        public void ExportImageInfo(string ChooseFilePath, string FileName, string Url)
        {
            string currentUsername = Properties.Settings.Default.LastUsedUsername;
            int UserID = UserManager.GetUserId(currentUsername);
            if (!UserManager.IDExists(UserID))
            {
                return;
            }
            UserManager.UpdateBonusStatus(UserID);

            if (UserManager.IsUserCan(UserID))
            {

                string imagepath = ChooseFilePath;

                // 提取文件名
                string fileNameWithoutExtension = Path.GetFileNameWithoutExtension(ChooseFilePath);

                // 提取文件后缀
                string fileExtension = Path.GetExtension(ChooseFilePath);

                string extension = OcrTextMod.GetOcrTextExtension();

                string dir = Path.GetDirectoryName(ChooseFilePath);


                string outputpath1 = OcrTextMod.GetOcrTextExportPath(this);
                if (extension == ".xlsx")
                {
                    outputpath1 = CfgHandle.FolderPath + "\\" + FileName + extension;
                }

                // The processed image is named after the source with "_1" added and keeps its
                // extension, in the configured folder; for example, photo.png becomes
                // FolderPath\photo_1.png.
                string outputpath2 = CfgHandle.FolderPath + "\\" + fileNameWithoutExtension + "_1" + fileExtension;


                bool isUrl = Uri.IsWellFormedUriString(imagepath, UriKind.Absolute);

                byte[] bytes;

                if (isUrl)
                {
                    bytes = Encoding.UTF8.GetBytes(imagepath);
                }
                else
                {
                    bytes = GetPictureData(imagepath);
                }
                using (var webClient = new WebClient())
                {
                    try
                    {
                        webClient.Headers.Add("x-ti-app-id", appId);
                        webClient.Headers.Add("x-ti-secret-code", secretCode);
                        webClient.Headers.Add("Content-Type", isUrl ? "text/plain" : "application/octet-stream");

                        var result = webClient.UploadData(Url, bytes);

                        string res = Encoding.UTF8.GetString(result);

                        JObject json = JsonConvert.DeserializeObject<JObject>(res);

                        // SaveImageInfo gets both paths, the table or text output and the image
                        // output, and both are previewed only when it reports success.
                        bool isSuccess = SaveImageInfo(json, outputpath1, outputpath2);

                        if (isSuccess)
                        {
                            this.Dispatcher.Invoke(new Action(() =>
                            {
                                // 添加预览图片到图片列表中
                                ShowAtPreviewImgListList(outputpath1, 120, 90, true);
                                ShowAtPreviewImgListList(outputpath2, 120, 90, true);
                                StopWaitDialog();
                                UserManager.UpdateUserCounts(currentUsername);
                                UserManager.FromUserIdIntoBonus(UserID);
                            }));
                        }
                        else
                        {
                            this.Dispatcher.Invoke(new Action(StopWaitDialog));
                        }
                    }
                    catch(System.Exception ex) 
                    {
                        // Failures are handled as in ExportInfo: tip 33, wait dialog closed, no
                        // usage counted.
                        MsgDialog msg = new MsgDialog(null) { TipsIndex = 33 };
                        msg.ShowDialog();
                        StopWaitDialog();
                    }


                }
            }
            else
            {
                MsgDialog msg = new MsgDialog(null) { TipsIndex = 32 };
                msg.ShowDialog();
                StopWaitDialog();
            }
        }

        // 保存 base64 图片数据到指定路径
        private static void SaveBase64Image(JObject json, int index, string outputPath)
        {
            // Takes item_list[index].value from the reply, removes any data-URI header up to the
            // first comma, decodes the rest and writes it, creating the folder first; for example,
            // "data:image/jpeg;base64,/9j..." is decoded from "/9j...". Bad base64 throws
            // FormatException to the caller.
            string base64Str = json["result"]["item_list"][index]["value"].ToString();

            // 移除前缀（如果存在）
            string base64Data = base64Str;
            // Only the first comma counts; a plain base64 string has no comma and is decoded
            // whole.
            int commaIndex = base64Str.IndexOf(',');
            if (commaIndex != -1)
            {
                base64Data = base64Str.Substring(commaIndex + 1);
            }

            byte[] bytes = Convert.FromBase64String(base64Data);

            string directory = Path.GetDirectoryName(outputPath);
            if (!Directory.Exists(directory))
            {
                Directory.CreateDirectory(directory);
            }

            File.WriteAllBytes(outputPath, bytes);
        }

        #endregion

        #region-身份证处理
        /// <summary>
        /// Single-argument delegate used to marshal the ID-card export onto the dispatcher.
        /// </summary>
        public delegate void pDelegate(string ChooseFilePath);
        /// <summary>
        /// Pauses 300 ms, then runs ExportImgIDCard synchronously on the UI thread.
        /// </summary>
        public void ExportImgIDCardPro(string ChooseFilePath)
        {
            Thread.Sleep(300);
            this.Dispatcher.Invoke(new pDelegate(this.ExportImgIDCard), ChooseFilePath);
        }
        //身份证识别
        public void ExportImgIDCard(string ChooseFilePath)
        {
            // As in the other exports, an unknown user ends the job silently and the bonus status
            // is refreshed before permission is checked.
            string currentUsername = Properties.Settings.Default.LastUsedUsername;
            int UserID = UserManager.GetUserId(currentUsername);
            if (!UserManager.IDExists(UserID))
            {
                return;
            }
            UserManager.UpdateBonusStatus(UserID);

            // Without permission, tip 32 is shown and the method returns at once, before any paths
            // are built or any request is sent.
            if (!UserManager.IsUserCan(UserID))
            {
                MsgDialog msg = new MsgDialog(null) { TipsIndex = 32 };
                msg.ShowDialog();
                return;
            }

            string imagepath = ChooseFilePath;
            // The fixed workbook name means every ID card read from one folder is appended to the
            // same Excel file.
            string FileName = "IdCard";

            // 提取文件名
            string fileNameWithoutExtension = Path.GetFileNameWithoutExtension(ChooseFilePath);

            // 提取文件后缀
            string fileExtension = Path.GetExtension(ChooseFilePath);

            string extension = OcrTextMod.GetOcrTextExtension();

            string dir = Path.GetDirectoryName(ChooseFilePath);

            // All outputs go beside the source image; for C:\scan\card.jpg they are
            // C:\scan\card_1.jpg, C:\scan\card_2.jpg and either C:\scan\IdCard.xlsx or the
            // configured export path.
            string outputpath2 = fileNameWithoutExtension + "_1" + fileExtension;
            string outputpath3 = fileNameWithoutExtension + "_2" + fileExtension;

            string outputpath1;
            if (extension == ".xlsx")
            {
                outputpath1 = FileName + extension;
            }
            else
            {
                outputpath1 = OcrTextMod.GetOcrTextExportPath(this);

            }
            // Path.Combine returns its second argument unchanged when that argument is rooted, so
            // an absolute export path from OcrTextMod is kept as it is.
            string outputFilePath2 = Path.Combine(dir, outputpath3);
            string outputFilePath3 = Path.Combine(dir, outputpath2);
            string outputFilePath1 = Path.Combine(dir, outputpath1);


            bool isUrl = Uri.IsWellFormedUriString(imagepath, UriKind.Absolute);
            byte[] bytes;

            if (isUrl)
            {
                bytes = Encoding.UTF8.GetBytes(imagepath);
            }
            else
            {
                bytes = GetPictureData(imagepath);
            }

            // Unlike the other exports, which take their endpoint as a parameter, the ID-card
            // endpoint is fixed here.
            string idCardUrl = "https://api.textin.com/robot/v1.0/api/id_card";

            using (var webClient = new WebClient())
            {
                try 
                {
                    webClient.Headers.Add("x-ti-app-id", appId);
                    webClient.Headers.Add("x-ti-secret-code", secretCode);
                    webClient.Headers.Add("Content-Type", isUrl ? "text/plain" : "application/octet-stream");

                    var result = webClient.UploadData(idCardUrl, bytes);

                    string res = Encoding.UTF8.GetString(result);

                    // The first path receives the field data, the second the portrait image
                    // (base64_1) and the third the cropped card image (base64_3); the returned
                    // value is the card side, or null if parsing failed.
                    string code = ParseIdCardInfo(res, outputFilePath1, outputFilePath3, outputFilePath2);
                    // The emblem side has no portrait, so only the data file and the cropped image
                    // are previewed; every other result previews all three paths.
                    if (code == "身份证国徽面")
                    {
                        ShowAtPreviewImgListList(outputFilePath1, 120, 90, true);
                        ShowAtPreviewImgListList(outputFilePath2, 120, 90, true);
                    }
                    else
                    {
                        ShowAtPreviewImgListList(outputFilePath1, 120, 90, true);
                        ShowAtPreviewImgListList(outputFilePath3, 120, 90, true);
                        ShowAtPreviewImgListList(outputFilePath2, 120, 90, true);
                    }
                    // Usage is counted after the previews are added, so a failure while saving or
                    // previewing skips counting.
                    StopWaitDialog();
                    UserManager.UpdateUserCounts(currentUsername);
                    UserManager.FromUserIdIntoBonus(UserID);

                }
                catch (Exception ex) 
                {
                    // Errors here close the wait dialog but do not count usage.
                    MessageBox.Show("出错啦！！！");
                    // Any exception from the upload or the previews ends here with a generic
                    // message box and no tip dialog.
                    StopWaitDialog();
                }
            }
        } // 解析身份证信息并保存到指定格式

        /// <summary>
        /// Parses the reply, checks type_description against the three supported card sides, saves
        /// the decoded images and then the field data, and returns the side. Any error, including
        /// an unsupported side or a missing item_list index, shows a message box and returns null
        /// instead of throwing.
        /// </summary>
        public static string ParseIdCardInfo(string jsonString, string outputPath1, string outputPath2, string outputPath3)
        {
            try
            {
                var json = JObject.Parse(jsonString);
                // A reply with no "result" object makes the indexer return null, so ToString
                // throws and the catch below handles it.
                string code = json["result"]["type_description"].ToString();

                if (code == "身份证头像面" || code == "身份证或临时身份证" || code == "身份证国徽面")
                {
                    // The field-to-index map depends on the card side, because the service lists
                    // the items in a different order for each side.
                    var fieldIndices = GetFieldIndices(code);
                    var idCardInfo = ExtractIdCardInfo(json, fieldIndices);

                    // 处理特定类型的输出路径
                    if (code == "身份证国徽面")
                    {
                        // 身份证国徽面只保存切边图片
                        if (fieldIndices.ContainsKey("base64_3"))
                        {
                            // For the emblem side only the cropped image is written, to
                            // outputPath3; outputPath2 is still passed on to SaveIdCardInfo below.
                            SaveBase64Image(json, fieldIndices["base64_3"], outputPath3);
                        }
                    }
                    else
                    {
                        // 其他类型保存头像图片和切边图片
                        if (fieldIndices.ContainsKey("base64_1") && !string.IsNullOrEmpty(outputPath2))
                        {
                            // The portrait and the cropped image are each saved only when their
                            // path is non-empty.
                            SaveBase64Image(json, fieldIndices["base64_1"], outputPath2);
                        }
                        if (fieldIndices.ContainsKey("base64_3") && !string.IsNullOrEmpty(outputPath3))
                        {
                            SaveBase64Image(json, fieldIndices["base64_3"], outputPath3);
                        }
                    }

                    // The field data is saved last, after the image files it may link to.
                    SaveIdCardInfo(idCardInfo, outputPath1, outputPath2, outputPath3);
                }
                else
                {
                    // Thrown inside the try, so an unsupported side reaches the caller as a
                    // message box and a null result.
                    throw new Exception("不支持的 type_description 类型");
                }


                return code;

            }
            catch (Exception ex)
            {
                MessageBox.Show("发生错误: " + ex.Message);
                return null;
            }
        }

        // 获取字段索引
        private static Dictionary<string, int> GetFieldIndices(string typeDescription)
        {
            // Maps each field name to its position in result.item_list for one card side; for the
            // portrait side, for example, the name is item 5 and the address item 0.
            if (typeDescription == "身份证头像面")
            {
                return new Dictionary<string, int>
                {
                    { "name", 5 },
                    { "sex", 1 },
                    { "nationality", 2 },
                    { "idNumber", 3 },
                    { "birth", 4 },
                    { "depart", 6 },
                    { "startendDay", 7 },
                    { "address", 0 },
                    { "base64_1", 8 }, 
                    { "base64_3", 9 }
                };
            }
            else if (typeDescription == "身份证或临时身份证")
            {
                // Temporary cards use the same order as the portrait side except that issuing
                // authority (7) and validity period (6) swap places.
                return new Dictionary<string, int>
                {
                    { "name", 5 },
                    { "sex", 1 },
                    { "nationality", 2 },
                    { "idNumber", 3 },
                    { "birth", 4 },
                    { "depart", 7 },
                    { "startendDay", 6 },
                    { "address", 0 },
                    { "base64_1", 8 },
                    { "base64_3", 9 }
                };
            }
            else if (typeDescription == "身份证国徽面")
            {
                // The emblem side has a fully different order, with the validity period first (0)
                // and the issuing authority at 1; both image items stay at 8 and 9.
                return new Dictionary<string, int>
                {
                    { "name", 4 },
                    { "sex", 5 },
                    { "nationality", 7 },
                    { "idNumber", 3 },
                    { "birth", 6 },
                    { "depart", 1 },
                    { "startendDay", 0 },
                    { "address", 2 },
                    { "base64_1", 8 },
                    { "base64_3", 9 }
                };
            }

            // Reached only for sides the three branches do not cover; ParseIdCardInfo already
            // filters to those three.
            throw new NotSupportedException("不支持的 type_description 类型");
        }

        // 从 JSON 中提取身份证信息
        private static IdCardInfo ExtractIdCardInfo(JObject json, Dictionary<string, int> fieldIndices)
        {
            // Reads each field's value by the index from the map; an index past the end of
            // item_list throws, and ParseIdCardInfo catches it.
            return new IdCardInfo
            {
                Name = json["result"]["item_list"][fieldIndices["name"]]["value"].ToString(),
                Sex = json["result"]["item_list"][fieldIndices["sex"]]["value"].ToString(),
                Nationality = json["result"]["item_list"][fieldIndices["nationality"]]["value"].ToString(),
                IdNumber = json["result"]["item_list"][fieldIndices["idNumber"]]["value"].ToString(),
                Birth = json["result"]["item_list"][fieldIndices["birth"]]["value"].ToString(),
                Address = json["result"]["item_list"][fieldIndices["address"]]["value"].ToString(),
                Department = json["result"]["item_list"][fieldIndices["depart"]]["value"].ToString(),
                EffectDateandExpireDate = json["result"]["item_list"][fieldIndices["startendDay"]]["value"].ToString(),
            };
        }

        // 保存身份证信息
        private static void SaveIdCardInfo(IdCardInfo idCardInfo, string outputPath, string outputPath1, string outputPath2)
        {
            // The extension is lower-cased first, so ".PDF" and ".pdf" take the same branch; a
            // path with no extension falls through to plain text.
            string extension = Path.GetExtension(outputPath).ToLower();

            // Both ".xlsx" and ".xls" are written through the XSSF workbook.
            if (extension == ".xlsx" || extension == ".xls" )
            {
                SaveIdCardInfoToExcel(idCardInfo, outputPath, outputPath1, outputPath2);
            }
            else if (extension == ".docx")
            {
                SaveIdCardInfoToWord(idCardInfo, outputPath, outputPath1, outputPath2);
            }
            else if (extension == ".pdf")
            {
                SaveIdCardInfoToPdf(idCardInfo, outputPath, outputPath1, outputPath2);
            }
            else
            {
                // Default to text file
                StringBuilder sb = new StringBuilder();
                // The text output has one "label: value" line per field, in this order; the image
                // paths are not written.
                sb.AppendLine($"姓名: {idCardInfo.Name}");
                sb.AppendLine($"性别: {idCardInfo.Sex}");
                sb.AppendLine($"民族: {idCardInfo.Nationality}");
                sb.AppendLine($"身份证号: {idCardInfo.IdNumber}");
                sb.AppendLine($"出生: {idCardInfo.Birth}");
                sb.AppendLine($"签证机关: {idCardInfo.Department}");
                sb.AppendLine($"地址: {idCardInfo.Address}");
                sb.AppendLine($"有效期限: {idCardInfo.EffectDateandExpireDate}");

                // The folder is created if missing, so that WriteAllText can create the file.
                string directory = Path.GetDirectoryName(outputPath);
                if (!Directory.Exists(directory))
                {
                    Directory.CreateDirectory(directory);
                }

                // WriteAllText overwrites any earlier text file at this path, unlike the Excel
                // branch, which appends.
                File.WriteAllText(outputPath, sb.ToString());
            }
        }
        // NPOI处理
        private static void SaveIdCardInfoToExcel(IdCardInfo idCardInfo, string excelPath, string base64_1Path, string base64_3Path)
        {
            // Appends one row for the card to an existing workbook, or creates the workbook with a
            // header row first. The last two columns hold underlined hyperlinks to the saved image
            // paths.
            IWorkbook workbook;
            FileStream fileStream = null;

            // An existing file is loaded so that earlier rows are kept and the new card goes below
            // them.
            if (File.Exists(excelPath))
            {
                fileStream = new FileStream(excelPath, FileMode.Open, FileAccess.ReadWrite);
                workbook = new XSSFWorkbook(fileStream);
            }
            else
            {
                // 如果文件不存在，创建新的工作簿和表头
                workbook = new XSSFWorkbook();
                // A new sheet gets the "身份证信息" name that GetSheet looks up below, so both branches
                // find it.
                ISheet sheet = workbook.CreateSheet("身份证信息");

                // The header order matches the data cells below: the address is column 5 and the
                // issuing authority column 6.
                IRow headerRow = sheet.CreateRow(0);
                headerRow.CreateCell(0).SetCellValue("姓名");
                headerRow.CreateCell(1).SetCellValue("性别");
                headerRow.CreateCell(2).SetCellValue("民族");
                headerRow.CreateCell(3).SetCellValue("身份证号");
                headerRow.CreateCell(4).SetCellValue("出生");
                headerRow.CreateCell(5).SetCellValue("地址");
                headerRow.CreateCell(6).SetCellValue("签证机关");
                headerRow.CreateCell(7).SetCellValue("有效期限");
                headerRow.CreateCell(8).SetCellValue("头像图片");
                headerRow.CreateCell(9).SetCellValue("切边图像");
            }

            ISheet worksheet = workbook.GetSheet("身份证信息");
            // LastRowNum is zero-based, so in a new workbook with only the header the card goes
            // into row 1.
            int lastRow = worksheet.LastRowNum;

            IRow row = worksheet.CreateRow(lastRow + 1);
            row.CreateCell(0).SetCellValue(idCardInfo.Name);
            row.CreateCell(1).SetCellValue(idCardInfo.Sex);
            row.CreateCell(2).SetCellValue(idCardInfo.Nationality);
            row.CreateCell(3).SetCellValue(idCardInfo.IdNumber);
            row.CreateCell(4).SetCellValue(idCardInfo.Birth);
            row.CreateCell(5).SetCellValue(idCardInfo.Address);
            row.CreateCell(6).SetCellValue(idCardInfo.Department);
            row.CreateCell(7).SetCellValue(idCardInfo.EffectDateandExpireDate);

            // Each link cell shows the file path as underlined rich text and also carries a URL
            // hyperlink to that same path; the cell is linked even if no image was saved at that
            // path.
            IHyperlink link = new XSSFHyperlink(HyperlinkType.Url) { Address = base64_1Path };
            ICell linkCell = row.CreateCell(8);
            var richText = new XSSFRichTextString(base64_1Path);
            var font = workbook.CreateFont();
            font.Underline = FontUnderlineType.Single;
            richText.ApplyFont(font);
            linkCell.SetCellValue(richText);
            linkCell.Hyperlink = link;

            IHyperlink link1 = new XSSFHyperlink(HyperlinkType.Url) { Address = base64_3Path };
            ICell linkCell1 = row.CreateCell(9);
            var richText1 = new XSSFRichTextString(base64_3Path);
            var font1 = workbook.CreateFont();
            font1.Underline = FontUnderlineType.Single;
            richText1.ApplyFont(font1);
            linkCell1.SetCellValue(richText1);
            linkCell1.Hyperlink = link1;

            // 自动调整列宽并减去约半个字符的宽度（1个字符大约为256）
            for (int i = 0; i <= 9; i++)
            {
                // AutoSizeColumn measures the content, then half a character is taken off; widths
                // are in 1/256-character units, so a 10-character column at 2560 becomes 2432.
                worksheet.AutoSizeColumn(i);
                int currentWidth = worksheet.GetColumnWidth(i);
                worksheet.SetColumnWidth(i, currentWidth - 128); // 减去约半个字符的宽度
            }

            // The whole workbook, with the new row, is written over the file with FileMode.Create.
            using (var fileStreamOut = new FileStream(excelPath, FileMode.Create, FileAccess.Write))
            {
                workbook.Write(fileStreamOut);
            }

            // The input stream exists only when an existing workbook was loaded, and it is closed
            // only after the new content has been written.
            if (fileStream != null)
            {
                fileStream.Close();
            }

        }


        #endregion


    }
}
