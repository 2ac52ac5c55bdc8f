/*
 * Drives the main window's export actions, preview-list menus and the drag and zoom handling of
 * the camera and image previews. The export paths first resolve the last used username to a user
 * id, refresh that user's bonus status and ask IsUserCan. Only then do they convert, add the
 * output to the preview list, close the wait dialog and record the usage. Slow exports start a
 * worker thread that sleeps 300 ms and then uses Dispatcher.Invoke to run the real work on the UI
 * thread; the caller shows the wait dialog right after starting that thread. The three preview
 * surfaces share the isMouseDown, StartPosition and EndPosition fields, and each drag clamps its
 * offsets against the size of CamCanvas.
 */
using Aliyun.OSS;
using Aliyun.OSS.Common;
using Newtonsoft.Json;
using OpenCvSharp;
using Spire.Pdf;
using Spire.Pdf.Graphics;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Image = System.Drawing.Image;
using Point = System.Windows.Point;
using Microsoft.Win32;
using System.Threading;
using comet.Msgbox;
using comet.Enums;

namespace comet
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow
    {
        #region  图片转PDF封装函数
        /// <summary>
        /// Converts one image into a document that sits next to the source. The output path keeps
        /// the source directory and base name and appends extension as given, so extension must
        /// carry its own dot: "C:\scan\a.jpg" with ".pdf" gives "C:\scan\a.pdf". Usage is recorded
        /// only on the allowed path.
        /// </summary>
        public void ExportPicToPDF(String ChooseFilePath, string extension)
        {
            string un = Properties.Settings.Default.LastUsedUsername;
            int userId = UserManager.GetUserId(un);
            // For an id that does not exist, the method returns at once and shows no message.
            if (!UserManager.IDExists(userId))
                return;
            // The bonus status is updated before IsUserCan, so the permission check runs after
            // that update.
            UserManager.UpdateBonusStatus(userId);
            if (UserManager.IsUserCan(userId))
            {
                string outfile = ChooseFilePath;
                string f = Path.GetFileNameWithoutExtension(ChooseFilePath);
                string d = Path.GetDirectoryName(ChooseFilePath);
                // The @ only marks a verbatim identifier, so @extension is the same variable as
                // extension.
                string destPath = f + @extension;
                string yourOutput = Path.Combine(d, destPath);
                // The output path comes first and the source image second.
                ConvertImageToPDF(yourOutput, outfile);//image转pdf

                //把文件添加到预览列表，并选中。
                ShowAtPreviewImgListList(yourOutput, 120, 90, true);
                StopWaitDialog();
                // The usage count is keyed by username and the bonus step by numeric id, so both
                // of the values resolved above are needed here.
                UserManager.UpdateUserCounts(un);
                UserManager.FromUserIdIntoBonus(userId);
            }
            else
            {
                // The dialog is modal, so StopWaitDialog runs only after the user closes it.
                var mDlg = new MsgDialog(null);
                mDlg.TipsIndex = 32;
                mDlg.ShowDialog();
                StopWaitDialog();
            }
        }
        #endregion

        #region 万能PDF转WORD的PRO异步调用函数
        /// <summary>
        /// Meant to run on a worker thread. It sleeps 300 ms and then runs ExportPDFToWE
        /// synchronously on the UI thread through Dispatcher.Invoke. The worker therefore blocks
        /// until the export finishes, and the HTTP call itself runs on the UI thread.
        /// </summary>
        public void ExportPDFToWEPro(String ChooseFilePath, string extension,string Url)
        {
            Thread.Sleep(300);
            Dispatcher.Invoke(new ProDelegate(ExportPDFToWE),new object[] {ChooseFilePath, extension, Url});
        }
        #endregion

        #region  万能PDF转WORD封装函数
        /// <summary>
        /// Sends a local file, or a URL string, to the service at Url and writes the returned
        /// document beside the source. The output path follows the same rule as ExportPicToPDF:
        /// same folder, same base name, with extension appended as given. A failed upload or decode
        /// shows tip 33. A refused user gets tip 32.
        /// </summary>
        public void ExportPDFToWE(String ChooseFilePath, string extension, string Url)
        {
            string un = Properties.Settings.Default.LastUsedUsername;
            int userId = UserManager.GetUserId(un);
            if (!UserManager.IDExists(userId))
                return;
            UserManager.UpdateBonusStatus(userId);
            if (UserManager.IsUserCan(userId))
            {
                //获取原始路径
                string outfile = ChooseFilePath;
                string f = Path.GetFileNameWithoutExtension(ChooseFilePath);
                string d = Path.GetDirectoryName(ChooseFilePath);
                string destPath = f + @extension;
                string yourOutput = Path.Combine(d, destPath);//word输出文件

                //初始化数据，url 为上传的URL，FilePath为本地文件路径，secretKey应从客户端进行配置
                bool isUrl = Uri.IsWellFormedUriString(outfile, UriKind.Absolute);
                byte[] body;
                if (isUrl)
                {
                    body = Encoding.UTF8.GetBytes(outfile);
                }
                else
                {
                    // GetPictureData returns null when the file cannot be read because of an
                    // IOException. That null body is then passed to UploadData inside the try
                    // below.
                    body = GetPictureData(outfile);
                }
                using (System.Net.WebClient wc = new System.Net.WebClient())
                {
                    try
                    {
                        //设定HTTP头
                        wc.Headers.Add("x-ti-app-id", appId);
                        // appId and secretCode are instance members that travel as custom headers
                        // on every request.
                        wc.Headers.Add("x-ti-secret-code", secretCode);
                        wc.Headers.Add("Content-Type", isUrl ? "text/plain" : "application/octet-stream");

                        //发起上传
                        var bytes = wc.UploadData(Url, body);
                        string result = System.Text.Encoding.UTF8.GetString(bytes);


                        //保存PDF文件
                        SavePDFInfoToWE(result, yourOutput);

                        //把文件添加到预览列表，并选中。
                        StopWaitDialog();
                        ShowAtPreviewImgListList(yourOutput, 120, 90, true);
                        UserManager.UpdateUserCounts(un);
			            UserManager.FromUserIdIntoBonus(userId);
                    }
                    catch (Exception)
                    {
                        // Every exception from the headers, the upload, the decode, the file write
                        // or the list update ends here. The user is not charged, because the usage
                        // calls above are skipped.
                        var mDlg = new MsgDialog(null);
                        mDlg.TipsIndex = 33;
                        mDlg.ShowDialog();
                        StopWaitDialog();
                    }
                }
            }
            else
            {
                var mDlg = new MsgDialog(null);
                mDlg.TipsIndex = 32;
                mDlg.ShowDialog();
                StopWaitDialog();
            }
        }


        /// <summary>
        /// Deserializes the response into PDFObject and Base64-decodes its result field. The bytes
        /// are then written to outputpath, and File.WriteAllBytes replaces any file already there.
        /// A missing or malformed result field throws to the caller.
        /// </summary>
        public void SavePDFInfoToWE(string jsonResult, string outputpath)
        {
            PDFObject jsonObject = JsonConvert.DeserializeObject<PDFObject>(jsonResult);
            byte[] bytes = Convert.FromBase64String(jsonObject.result);
            File.WriteAllBytes(outputpath, bytes);
        }

        //获取文件的二进制数据
        private static byte[] GetPictureData(string imagePath)
        {
            // The file is opened with FileShare.ReadWrite, so it can still be read while another
            // process holds it open for writing. The whole length is read into one buffer sized
            // from fs.Length.
            try
            {
                using (FileStream fs = new FileStream(imagePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    byte[] PhotoData = new byte[fs.Length];
                    fs.Read(PhotoData, 0, PhotoData.Length);
                    return PhotoData;
                }
            }
            catch (IOException)
            {
                return null;
            }
        }
        #endregion

        #region 工具栏导出按钮点击事件
        /// <summary>
        /// Runs the toolbar export. The branches are checked in order and the first one that
        /// matches returns. If no branch matches, nothing happens. Tip 17 is shown both for an
        /// empty PhotoList and for a list in which no file exists on disk.
        /// </summary>
        private void bt_export_Click(object sender, RoutedEventArgs e)
        {
            if (PhotoList.Items.Count > 0)
            {
                bool isExit = false;
                // The scan stops at the first PhotoList entry whose file still exists, so one
                // surviving file is enough to continue.
                for (int i = 0; i < PhotoList.Items.Count; i++)
                {
                    var preview = (PreviewItem)PhotoList.Items[i];
                    if (System.IO.File.Exists(preview.FilePath))
                    {
                        isExit = true;
                        break;
                    }
                }

                if (!isExit)
                {
                    var mDlgexit = new MsgDialog(null);
                    mDlgexit.TipsIndex = 17;
                    mDlgexit.ShowDialog();
                    return;
                }

                // Document module formats 6 to 9 run ExportImgPdfFun synchronously with isOver
                // false and no wait dialog.
                if (CfgHandle.iModuleType == (int)ModuleType.Document)//文档识别
                {
                    if (CfgHandle.DocumentParmObj.Format == 6 ||
                        CfgHandle.DocumentParmObj.Format == 7 ||
                        CfgHandle.DocumentParmObj.Format == 8 ||
                        CfgHandle.DocumentParmObj.Format == 9)
                    {
                        ExportImgPdfFun("", false);
                        return;
                    }
                }

                if (CfgHandle.iModuleType == (int)ModuleType.Book)//图书采集
                {
                    if (CfgHandle.BookParmObj.Format == 6 ||
                        CfgHandle.BookParmObj.Format == 7 ||
                        CfgHandle.BookParmObj.Format == 8 ||
                        CfgHandle.BookParmObj.Format == 9)
                    {
                        ExportImgPdfFun("", false);
                        return;
                    }
                }

                // AI picture formats 0 to 3 hand the whole export to AiPicMod.
                if (CfgHandle.iModuleType == (int)ModuleType.AiPic)//AI图片
                {
                    if (CfgHandle.AiPicParmObj.Format == 0 ||
                        CfgHandle.AiPicParmObj.Format == 1 ||
                        CfgHandle.AiPicParmObj.Format == 2 ||
                        CfgHandle.AiPicParmObj.Format == 3)
                    {
                        AiPicMod.ExportAiPicFile(this);
                        return;
                    }
                }

                //文字识别证件开启模式
                if (CfgHandle.iModuleType == (int)ModuleType.OCRText && IsCardRecog == 1)
                {
                    if (CfgHandle.OcrTextParmObj.Format == 0 ||
                        CfgHandle.OcrTextParmObj.Format == 1 ||
                        CfgHandle.OcrTextParmObj.Format == 2 ||
                        CfgHandle.OcrTextParmObj.Format == 3)
                    {
                        OcrTextMod.ExportOcrTextIDCard(this);
                    }
                    return;
                }

                //文字识别票据开启模式
                if (CfgHandle.iModuleType == (int)ModuleType.OCRText && ISTicketRecog == 1)
                {
                    if (CfgHandle.OcrTextParmObj.Format == 0 ||
                        CfgHandle.OcrTextParmObj.Format == 1 ||
                        CfgHandle.OcrTextParmObj.Format == 2 ||
                        CfgHandle.OcrTextParmObj.Format == 3)
                    {
                        OcrTextMod.ExportOcrTextInvoice(this);
                    }
                    return;
                }

                //文字识别文档开启模式
                if (CfgHandle.iModuleType == (int)ModuleType.OCRText && IsDocumentRecog == 1)
                {
                    // Document recognition accepts formats 0, 2 and 3, and table recognition below
                    // accepts only format 1. Any other format returns without exporting.
                    if (CfgHandle.OcrTextParmObj.Format == 0 ||
                        CfgHandle.OcrTextParmObj.Format == 2 ||
                        CfgHandle.OcrTextParmObj.Format == 3)
                    {
                        OcrTextMod.ExportOcrTextDocument(this);
                    }
                    return;
                }

                //文字识别表格开启模式
                if (CfgHandle.iModuleType == (int)ModuleType.OCRText && IsTableRecog == 1)
                {
                    if (CfgHandle.OcrTextParmObj.Format == 1)
                    {
                        OcrTextMod.ExportOcrTextExcel(this);
                    }
                    return;
                }

                // Book and Document formats not caught above go to the background
                // ExportImgPdfRunPro path. The wait dialog starts after the thread has started.
                if (CfgHandle.iModuleType == (int)ModuleType.Book || CfgHandle.iModuleType == (int)ModuleType.Document)
                {
                    Thread addthread = new Thread(ExportImgPdfRunPro);
                    addthread.Start();
                    StartWaitDialog(4, true);
                }
            }
            else
            {
                var mDlg1 = new MsgDialog(null);
                mDlg1.TipsIndex = 17;
                mDlg1.ShowDialog();
            }
        }

        #endregion

        #region 切换摄像头
        /// <summary>
        /// Switches the active camera. It closes the previously opened device, waits 60 ms, clears
        /// the preview and records the new index in OpenCamID. It then sets how the slave view is
        /// shown, reloads the video formats and updates the buttons and checkboxes that depend on
        /// the device.
        /// </summary>
        private void DevNameCbBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            CfgHandle.WriteMessage("DevNameCbBox_SelectionChanged->start");

            // This returns before any device is closed or OpenCamID changes, so the previously
            // opened camera stays active.
            if (CameraHelp.SlaveCamObj.OpenStatus && (DevNameCbBox.SelectedIndex == 1))
            {
                MsgDialog msg = new MsgDialog(null);
                msg.TipsIndex = 20; //请关闭副镜头采集进程
                msg.ShowDialog();
                return;
            }

            //关闭当前镜头
            CameraHelp.CloseDevice(CameraHelp.OpenCamID);

            System.Threading.Thread.Sleep(60);
            CameraPreview.Source = null;

            //记录要打开的镜头
            CameraHelp.OpenCamID = DevNameCbBox.SelectedIndex;

            //获取当前操作系统版本
            int nMainVersion = Environment.OSVersion.Version.Major;  //主版本
            int nSubVersion = Environment.OSVersion.Version.Minor;   //子版本

            //当副镜头未开启并且选中第二个镜头时才会设置双镜头副镜头的画面显示
            if (!CameraHelp.SlaveCamObj.OpenStatus && (DevNameCbBox.SelectedIndex == 1))
            {
                CameraHelp.SetSlaveCamShowAtMainForm(true);
            }
            else
            {
                CameraHelp.SetSlaveCamShowAtMainForm(false);
            }

            //获取设备分辨率
            CameraHelp.fun_GetVideoFormat(this);


            //发现Udisk键显示
            if (CameraHelp.CheckSupportUdiskMode(DevNameCbBox.SelectedIndex) == 1)
            {
                UdiskBt.Visibility = Visibility.Visible;
            }
            else
            {
                UdiskBt.Visibility = Visibility.Collapsed;
            }

            if (CameraHelp.CheckSupportZhanPing(DevNameCbBox.SelectedIndex) == 1)
            {
                BookBt.Visibility = Visibility.Visible;
            }
            else
            {
                BookBt.Visibility = Visibility.Collapsed;
            }

            //检测是否插入了加密狗
            if (!CameraHelp.CheckGarmevanDog())
            {
                DocumentMod.TextDirCheckBox.Visibility = Visibility.Collapsed;
            }

            //XP系统下不识别文本方向
            if (nMainVersion == 5 && nSubVersion == 1)
            {
                BooktMod.TextDirCheckBox.Visibility = Visibility.Collapsed;
                DocumentMod.TextDirCheckBox.Visibility = Visibility.Collapsed;
            }

            //是否存在身份证模块
            if (CameraHelp.IsExistIdCardModule() == 0)
            {
                if (CfgHandle.pLangusge == 0)
                {
                    CertMod.ExportExcelLabel.Visibility = Visibility.Visible;
                    CertMod.ExcelModelCbBox.Visibility = Visibility.Visible;
                }
                else
                {
                    CertMod.ExportExcelLabel.Visibility = Visibility.Hidden;
                    CertMod.ExcelModelCbBox.Visibility = Visibility.Hidden;
                }
            }
            else
            {
                CertMod.ExportExcelLabel.Visibility = Visibility.Collapsed;
                CertMod.ExcelModelCbBox.Visibility = Visibility.Collapsed;
                // The fourth entry is removed only when exactly four are present, so switching
                // cameras again does not remove more entries.
                if (CertMod.FormatCbBox.Items.Count == 4)
                {
                    CertMod.FormatCbBox.Items.RemoveAt(3);
                }
            }

            CfgHandle.WriteMessage("DevNameCbBox_SelectionChanged->end");
        }
        #endregion

        #region 切换摄像头的分辨率
        /// <summary>
        /// A change of video format only asks CameraHelp to rebuild the resolution choices for this
        /// window.
        /// </summary>
        private void VideoFormatCbBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            CfgHandle.WriteMessage("VideoFormatCbBox_SelectionChanged->start");
            CameraHelp.fun_GetCamResolution(this);
            CfgHandle.WriteMessage("VideoFormatCbBox_SelectionChanged->end");
        }
        #endregion

        #region 切换摄像头的分辨率
        /// <summary>
        /// Reopens the camera at the newly chosen resolution. It closes by
        /// DevNameCbBox.SelectedIndex rather than OpenCamID, then calls fun_OpenCamera with this
        /// window.
        /// </summary>
        public void ResolutionCbBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            CfgHandle.WriteMessage("ResolutionCbBox_SelectionChanged->start");
            CameraHelp.CloseDevice(DevNameCbBox.SelectedIndex);
            CameraHelp.fun_OpenCamera(this);
            CfgHandle.WriteMessage("ResolutionCbBox_SelectionChanged->end");
        }
        #endregion

        #region 向左旋转图片和向右旋转图片
        private void bt_rotatel_Click(object sender, RoutedEventArgs e)
        {
        }

        private void bt_rotater_Click(object sender, RoutedEventArgs e)
        {
        }
        #endregion


        #region 删除图片
        /// <summary>
        /// Handles a delete button placed inside a preview list item. ContainerFromElement walks up
        /// from the button to its ListBoxItem, whose Content is the PreviewItem. Any exception is
        /// swallowed, and the steps after it are skipped.
        /// </summary>
        private void bt_delete_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                object item = PreviewImgList.ContainerFromElement((Button)sender);
                ListBoxItem lb = (ListBoxItem)item;
                PreviewItem imgitem = (PreviewItem)lb.Content;

                var fname = imgitem.FilePath; //ChooseFilePath

                if (File.Exists(fname))
                {
                    // The name is the text after the last backslash. For "C:\out\IdCard.csv", ids
                    // is 6 and name is "IdCard.csv". With no backslash, ids is -1 and name is the
                    // whole path.
                    int ids = fname.LastIndexOf("\\");
                    var name = fname.Substring(ids + 1, fname.Length - ids - 1);

                    // The last three characters are compared case-sensitively. "a.xls" is kept on
                    // disk, but "a.XLS" and "b.xlsx", whose tail is "lsx", are deleted. A path
                    // shorter than three characters throws here and ends the handler.
                    var nm = fname.Substring(fname.Length - 3, 3);

                    if (name != "IdCard.csv" && nm != "xls")
                    {
                        File.Delete(fname);
                    }
                }

                // The list entry is removed even when the file was protected above or was already
                // missing.
                PreviewImgList.Items.Remove(imgitem);

                // Only in the OCR module is the removal mirrored into OcrHelp.ocrFileList and
                // PhotoList, matched by the exact path string.
                if (CfgHandle.iModuleType == (int)ModuleType.OCR)
                {
                    for (int i = 0; i < OcrHelp.ocrFileList.Count; i++)
                    {
                        if (OcrHelp.ocrFileList[i].FilePath == fname)
                        {
                            OcrHelp.ocrFileList.RemoveAt(i);
                        }
                    }

                    for (int i = 0; i < PhotoList.Items.Count; i++)
                    {
                        PreviewItem item2 = (PreviewItem)PhotoList.Items[i];
                        if (item2.FilePath == fname)
                        {
                            PhotoList.Items.RemoveAt(i);
                        }
                    }
                    // Called only after PhotoList may have changed in the OCR branch.
                    UpdateItemOrderText();
                }
            }
            catch (Exception)
            {
            }
        }
        #endregion

        #region 重命名相关
        /// <summary>
        /// A click on an item border while a rename is pending commits it. The flag is cleared
        /// before RenamePro so the rename runs only once.
        /// </summary>
        private void IteBorder_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (iRenameFlag)
            {
                iRenameFlag = false;
                RenamePro();
            }
        }
        /// <summary>
        /// Same rule as the item border: a click anywhere in the list commits a pending rename.
        /// </summary>
        private void PreviewImgList_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (iRenameFlag)
            {
                iRenameFlag = false;
                RenamePro();
            }
        }
        #endregion

        #region 控件战列表鼠标事件点击
        /// <summary>
        /// Opens the selected item through CfgHandle.OpenFileAndPreview, but only if its file still
        /// exists. A failure shows the full exception text.
        /// </summary>
        private void PreviewImgList_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (PreviewImgList.SelectedItems.Count > 0)
            {
                PreviewItem item = (PreviewItem)PreviewImgList.SelectedItem;
                string fname = item.FilePath;
                if (File.Exists(fname))
                {
                    try
                    {
                        CfgHandle.OpenFileAndPreview(fname);
                    }
                    catch (Exception ex)
                    {
                        System.Windows.MessageBox.Show(ex.ToString());
                    }
                }
            }
        }
        #endregion

        #region 控件战列表右键菜单
        /// <summary>
        /// Behaves like the double-click handler. The outer catch also silences a failed cast of
        /// the selected item.
        /// </summary>
        private void Menu_Open_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (PreviewImgList.SelectedItems.Count > 0)
                {
                    PreviewItem item = (PreviewItem)PreviewImgList.SelectedItem;
                    string fname = item.FilePath;
                    if (File.Exists(fname))
                    {
                        try
                        {
                            CfgHandle.OpenFileAndPreview(fname);
                        }
                        catch (Exception ex)
                        {
                            System.Windows.MessageBox.Show(ex.ToString());
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Opens the folder that holds the selected preview file. The folder is the text before the
        /// last backslash, so "D:\scan\a.pdf" opens "D:\scan". ids &gt; 0 skips paths with no
        /// backslash or with only a leading one.
        /// </summary>
        private void Menu_OpenFolder_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (PreviewImgList.SelectedItems.Count > 0)
                {
                    PreviewItem item = (PreviewItem)PreviewImgList.SelectedItem;
                    string fname = item.FilePath;
                    int ids = fname.LastIndexOf("\\");
                    if (ids > 0)
                    {
                        string path = fname.Substring(0, ids);
                        if (Directory.Exists(path))
                        {
                            CfgHandle.OpenFileAndPreview(path);
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Same folder rule as Menu_OpenFolder_Click, applied to the selection in PhotoList.
        /// </summary>
        private void PhotoMenu_OpenFolder_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (PhotoList.SelectedItems.Count > 0)
                {
                    PreviewItem item = (PreviewItem)PhotoList.SelectedItem;
                    string fname = item.FilePath;
                    int ids = fname.LastIndexOf("\\");
                    if (ids > 0)
                    {
                        string path = fname.Substring(0, ids);
                        if (Directory.Exists(path))
                        {
                            CfgHandle.OpenFileAndPreview(path);
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Selects every entry, and only when the list has items.
        /// </summary>
        private void Menu_SelecteAll_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (PreviewImgList.Items.Count > 0)
                {
                    PreviewImgList.SelectAll();
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Deletes every selected entry. Each pass takes SelectedItem, the first selected entry,
        /// and removes it, which shrinks SelectedItems until the loop ends. IdCard.csv and paths
        /// ending in "xls" stay on disk, as in bt_delete_Click. An exception stops the loop and
        /// leaves the remaining entries selected.
        /// </summary>
        private void Menu_Delete_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                while (PreviewImgList.SelectedItems.Count > 0)
                {
                    PreviewItem item = (PreviewItem)PreviewImgList.SelectedItem;
                    var fname = item.FilePath; //ChooseFilePath
                    if (File.Exists(fname))
                    {
                        int ids = fname.LastIndexOf("\\");
                        var name = fname.Substring(ids + 1, fname.Length - ids - 1);

                        var tp = fname.Substring(fname.Length - 3, 3);

                        if (name != "IdCard.csv" && tp != "xls")
                        {
                            File.Delete(fname);
                        }
                    }

                    PreviewImgList.Items.Remove(PreviewImgList.SelectedItem);

                    if (CfgHandle.iModuleType == (int)ModuleType.OCR)
                    {
                        for (int i = 0; i < OcrHelp.ocrFileList.Count; i++)
                        {
                            if (OcrHelp.ocrFileList[i].FilePath == fname)
                            {
                                OcrHelp.ocrFileList.RemoveAt(i);
                            }
                        }

                        for (int i = 0; i < PhotoList.Items.Count; i++)
                        {
                            PreviewItem item2 = (PreviewItem)PhotoList.Items[i];
                            if (item2.FilePath == fname)
                            {
                                PhotoList.Items.RemoveAt(i);
                            }
                        }
                        UpdateItemOrderText();
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        #endregion


        #region 把增量图片集合成PDF导出
        //把图片集合成PDF导出
        public void ConvertImgPdfRunPro()
        {
            // Worker-thread entry started by Menu_ConvertPDF_Click. After the 300 ms pause it runs
            // ConvertImgPdfFun on the UI thread with isOver true, which makes that method close
            // the wait dialog.
            Thread.Sleep(300);
            Dispatcher.Invoke(new PdfProDelegate(ConvertImgPdfFun), new object[] { "", true });
        }


        /// <summary>
        /// Merges the selected preview images into one new PDF in CfgHandle.FolderPath. The name
        /// comes from the pattern yyyyMMddhhmmssfff, which is year, month, day, a 12-hour hour,
        /// minutes, seconds and milliseconds. The calls run pdf_start, then pdf_addPage for each
        /// image, then pdf_end, and this order is required.
        /// </summary>
        private void ConvertImgPdfFun(string path, bool isOver)
        {
            try
            {
                if (PreviewImgList.SelectedItems.Count > 0)
                {
                    String dt = DateTime.Now.ToString("yyyyMMddhhmmssfff");
                    string outfile = CfgHandle.FolderPath + "\\" + dt + ".pdf";

                    // The native PdfHelp calls receive paths as bytes in Encoding.Default, not as
                    // .NET strings. Image paths are converted the same way below.
                    var outbyte = Encoding.Default.GetBytes(outfile);
                    PdfHelp.pdf_start(outbyte);

                    int lenpdf = 0;
                    // Pages follow the order of the SelectedItems collection, not the order in
                    // which items appear in the list.
                    for (int i = 0; i < PreviewImgList.SelectedItems.Count; i++)
                    {
                        PreviewItem item = (PreviewItem)PreviewImgList.SelectedItems[i];
                        var fname = item.FilePath;
                        if (File.Exists(fname))
                        {
                            // The extension test is case-sensitive, so "scan.PDF" would not be
                            // skipped and would be passed to pdf_addPage.
                            var nm = fname.Substring(fname.Length - 3, 3);

                            // Files ending in doc, xls, txt, pdf, ocx or lsx are skipped; only image
                            // files become pages.
                            if (nm != "doc" && nm != "xls" && nm != "txt" && nm != "pdf" && nm != "ocx" && nm != "lsx")
                            {
                                var fnamebyte = Encoding.Default.GetBytes(fname);
                                PdfHelp.pdf_addPage(fnamebyte);
                                lenpdf++;
                            }
                        }
                    }
                    // pdf_end runs even when no page was added. The output is listed only when at
                    // least one image became a page.
                    PdfHelp.pdf_end();
                    if (lenpdf > 0)
                    {
                        ShowAtList(outfile, 120, 90, true);
                    }
                }
            }
            catch (Exception)
            {
                // When isOver is true, StopWaitDialog runs a second time after this catch.
                StopWaitDialog();
            }

            if (isOver)
            {
                StopWaitDialog();
            }
        }
        #endregion


        #region 把图片集合成PDF(PRO)导出
        //把图片集合成PDF导出
        public void Menu_ConvertPDF_Click(object sender, RoutedEventArgs e)
        {
            // The wait dialog opens on the UI thread right after the worker starts. The worker's
            // 300 ms pause comes before it hands the merge back to the UI thread.
            Thread addthread = new Thread(ConvertImgPdfRunPro);
            addthread.Start();
            StartWaitDialog(4, true);
        }
        #endregion

        #region 镜头画面显示控制
        #region 图像画面显示操作
        private void CameraPreview_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // These fields are shared with the ImgPreview and CameraPreview2 handlers. A press on
            // one surface arms dragging for whichever surface receives the next move.
            isMouseDown = true;
            StartPosition = e.GetPosition(CameraPreview);
        }
        private void CameraPreview_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            isMouseDown = false;
        }
        /// <summary>
        /// Pans the main camera view by the pointer's step and clamps the result against CamCanvas.
        /// A narrower image stays fully inside the canvas, so StartX lies in [0, canvas − width]. A
        /// wider image must keep covering it, so StartX lies in [canvas − width, 0]. For a canvas
        /// of 800 and an image of 1000, StartX lies in [−200, 0]. A step of +50 from −20 gives 30,
        /// which is clamped to 0.
        /// </summary>
        private void CameraPreview_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if ((e.LeftButton == MouseButtonState.Pressed) && isMouseDown)//按住左键拖动
            {
                if (!CameraHelp.MainCamObj.OpenStatus)
                    return;

                EndPosition = e.GetPosition(CameraPreview);
                // The pointer is read relative to the preview image, which moves with StartX and
                // StartY, so its distance from the press point is the step since the last event.
                double diffX = EndPosition.X - StartPosition.X;
                double diffY = EndPosition.Y - StartPosition.Y;

                //根据鼠标的位移值调整实际显示的图像大小
                CameraHelp.pVideoShowObj.StartX += diffX;
                CameraHelp.pVideoShowObj.StartY += diffY;

                if (CameraHelp.pVideoShowObj.Width <= CamCanvas.ActualWidth)
                {
                    // The lower bound is applied first and the upper bound second. When the width
                    // equals the canvas, both bounds give 0.
                    if (CameraHelp.pVideoShowObj.StartX <= 0)
                    {
                        CameraHelp.pVideoShowObj.StartX = 0;
                    }

                    if ((CameraHelp.pVideoShowObj.StartX + CameraHelp.pVideoShowObj.Width) >= CamCanvas.ActualWidth)
                    {
                        CameraHelp.pVideoShowObj.StartX = CamCanvas.ActualWidth - CameraHelp.pVideoShowObj.Width;
                    }
                }
                else
                {
                    if (CameraHelp.pVideoShowObj.StartX >= 0)
                    {
                        CameraHelp.pVideoShowObj.StartX = 0;
                    }

                    if ((CameraHelp.pVideoShowObj.StartX + CameraHelp.pVideoShowObj.Width) <= CamCanvas.ActualWidth)
                    {
                        CameraHelp.pVideoShowObj.StartX = CamCanvas.ActualWidth - CameraHelp.pVideoShowObj.Width;
                    }
                }

                if (CameraHelp.pVideoShowObj.Height <= CamCanvas.ActualHeight)
                {
                    if (CameraHelp.pVideoShowObj.StartY <= 0)
                    {
                        CameraHelp.pVideoShowObj.StartY = 0;
                    }

                    if ((CameraHelp.pVideoShowObj.StartY + CameraHelp.pVideoShowObj.Height) >= CamCanvas.ActualHeight)
                    {
                        CameraHelp.pVideoShowObj.StartY = CamCanvas.ActualHeight - CameraHelp.pVideoShowObj.Height;
                    }
                }
                else
                {
                    if (CameraHelp.pVideoShowObj.StartY >= 0)
                    {
                        CameraHelp.pVideoShowObj.StartY = 0;
                    }

                    if ((CameraHelp.pVideoShowObj.StartY + CameraHelp.pVideoShowObj.Height) <= CamCanvas.ActualHeight)
                    {
                        CameraHelp.pVideoShowObj.StartY = CamCanvas.ActualHeight - CameraHelp.pVideoShowObj.Height;
                    }
                }

                // The new offsets reach the screen only through this call.
                CameraHelp.Display_SetPosition(this);
            }
        }

        /// <summary>
        /// Zooms the main camera view. With the usual wheel delta of 120 per notch, ShowScale moves
        /// by 0.8 per notch. The result is clamped to at most 600 and then to at least BestScale.
        /// If BestScale exceeds 600, BestScale wins because it is checked last.
        /// </summary>
        private void CameraPreview_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (!CameraHelp.MainCamObj.OpenStatus)
                return;

            double diff = e.Delta / 150.0;

            CameraHelp.pVideoShowObj.ShowScale += diff;

            if (CameraHelp.pVideoShowObj.ShowScale > 600)
            {
                CameraHelp.pVideoShowObj.ShowScale = 600;
            }

            if (CameraHelp.pVideoShowObj.ShowScale < CameraHelp.pVideoShowObj.BestScale)
            {
                CameraHelp.pVideoShowObj.ShowScale = CameraHelp.pVideoShowObj.BestScale;
            }

            CameraHelp.Display_Zoom(this);
        }
        #endregion

        #region 图像裁切画面显示操作
        /// <summary>
        /// Same press handling as the camera preview, with the position taken relative to
        /// ImgPreview.
        /// </summary>
        private void ImgPreview_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            isMouseDown = true;
            StartPosition = e.GetPosition(ImgPreview);
        }
        private void ImgPreview_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            isMouseDown = false;
        }
        /// <summary>
        /// Pans the image in the document module and the OCR text module with the same pointer
        /// step. It acts if either module has an image open. Both modules are clamped against
        /// CamCanvas by the same rules as the camera view, and each applies its own position.
        /// </summary>
        private void ImgPreview_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if ((e.LeftButton == MouseButtonState.Pressed) && isMouseDown)//按住左键拖动
            {
                if (!OcrMod.isOpenImage && !OcrTextMod.isOpenImage)
                    return;

                EndPosition = e.GetPosition(ImgPreview);
                double diffX = EndPosition.X - StartPosition.X;
                double diffY = EndPosition.Y - StartPosition.Y;

                //文档模块mod
                //根据鼠标的位移值调整实际显示的图像大小
                OcrMod.pImgShowStartX += diffX;
                OcrMod.pImgShowStartY += diffY;

                if (OcrMod.pImgShowWidth <= CamCanvas.ActualWidth)
                {
                    if (OcrMod.pImgShowStartX <= 0)
                    {
                        OcrMod.pImgShowStartX = 0;
                    }

                    if ((OcrMod.pImgShowStartX + OcrMod.pImgShowWidth) >= CamCanvas.ActualWidth)
                    {
                        OcrMod.pImgShowStartX = CamCanvas.ActualWidth - OcrMod.pImgShowWidth;
                    }
                }
                else
                {
                    if (OcrMod.pImgShowStartX >= 0)
                    {
                        OcrMod.pImgShowStartX = 0;
                    }

                    if ((OcrMod.pImgShowStartX + OcrMod.pImgShowWidth) <= CamCanvas.ActualWidth)
                    {
                        OcrMod.pImgShowStartX = CamCanvas.ActualWidth - OcrMod.pImgShowWidth;
                    }
                }

                if (OcrMod.pImgShowHeight <= CamCanvas.ActualHeight)
                {
                    if (OcrMod.pImgShowStartY <= 0)
                    {
                        OcrMod.pImgShowStartY = 0;
                    }

                    if ((OcrMod.pImgShowStartY + OcrMod.pImgShowHeight) >= CamCanvas.ActualHeight)
                    {
                        OcrMod.pImgShowStartY = CamCanvas.ActualHeight - OcrMod.pImgShowHeight;
                    }
                }
                else
                {
                    if (OcrMod.pImgShowStartY >= 0)
                    {
                        OcrMod.pImgShowStartY = 0;
                    }

                    if ((OcrMod.pImgShowStartY + OcrMod.pImgShowHeight) <= CamCanvas.ActualHeight)
                    {
                        OcrMod.pImgShowStartY = CamCanvas.ActualHeight - OcrMod.pImgShowHeight;
                    }
                }

                OcrMod.Img_SetPosition(this);

                //文字识别mod
                //根据鼠标的位移值调整实际显示的图像大小
                EndPosition = e.GetPosition(ImgPreview);
                diffX = EndPosition.X - StartPosition.X;
                diffY = EndPosition.Y - StartPosition.Y;
                OcrTextMod.pImgShowStartX += diffX;
                OcrTextMod.pImgShowStartY += diffY;

                if (OcrTextMod.pImgShowWidth <= CamCanvas.ActualWidth)
                {
                    if (OcrTextMod.pImgShowStartX <= 0)
                    {
                        OcrTextMod.pImgShowStartX = 0;
                    }

                    if ((OcrTextMod.pImgShowStartX + OcrTextMod.pImgShowWidth) >= CamCanvas.ActualWidth)
                    {
                        OcrTextMod.pImgShowStartX = CamCanvas.ActualWidth - OcrTextMod.pImgShowWidth;
                    }
                }
                else
                {
                    if (OcrTextMod.pImgShowStartX >= 0)
                    {
                        OcrTextMod.pImgShowStartX = 0;
                    }

                    if ((OcrTextMod.pImgShowStartX + OcrTextMod.pImgShowWidth) <= CamCanvas.ActualWidth)
                    {
                        OcrTextMod.pImgShowStartX = CamCanvas.ActualWidth - OcrTextMod.pImgShowWidth;
                    }
                }

                if (OcrTextMod.pImgShowHeight <= CamCanvas.ActualHeight)
                {
                    if (OcrTextMod.pImgShowStartY <= 0)
                    {
                        OcrTextMod.pImgShowStartY = 0;
                    }

                    if ((OcrTextMod.pImgShowStartY + OcrTextMod.pImgShowHeight) >= CamCanvas.ActualHeight)
                    {
                        OcrTextMod.pImgShowStartY = CamCanvas.ActualHeight - OcrTextMod.pImgShowHeight;
                    }
                }
                else
                {
                    if (OcrTextMod.pImgShowStartY >= 0)
                    {
                        OcrTextMod.pImgShowStartY = 0;
                    }

                    if ((OcrTextMod.pImgShowStartY + OcrTextMod.pImgShowHeight) <= CamCanvas.ActualHeight)
                    {
                        OcrTextMod.pImgShowStartY = CamCanvas.ActualHeight - OcrTextMod.pImgShowHeight;
                    }
                }

                OcrTextMod.Img_SetPosition(this);


            }
        }
        /// <summary>
        /// Zooms both image modules by e.Delta / 2000, which is 0.06 per notch for a wheel delta of
        /// 120. Each scale is clamped to at most 6 and then to at least that module's BestScale.
        /// </summary>
        private void ImgPreview_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (!OcrMod.isOpenImage && !OcrTextMod.isOpenImage)
                return;

            //文档模块mod
            double diff = e.Delta / 2000.0;

            OcrMod.pImgShowScale += diff;

            if (OcrMod.pImgShowScale > 6)
            {
                OcrMod.pImgShowScale = 6;
            }

            if (OcrMod.pImgShowScale < OcrMod.BestScale)
            {
                OcrMod.pImgShowScale = OcrMod.BestScale;
            }

            OcrMod.Img_Zoom(this);

            //文字识别mod
            diff = e.Delta / 2000.0;

            OcrTextMod.pImgShowScale += diff;

            if (OcrTextMod.pImgShowScale > 6)
            {
                OcrTextMod.pImgShowScale = 6;
            }

            if (OcrTextMod.pImgShowScale < OcrTextMod.BestScale)
            {
                OcrTextMod.pImgShowScale = OcrTextMod.BestScale;
            }

            OcrTextMod.Img_Zoom(this);
        }
        #endregion

        #region 副镜头图像画面显示操作
        //副镜头
        private void CameraPreview2_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Same press handling, with the position taken relative to the slave camera preview.
            isMouseDown = true;
            StartPosition = e.GetPosition(CameraPreview2);
        }

        private void CameraPreview2_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            isMouseDown = false;
        }
        /// <summary>
        /// Pans the slave camera view within the main view's rectangle, not within the canvas. With
        /// a main view at StartX 0 and width 800 and a slave view of width 200, the slave StartX
        /// stays in [0, 600]. Vertical movement follows the same rule.
        /// </summary>
        private void CameraPreview2_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if ((e.LeftButton == MouseButtonState.Pressed) && isMouseDown)//按住左键拖动
            {
                if (!CameraHelp.SlaveCamObj.OpenStatus)
                    return;

                EndPosition = e.GetPosition(CameraPreview2);
                double diffX = EndPosition.X - StartPosition.X;
                double diffY = EndPosition.Y - StartPosition.Y;

                //根据鼠标的位移值调整实际显示的图像大小
                CameraHelp.pSlaveVideoShowObj.StartX += diffX;
                CameraHelp.pSlaveVideoShowObj.StartY += diffY;

                if (CameraHelp.pSlaveVideoShowObj.StartX < CameraHelp.pVideoShowObj.StartX)
                {
                    CameraHelp.pSlaveVideoShowObj.StartX = CameraHelp.pVideoShowObj.StartX;
                }
                if (CameraHelp.pSlaveVideoShowObj.StartY < CameraHelp.pVideoShowObj.StartY)
                {
                    CameraHelp.pSlaveVideoShowObj.StartY = CameraHelp.pVideoShowObj.StartY;
                }
                // The right and bottom bounds are applied after the left and top ones. If the
                // slave view is larger than the main view, these later bounds decide its position.
                if ((CameraHelp.pSlaveVideoShowObj.StartX + CameraHelp.pSlaveVideoShowObj.Width) > (CameraHelp.pVideoShowObj.StartX + CameraHelp.pVideoShowObj.Width))
                {
                    CameraHelp.pSlaveVideoShowObj.StartX = (CameraHelp.pVideoShowObj.StartX + CameraHelp.pVideoShowObj.Width) - CameraHelp.pSlaveVideoShowObj.Width;
                }
                if ((CameraHelp.pSlaveVideoShowObj.StartY + CameraHelp.pSlaveVideoShowObj.Height) > (CameraHelp.pVideoShowObj.StartY + CameraHelp.pVideoShowObj.Height))
                {
                    CameraHelp.pSlaveVideoShowObj.StartY = (CameraHelp.pVideoShowObj.StartY + CameraHelp.pVideoShowObj.Height) - CameraHelp.pSlaveVideoShowObj.Height;
                }

                // The clamped slave offsets are applied through CameraHelp for this window.
                CameraHelp.Display_SetSlavePosition(this);
            }
        }
        #endregion
        #endregion
    }
}
