/*
 * Handles the right-click menu of the preview list, inserting a camera capture into the photo
 * list, and managing the photo list: importing, deleting, select-all and moving items up. OCR
 * conversions and captures go through CameraHelp with paths encoded as byte arrays, and the output
 * file is then added to a list through ShowAtList. Most handlers choose behaviour from
 * CfgHandle.iModuleType and read or toggle that module's SelectAllFlag. Importing fills
 * AddFileList on the UI thread, then a worker thread marshals each path back through the
 * Dispatcher. Rows are reached by searching each list item's visual tree for a named element.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Drawing;
using System.Threading;
using System.IO;
using System.Management;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using Microsoft.Win32;
using System.Windows.Media;
using System.Windows.Interop;
using MySql.Data.MySqlClient;
using Aliyun.OSS;
using Aliyun.OSS.Common;
using comet.WaitDialog;
using System.Windows.Threading;
using comet.Msgbox;
using System.Windows.Media.Animation;
using comet.ProcessDialog;
using comet.Enums;

namespace comet
{
    public partial class MainWindow : Window
    {
        #region 菜单栏移动到图片上右键功能块
        //转文字
        private void Menu_ConvertText_Click(object sender, RoutedEventArgs e)
        {

          
                // The conversion runs on the UI thread 200 ms after the click, not inside the
                // click handler itself. The first tick stops the timer, so the body runs once.
                System.Windows.Threading.DispatcherTimer timer = new System.Windows.Threading.DispatcherTimer();
                timer.Interval = new TimeSpan(0, 0, 0, 0, 200);
                timer.Tick += delegate
                {
                    timer.Stop();

                    try
                    {
                        if (PreviewImgList.SelectedItems.Count > 0)
                        {
                            // The stamp runs from year to milliseconds, so two conversions in the
                            // same millisecond would get the same .txt path in
                            // CfgHandle.FolderPath.
                            string convertTime = DateTime.Now.ToString("yyyyMMddhhmmssfff");
                            string txtSavepath = CfgHandle.FolderPath + "\\" + convertTime + ".txt";

                            //处理其他文件
                            List<string> imgList = new List<string> { };
                            // Only selected items whose file still exists are kept, and files
                            // ending in doc, xls, txt or pdf are skipped. The type test looks at
                            // the last three characters only, so "scan.jpeg" (ending "peg") is
                            // kept as an image.
                            for (int i = 0; i < PreviewImgList.SelectedItems.Count; i++)
                            {
                                PreviewItem selectedItem = (PreviewItem)(PreviewImgList.SelectedItems[i]);
                                string srcpath = selectedItem.FilePath;
                                if (File.Exists(srcpath))
                                {
                                    string filetype1 = srcpath.Substring(srcpath.Length - 3, 3);
                                    if (filetype1 != "doc" && filetype1 != "xls" && filetype1 != "txt" && filetype1 != "pdf")
                                    {
                                        imgList.Add(srcpath);
                                    }
                                }
                            }
                            // If no selected item is an image, nothing happens and no file is
                            // made.
                            if (imgList.Count > 0)
                            {
                                string languageStr = CfgHandle.GetModule_OcrLanguage(this);  //获取语言参数
                                // An empty language string means the OCR language could not be
                                // found; tip 14 is shown and no recognition starts.
                                if (languageStr == "")
                                {
                                    MsgDialog msgDialog = new MsgDialog(null);  //丢失语言包
                                    msgDialog.TipsIndex = 14;
                                    msgDialog.ShowDialog();
                                    return;
                                }

                                // All image paths go to the recognizer as one comma-joined string,
                                // e.g. "a.jpg,b.png". Encoding.Default is the system ANSI code
                                // page on .NET Framework, so paths and the language code are sent
                                // in that encoding.
                                string pathString = string.Join(",", imgList.ToArray());
                                byte[] UTF8file = Encoding.Default.GetBytes(pathString);
                                byte[] UTF8TXT = System.Text.Encoding.Default.GetBytes(txtSavepath);
                                byte[] UTF8code = Encoding.Default.GetBytes(languageStr);
                                // The images are queued first; OcrRecogMultiFile then recognises
                                // them with the language code and writes to the given output path.
                                CameraHelp.OcrAddImageFile(UTF8file);
                                CameraHelp.OcrRecogMultiFile(UTF8code, UTF8TXT);

                                // The flag is set before the modal ProcessDlg opens. ShowDialog
                                // blocks until the dialog closes, so the output file is added to
                                // the list only afterwards.
                                OcrModule.iProDiaFlag = true;
                                iProcessDialogex = new ProcessDlg();
                                iProcessDialogex.Owner = this;
                                iProcessDialogex.ShowDialog();
                                // Any exception anywhere in this tick is caught and dropped, so a
                                // failed conversion gives no message.
                                ShowAtList(txtSavepath, 120, 90, true);
                            }
                        }
                    }
                    catch (Exception a)
                    {

                    }
                };
                timer.Start();
            

        }
        //转Word
        private void Menu_ConvertWord_Click(object sender, RoutedEventArgs e)
        {

           
                // Same one-shot 200 ms flow as the text conversion. The only difference is the
                // .doc output path given to OcrRecogMultiFile and then to ShowAtList.
                System.Windows.Threading.DispatcherTimer timer = new System.Windows.Threading.DispatcherTimer();
                timer.Interval = new TimeSpan(0, 0, 0, 0, 200);
                timer.Tick += delegate
                {
                    timer.Stop();

                    try
                    {
                        if (PreviewImgList.SelectedItems.Count > 0)
                        {
                            string convertTime = DateTime.Now.ToString("yyyyMMddhhmmssfff");
                            string wordSavepath = CfgHandle.FolderPath + "\\" + convertTime + ".doc";

                            //处理其他文件
                            List<string> imgList = new List<string> { };
                            // Items are filtered as in the text conversion: the file must exist
                            // and its last three characters must not be doc, xls, txt or pdf.
                            for (int i = 0; i < PreviewImgList.SelectedItems.Count; i++)
                            {
                                PreviewItem selectedItem = (PreviewItem)(PreviewImgList.SelectedItems[i]);
                                string srcpath = selectedItem.FilePath;
                                if (File.Exists(srcpath))
                                {
                                    string filetype1 = srcpath.Substring(srcpath.Length - 3, 3);
                                    if (filetype1 != "doc" && filetype1 != "xls" && filetype1 != "txt" && filetype1 != "pdf")
                                    {
                                        imgList.Add(srcpath);
                                    }
                                }
                            }
                            if (imgList.Count > 0)
                            {
                                string languageStr = CfgHandle.GetModule_OcrLanguage(this);  //获取语言参数
                                if (languageStr == "")
                                {
                                    MsgDialog msgDialog = new MsgDialog(null);  //丢失语言包
                                    msgDialog.TipsIndex = 14;
                                    msgDialog.ShowDialog();
                                    return;
                                }

                                string pathString = string.Join(",", imgList.ToArray());
                                byte[] UTF8file = Encoding.Default.GetBytes(pathString);
                                byte[] UTF8DOC = System.Text.Encoding.Default.GetBytes(wordSavepath);
                                byte[] UTF8code = Encoding.Default.GetBytes(languageStr);
                                // The call order is the same here: queue the images, then
                                // recognise into wordSavepath, then show the progress dialog.
                                CameraHelp.OcrAddImageFile(UTF8file);
                                CameraHelp.OcrRecogMultiFile(UTF8code, UTF8DOC);

                                OcrModule.iProDiaFlag = true;
                                iProcessDialogex = new ProcessDlg();
                                iProcessDialogex.Owner = this;
                                iProcessDialogex.ShowDialog();
                                ShowAtList(wordSavepath, 120, 90, true);
                            }
                        }
                    }
                    catch (Exception a)
                    {

                    }
                };
                timer.Start();
           

        }
        //转表格
        private void Menu_ConvertExcel_Click(object sender, RoutedEventArgs e)
        {

            
                // Same one-shot 200 ms flow again, with a .xls output path.
                System.Windows.Threading.DispatcherTimer timer = new System.Windows.Threading.DispatcherTimer();
                timer.Interval = new TimeSpan(0, 0, 0, 0, 200);
                timer.Tick += delegate
                {
                    timer.Stop();

                    try
                    {
                        if (PreviewImgList.SelectedItems.Count > 0)
                        {
                            string convertTime = DateTime.Now.ToString("yyyyMMddhhmmssfff");
                            string excelSavepath = CfgHandle.FolderPath + "\\" + convertTime + ".xls";

                            //处理其他文件
                            List<string> imgList = new List<string> { };
                            // The file filter is the same three-character test, so an existing
                            // .xls in the selection is not sent to OCR.
                            for (int i = 0; i < PreviewImgList.SelectedItems.Count; i++)
                            {
                                PreviewItem selectedItem = (PreviewItem)(PreviewImgList.SelectedItems[i]);
                                string srcpath = selectedItem.FilePath;
                                if (File.Exists(srcpath))
                                {
                                    string filetype1 = srcpath.Substring(srcpath.Length - 3, 3);
                                    if (filetype1 != "doc" && filetype1 != "xls" && filetype1 != "txt" && filetype1 != "pdf")
                                    {
                                        imgList.Add(srcpath);
                                    }
                                }
                            }
                            if (imgList.Count > 0)
                            {
                                string languageStr = CfgHandle.GetModule_OcrLanguage(this);  //获取语言参数
                                if (languageStr == "")
                                {
                                    MsgDialog msgDialog = new MsgDialog(null);  //丢失语言包
                                    msgDialog.TipsIndex = 14;
                                    msgDialog.ShowDialog();
                                    return;
                                }

                                string pathString = string.Join(",", imgList.ToArray());
                                byte[] UTF8file = Encoding.Default.GetBytes(pathString);
                                byte[] UTF8excel = System.Text.Encoding.Default.GetBytes(excelSavepath);
                                byte[] UTF8code = Encoding.Default.GetBytes(languageStr);
                                // The images are queued and recognised into excelSavepath; the
                                // result is added to the list after ProcessDlg closes.
                                CameraHelp.OcrAddImageFile(UTF8file);
                                CameraHelp.OcrRecogMultiFile(UTF8code, UTF8excel);

                                OcrModule.iProDiaFlag = true;
                                iProcessDialogex = new ProcessDlg();
                                iProcessDialogex.Owner = this;
                                iProcessDialogex.ShowDialog();
                                ShowAtList(excelSavepath, 120, 90, true);
                            }
                        }
                    }
                    catch (Exception a)
                    {

                    }
                };
                timer.Start();
          
        }
        //复制
        private void Menu_Copy_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (PreviewImgList.SelectedItems.Count > 0)
                {
                    // The collection grows over the loop and the clipboard is reset on each
                    // existing file. In the end it holds every selected path that exists. If none
                    // exist, the clipboard is left as it was.
                    System.Collections.Specialized.StringCollection strCol = new System.Collections.Specialized.StringCollection();
                    for (int i = 0; i < PreviewImgList.SelectedItems.Count; i++)
                    {
                        PreviewItem selectedItem = (PreviewItem)(PreviewImgList.SelectedItems[i]);
                        string srcpath = selectedItem.FilePath;
                        if (File.Exists(srcpath))
                        {
                            strCol.Add(srcpath);
                            System.Windows.Clipboard.SetFileDropList(strCol);
                        }
                    }
                }
            }
            catch(Exception a)
            {

            }

        }

        /// <summary>
        /// Commits a rename typed into the selected row's RenameTexBox. Only SelectedItem is
        /// renamed, even when several items are selected.
        /// </summary>
        private void RenamePro()
        {
            if (PreviewImgList.SelectedItems.Count <= 0)
            {
                return;
            }
            try
            {
                PreviewItem selectedItem = (PreviewItem)(PreviewImgList.SelectedItem);
                //获取源文件名、路径
                string srcpath = selectedItem.FilePath;
                // For "C:\scan\a.jpg" this gives pathStr "C:\scan\" and srctype ".jpg". The type
                // is the last four characters, so the dot is kept for three-letter extensions
                // only.
                int pathIndex = srcpath.LastIndexOf("\\");
                string pathStr = srcpath.Substring(0, pathIndex + 1);
                string srctype = srcpath.Substring(srcpath.Length - 4, 4);
                ListBoxItem myListBoxItem = (ListBoxItem)(PreviewImgList.ItemContainerGenerator.ContainerFromItem(PreviewImgList.SelectedItem));
                // The TextBox is found in the row's generated container. This needs the row to be
                // realised, or the lookup fails and the catch block runs.
                TextBox RenameTexBox = FindFirstVisualChild2<TextBox>(myListBoxItem, "RenameTexBox");
                //获取Textbox里输入文字
                if (RenameTexBox.Text == "")
                {
                    RenameTexBox.Visibility = System.Windows.Visibility.Hidden;
                    return;
                }
                // The typed text goes through CfgHandle.SpecialCode before it becomes the new base
                // name, and the original extension is added back.
                string RenameStr = CfgHandle.SpecialCode(RenameTexBox.Text);
                string destpath = pathStr + RenameStr + srctype;//组合成新文件名
                System.IO.FileInfo MyFileInfo = new System.IO.FileInfo(srcpath);//创建文件
                // FileInfo.MoveTo throws if destinationpath already exists or the source is
                // locked. The catch then only hides the box, so the file, label and FilePath stay
                // unchanged.
                MyFileInfo.MoveTo(destpath);//文件移动

                TextBlock NameTextBlock = FindFirstVisualChild2<TextBlock>(myListBoxItem, "NameTextBlock");
                // The label and FilePath are updated only after the move succeeds, so the item
                // keeps pointing at a real file.
                NameTextBlock.Text = RenameStr + srctype;
                RenameTexBox.Visibility = System.Windows.Visibility.Hidden;
                selectedItem.FilePath = destpath;
            }
            catch(Exception a)
            {
                // The failure path finds the box again and hides it, so the row leaves edit mode
                // however the rename ended.
                ListBoxItem myListBoxItem = (ListBoxItem)(PreviewImgList.ItemContainerGenerator.ContainerFromItem(PreviewImgList.SelectedItem));
                TextBox RenameTexBox = FindFirstVisualChild2<TextBox>(myListBoxItem, "RenameTexBox");
                RenameTexBox.Visibility = System.Windows.Visibility.Hidden;
            }

        }

        //重命名
        private void Menu_Rename_Click(object sender, RoutedEventArgs e)
        {
            // Starts a rename: the selected row's hidden TextBox is shown and focused, and
            // iRenameFlag is set. The entered text is applied by RenamePro.
            if (PreviewImgList.SelectedItems.Count <= 0)
            {
                return;
            }
            ListBoxItem myListBoxItem = (ListBoxItem)(PreviewImgList.ItemContainerGenerator.ContainerFromItem(PreviewImgList.SelectedItem));
            TextBox RenameTexBox = FindFirstVisualChild2<TextBox>(myListBoxItem, "RenameTexBox");
            RenameTexBox.Visibility = System.Windows.Visibility.Visible;
            RenameTexBox.Focus();
            iRenameFlag = true;

        }

        //打印
        private void Menu_Print_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // If nothing is selected, SelectedItem is null and the cast gives a null, so the
                // FilePath read throws and the catch ignores it.
                PreviewItem previewItem = (PreviewItem)PreviewImgList.SelectedItem;
                string selectedPath = previewItem.FilePath;
                if (!File.Exists(selectedPath))
                    return;
                // Only a name ending in "pdf" goes to PrintPDF; every other existing file,
                // whatever its type, goes to PrintImage.
                string filetype = selectedPath.Substring(selectedPath.Length - 3, 3);
                if (filetype != "pdf")
                {
                    PrintImage(selectedPath);

                }
                else
                {
                    PrintPDF(selectedPath);

                }
            }
            catch(Exception a)
            {

            }
            



        }

        //属性
        private void Menu_Propertie_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (PreviewImgList.SelectedItems.Count > 0)
                {
                    // The dialog is opened only for the first selected item, and only if its file
                    // exists.
                    PreviewItem selectedItem = (PreviewItem)(PreviewImgList.SelectedItem);
                    string srcpath = selectedItem.FilePath;
                    if (File.Exists(srcpath))
                    {
                        FilePropertie.ShowFileProperties(srcpath);
                    }
                }
            }
            catch(Exception a)
            {

            }

        }

        //插入图片
        private void PhotoMenu_InsertImg_Click(object sender, RoutedEventArgs e)
        {
            // A capture is refused while the camera is closed, before four frames have arrived, or
            // while a wait dialog is open. All three return silently.
            if (!CameraHelp.MainCamObj.OpenStatus)
                return;
            if (CameraHelp.FrameCount < 4)
                return;
            if (iWaitDialogEx != null)
                return;
            // CfgHandle.CheckFolderPathIsExists is called before any capture path is built.
            CfgHandle.CheckFolderPathIsExists();
            //判断其他配置页面是否被打开过
            if (CfgHandle.pOtherSetWindowHaveRun)
            {
                // An empty DPI box falls back to 300 before being parsed. Any other text that is
                // not a number keeps the last DPI.
                if (iOtherSetWindow.DpiTexBox.Text == "")
                {
                    iOtherSetWindow.DpiTexBox.Text = "300";
                }
                if (int.TryParse(iOtherSetWindow.DpiTexBox.Text, out int dpi))
                {
                    CfgHandle.DpiValue = dpi;
                }
            }
            // CfgHandle.DpiValue is passed for both of the last two SetDpi arguments, together
            // with the device index and DpiType.
            CameraHelp.SetDpi(DevNameCbBox.SelectedIndex, CfgHandle.DpiType, CfgHandle.DpiValue, CfgHandle.DpiValue);
            //手动裁切
            if (CfgHandle.GetModule_IsManualCut())
            {
                // In manual-cut mode the marked rectangle is in window pixels. It must be larger
                // than 1 x 1, otherwise tip 7 is shown and nothing is captured.
                System.Windows.Rect pVideoWindowRect1 = ManualCutMark.GetIndicatorRegion();
                if (pVideoWindowRect1.Width > 1 && pVideoWindowRect1.Height > 1)
                {
                    // Window coordinates are turned into image coordinates by removing the video's
                    // display offset and undoing the display scale. For example, Left 150, StartX
                    // 50 and ShowScale 50 give (150 - 50) * 100 / 50 = 200.
                    double TL_X = (pVideoWindowRect1.Left - CameraHelp.pVideoShowObj.StartX) * 100.0 / CameraHelp.pVideoShowObj.ShowScale;
                    double TL_Y = (pVideoWindowRect1.Top - CameraHelp.pVideoShowObj.StartY) * 100.0 / CameraHelp.pVideoShowObj.ShowScale;
                    // The bottom-right corner is the top-left plus the scaled size. A width of 100
                    // at ShowScale 50 adds 200, so with the example above BR_X = 400.
                    double BR_X = TL_X + (pVideoWindowRect1.Width) * 100.0 / CameraHelp.pVideoShowObj.ShowScale;
                    double BR_Y = TL_Y + (pVideoWindowRect1.Height) * 100.0 / CameraHelp.pVideoShowObj.ShowScale;
                    CameraHelp.SetManualCutRect(TL_X, TL_Y, BR_X, BR_Y);


                }
                else
                {
                    MsgDialog msgDialog = new MsgDialog(null);
                    msgDialog.TipsIndex = 7;
                    msgDialog.ShowDialog();
                    return;
                }
            }
            // The insertion state is set before capturing. No selection (SelectedIndex -1) is
            // clamped to position 0.
            isInsertImage = true;
            InsertPosition = PhotoList.SelectedIndex;
            if (InsertPosition < 0)
            {
                InsertPosition = 0;
            }
            // In Document mode with cut type 3, capture goes to MultiCutCapture with an emptied
            // MultiCutPathList, and none of the single-shot code below runs.
            if ((CfgHandle.iModuleType == (int)ModuleType.Document) && (CfgHandle.DocumentParmObj.CutType == 3))
            {
                MultiCutPathList.Clear();
                MultiCutCapture();
            }
            else
            {
                int CamId = DevNameCbBox.SelectedIndex;
                int CheckFlag = -1;
                string QrValue = "";
                string CameraPath = "";
                string FileNameTxt = "";
                // GetModule_CapturePath returns the formatted save path. Through the ref arguments
                // it also fills a QR value, a camera path and a file name text, each of which may
                // stay empty.
                string SaveCapturePath = CfgHandle.GetModule_CapturePath(this, ref  QrValue, ref  CameraPath, ref  FileNameTxt);  //带格式的
                // A special character in either the save path or the QR value stops the capture
                // with tip 8 before the camera is called.
                if (PathContainSpecialChar(SaveCapturePath) || PathContainSpecialChar(QrValue))
                {
                    MsgDialog msgDialog = new MsgDialog(null);
                    msgDialog.TipsIndex = 8;
                    msgDialog.ShowDialog();
                    return;
                }
                // SetZhanPingPath is called only when a camera path or file name text was
                // produced. Both are sent as ANSI bytes.
                if ((CameraPath != "") || (FileNameTxt != ""))
                {
                    byte[] CameraNameArr = Encoding.Default.GetBytes(CameraPath);
                    byte[] FileNameArr = Encoding.Default.GetBytes(FileNameTxt);
                    CameraHelp.SetZhanPingPath(CameraNameArr, FileNameArr);
                }
                // With no QR value, the capture is written to SaveCapturePath. With a QR value,
                // the QR value itself is passed as the capture path.
                if (QrValue == "")
                {
                    byte[] UTF8file = Encoding.Default.GetBytes(SaveCapturePath);
                    string FileType = SaveCapturePath.Substring(SaveCapturePath.Length - 3, 3);
                    // When the path ends in "xls", CapturePhoto is not called here. The flow still
                    // goes on to CheckStillDevice and ShowAtList with that path.
                    if (FileType != "xls")
                    {
                        CheckFlag = CameraHelp.CapturePhoto(CamId, UTF8file);
                        // A nonzero result is a failure: CfgHandle.NumberToBack is called, tip 2
                        // is shown, and the item is not added.
                        if (CheckFlag != 0)
                        {
                            CfgHandle.NumberToBack(this);
                            MsgDialog msgDialog = new MsgDialog(null);
                            msgDialog.TipsIndex = 2;
                            msgDialog.ShowDialog();
                            return;
                        }
                        else
                        {
                            CfgHandle.PlaySound();
                        }
                    }
                }
                else
                {
                    byte[] QrValueArr = Encoding.Default.GetBytes(QrValue);
                    // The QR branch uses the same result rule as the path branch: 0 plays the
                    // capture sound, and anything else runs NumberToBack and tip 2.
                    CheckFlag = CameraHelp.CapturePhoto(CamId, QrValueArr);
                    if (CheckFlag != 0)
                    {
                        CfgHandle.NumberToBack(this);
                        MsgDialog msgDialog = new MsgDialog(null);
                        msgDialog.TipsIndex = 2;
                        msgDialog.ShowDialog();
                        return;
                    }
                    else
                    {
                        CfgHandle.PlaySound();
                    }
                }

                // When the still-device check returns 1, a wait dialog (mode 0) is started and the
                // method returns. The list is not updated here in that case.
                int check1 = CameraHelp.CheckStillDevice(CamId);
                //识别静态相机拍照是否成功,成功是1
                if (check1 == 1)
                {
                    StartWaitDialog(0, true);
                    return;
                }

                // The list gets the path that was actually passed to CapturePhoto: the save path,
                // or the QR value.
                if (QrValue == "")
                {
                    ShowAtList(SaveCapturePath, 120, 90, true);
                }
                else
                {
                    ShowAtList(QrValue, 120, 90, true);
                }
                // The order labels are refreshed on a 30 ms timer because the new list item's
                // container is not generated yet at this point. The timer stops after its first
                // tick.
                System.Windows.Threading.DispatcherTimer timer = new System.Windows.Threading.DispatcherTimer();
                timer.Interval = new TimeSpan(0, 0, 0, 0, 30);
                timer.Tick += delegate
                {
                    timer.Stop();
                    UpdateItemOrderText();
                };
                timer.Start();
            }

        }

        //邮件
        private void Menu_Mail_Click(object sender, RoutedEventArgs e)
        {

            // Each click creates a new modeless MailModule owned by this window. The previous
            // instance in iMailWidow is replaced, not reused.
            iMailWidow = new MailModule();
            iMailWidow.Owner = this;
            iMailWidow.Show();
        }

        //影像编辑
        private void Menu_Edit_Click(object sender, RoutedEventArgs e)
        {
            // The EditModule is created before any check, even when it ends up not shown.
            iEditModule = new EditModule();

            try
            {
                PreviewItem selectedItem = (PreviewItem)PreviewImgList.SelectedItem;
                string selectedPath = selectedItem.FilePath;
                if (!File.Exists(selectedPath))
                    return;

                // Path.GetExtension keeps the original letter case, so only lowercase .jpg, .png,
                // .bmp and .tif open in the editor. ".JPG" and any other type go to
                // CfgHandle.OpenFileAndPreview.
                if (Path.GetExtension(selectedPath) == ".jpg" || Path.GetExtension(selectedPath) == ".png" || Path.GetExtension(selectedPath) == ".bmp" || Path.GetExtension(selectedPath) == ".tif")
                {
                    iEditModule.Owner = this;
                    iEditModule.Show();
                    iEditModule.toOpenImageAndShow(selectedPath, iEditModule);
                }
                else
                {
                    CfgHandle.OpenFileAndPreview(selectedPath);
                }
            }
            catch (Exception a)
            {
                // Unlike the other menu handlers, errors here are shown to the user as the full
                // exception text.
                System.Windows.MessageBox.Show(a.ToString());
            }
        }

        #endregion
        #region 其他函数

        /// <summary>
        /// Collects every descendant of type T whose Name equals childName, depth-first. When an
        /// element matches, its own children are not searched. The result is an empty list, never
        /// null, when nothing matches.
        /// </summary>
        public List<T> FindFirstVisualChild<T>(DependencyObject obj, string childName) where T : DependencyObject
        {
            List<T> mylist1 = new List<T>();
            for (int i = 0; i < System.Windows.Media.VisualTreeHelper.GetChildrenCount(obj); i++)
            {
                var child = System.Windows.Media.VisualTreeHelper.GetChild(obj, i);

                // The name is read through GetValue(FrameworkElement.NameProperty).ToString(), so
                // the element must have a Name value.
                if (child != null && child is T && ((T)child).GetValue(FrameworkElement.NameProperty).ToString() == childName)
                {
                    mylist1.Add((T)child);
                }
                else
                {
                    List<T> childOfChild = FindFirstVisualChild<T>(child, childName);
                    if (childOfChild != null && childOfChild.Count > 0)
                    {
                        foreach (T cc in childOfChild)
                        {
                            mylist1.Add(cc);
                        }

                    }
                }
            }

            return mylist1;
        }

        /// <summary>
        /// Returns the first match in depth-first order: a parent's children in index order, each
        /// child's subtree searched before its next sibling. Returns null if nothing matches. The
        /// callers in this file use the result without a null check.
        /// </summary>
        public T FindFirstVisualChild2<T>(DependencyObject obj, string childName) where T : DependencyObject
        {
            for (int i = 0; i < System.Windows.Media.VisualTreeHelper.GetChildrenCount(obj); i++)
            {
                var child = System.Windows.Media.VisualTreeHelper.GetChild(obj, i);

                if (child != null && child is T && ((T)child).GetValue(FrameworkElement.NameProperty).ToString() == childName)
                {
                    return (T)child;
                }
                else
                {
                    // A child of another type, or with a different name, is searched recursively,
                    // and the first hit found in its subtree ends the whole search.
                    T childOfChild = FindFirstVisualChild2<T>(child, childName);
                    if (childOfChild != null)
                        return childOfChild;
                }
            }

            return null;
        }

        #endregion
        #region AddPhoto
        //修改插入的顺序标签
        private void UpdateItemOrderText()
        {
            // Labels are 1-based positions in PhotoList.Items, so the third item shows "3". Only
            // realised containers are written to.
            for (int i = 0; i < PhotoList.Items.Count; i++)
            {
                // ContainerFromItem is null for items whose container has not been generated, for
                // example under virtualization; such items are skipped.
                ListBoxItem myListBoxItem = (ListBoxItem)(PhotoList.ItemContainerGenerator.ContainerFromItem((PhotoList.Items[i])));
                if (myListBoxItem == null) { continue; }
                TextBlock OrderTextBlock_item = FindFirstVisualChild2<TextBlock>(myListBoxItem, "OrderTextBlock");
                OrderTextBlock_item.Text = Convert.ToString(i + 1);
            }
        }

        /// <summary>
        /// Sets the select-all button's icon and tooltip from the SelectAllFlag of the current
        /// module. Modules not listed keep the default true and show the "deselect all" state.
        /// </summary>
        private void UpdateSelectBtIcon()
        {
            bool Allflag = true;
            if (CfgHandle.iModuleType == (int)ModuleType.Document)
            {
                Allflag = CfgHandle.DocumentParmObj.SelectAllFlag;
            }
            if (CfgHandle.iModuleType == (int)ModuleType.Book)
            {
                Allflag = CfgHandle.BookParmObj.SelectAllFlag;
            }
            if (CfgHandle.iModuleType == (int)ModuleType.OCR)
            {
                Allflag = CfgHandle.OcrParmObj.SelectAllFlag;
            }
            if (CfgHandle.iModuleType == (int)ModuleType.DocumentConvert)
            {
                Allflag = CfgHandle.DocumentCovertParmObj.SelectAllFlag;
            }
            if (CfgHandle.iModuleType == (int)ModuleType.AiPic)
            {
                Allflag = CfgHandle.AiPicParmObj.SelectAllFlag;
            }
            if (CfgHandle.iModuleType == (int)ModuleType.OCRText)
            {
                Allflag = CfgHandle.OcrTextParmObj.SelectAllFlag;
            }
            // True means everything is already selected, so the button offers to deselect: tooltip
            // Tips_DeselectAll with the cancel image.
            if (Allflag)
            {
                bt_PhotoSelectAll.SetResourceReference(ImageButtonB.ToolTipProperty, "Tips_DeselectAll");
                bt_PhotoSelectAll.Image = new BitmapImage(new Uri("/Images/bt_selectcancel.png", UriKind.Relative));
            }
            else
            {
                bt_PhotoSelectAll.SetResourceReference(ImageButtonB.ToolTipProperty, "Tips_SelectAll");
                bt_PhotoSelectAll.Image = new BitmapImage(new Uri("/Images/bt_selectall.png", UriKind.Relative));
            }
        }

        //导入文件
        private void AddFileToPhotoListRunPro()
        {
            // Runs on the worker thread started by bt_ImportsFile_Click. Dispatcher.Invoke is
            // synchronous, so each file is added on the UI thread before the next one, with a 5 ms
            // pause between them.
            for (int i = 0; i < AddFileList.Count; i++)
            {
                Thread.Sleep(5);
                // Only the last path gets isOver true. That is the call that closes the wait
                // dialog and opens the first item.
                if (i == (AddFileList.Count - 1))
                {
                    this.Dispatcher.Invoke(new PdfProDelegate(AddFileToPhotoListFun), AddFileList[i], true);
                }
                else
                {
                    this.Dispatcher.Invoke(new PdfProDelegate(AddFileToPhotoListFun), AddFileList[i], false);
                }
            }

        }
        /// <summary>
        /// Adds one imported file to the photo list. When it is the last one, it also stops the
        /// wait dialog and may preload the first item.
        /// </summary>
        private void AddFileToPhotoListFun(string path,bool isOver)
        {
            ShowAtPhotoListEx(path, 120, 90, true);
            if(isOver)
            {
               
                StopWaitDialog();
                if (PhotoList.Items.Count > 0)
                {
                    // In OCR and DocumentConvert, and in AiPic when ImageSource is 1, the first
                    // list item (not the newly imported file) is opened in OcrMod. The description
                    // and remark controls are then collapsed.
                    if (CfgHandle.iModuleType == (int)ModuleType.OCR || CfgHandle.iModuleType == (int)ModuleType.DocumentConvert || (CfgHandle.iModuleType == (int)ModuleType.AiPic && CfgHandle.AiPicParmObj.ImageSource == 1))
                    {
                        PreviewItem fitstPreItem = (PreviewItem)(PhotoList.Items[0]);
                        string ocrImgPath = fitstPreItem.FilePath;
                        if (System.IO.File.Exists(ocrImgPath))
                        {
                            OcrMod.toOpenImageAndShow(ocrImgPath, this);
                        }
                        ConvertIcon.Visibility = System.Windows.Visibility.Collapsed;
                        DescriptionOfTheFunction.Visibility = System.Windows.Visibility.Collapsed;
                        Remark1.Visibility = System.Windows.Visibility.Collapsed;
                        Remark2.Visibility = System.Windows.Visibility.Collapsed;

                    }
                }
                // In OCRText with ImageSource 1, the same is done through OcrTextMod. This block
                // is outside the PhotoList item-count check above.
                if (CfgHandle.iModuleType == (int)ModuleType.OCRText && CfgHandle.OcrTextParmObj.ImageSource == 1)
                {
                    PreviewItem fitstPreItem = (PreviewItem)(PhotoList.Items[0]);
                    string ocrImgPath = fitstPreItem.FilePath;
                    if (System.IO.File.Exists(ocrImgPath))
                    {
                        OcrTextMod.toOpenImageAndShow(ocrImgPath, this);
                    }
                    ConvertIcon.Visibility = System.Windows.Visibility.Collapsed;
                    DescriptionOfTheFunction.Visibility = System.Windows.Visibility.Collapsed;
                    Remark1.Visibility = System.Windows.Visibility.Collapsed;
                    Remark2.Visibility = System.Windows.Visibility.Collapsed;
                }
            }
        }
     
        private void bt_ImportsFile_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Microsoft.Win32.OpenFileDialog pOpenFileDialog = new Microsoft.Win32.OpenFileDialog();
                pOpenFileDialog.InitialDirectory = CfgHandle.FolderPath;

                // The AiPic module's filter leaves out PDF; the other modules also accept .pdf
                // files.
                if (CfgHandle.iModuleType == (int)ModuleType.AiPic) //AI图像 的话文件导入只能导入图像
                {
                    pOpenFileDialog.Filter = "All File|*.jpg;*.bmp;*.png|JPG图片|*.jpg|PNG图片|*.png|BMP图片|*.bmp";
                }
                else
                {
                    pOpenFileDialog.Filter = "All File|*.jpg;*.bmp;*.png;*.pdf|JPG图片|*.jpg|PNG图片|*.png|BMP图片|*.bmp|PDF文件|*.pdf";
                }
                pOpenFileDialog.Multiselect = true;
                if (pOpenFileDialog.ShowDialog() == true)
                {
                    string[] uploadFileNames = pOpenFileDialog.FileNames;
                    // AddFileList is cleared and refilled before the thread starts, because the
                    // worker reads it by index while it runs.
                    AddFileList.Clear();
                    for (int i = 0; i < uploadFileNames.Length; i++)
                    {
                        AddFileList.Add(uploadFileNames[i]);
                    }
               
                    // The worker starts before the wait dialog (mode 3) opens. The worker's final
                    // call runs StopWaitDialog.
                    Thread AddFileToPhotoListThread = new Thread(AddFileToPhotoListRunPro);
                    AddFileToPhotoListThread.Start();
                    StartWaitDialog(3, true);
                 

                    // With more than one photo, the AiPic and OcrText modules are set to Number
                    // and their Diy option is disabled. Deletion enables Diy again when fewer than
                    // two remain.
                    if (PhotoList.Items.Count > 1)
                    {
                        AiPicMod.Number.IsSelected = true;
                        AiPicMod.Diy.IsEnabled = false;
                        OcrTextMod.Number.IsSelected = true;
                        OcrTextMod.Diy.IsEnabled = false;

                    }
                }
                else
                {
                    // Cancelling the file dialog changes nothing.
                    return;
                }
            } 
            catch (Exception a)
            {
            }

        }

        //清空图片
        private void bt_PhotoListDelete_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // RemoveAt(i) shifts later items down, so the inner loop steps its index back
                // after each removal. The outer loop stops after a pass whose last item is not
                // selected.
                while (PhotoList.Items.Count > 0)
                {
                    bool CheckFlag = false;
                    for (int i = 0; i < PhotoList.Items.Count; i++)
                    {
                        // Selection is read from each item's IsSelect, not from the ListBox
                        // selection.
                        PreviewItem _item = (PreviewItem)PhotoList.Items[i];
                        CheckFlag = _item.IsSelect;
                        if (CheckFlag)
                        {
                            //OCR模块中还有PreviewImgList，需要对照路径删除一样的项
                            if (CfgHandle.iModuleType == (int)ModuleType.OCR)
                            {
                                string selDelImgPath = _item.FilePath;
                                for (int j = 0; j < OcrHelp.ocrFileList.Count; j++)
                                {
                                    if (OcrHelp.ocrFileList[j].FilePath == selDelImgPath)
                                    {
                                        OcrHelp.ocrFileList.RemoveAt(j);
                                    }
                                }
                                for (int k = 0; k < PreviewImgList.Items.Count; k++)
                                {
                                    PreviewItem _item2 = (PreviewItem)PreviewImgList.Items[k];
                                    if (_item2.FilePath == selDelImgPath)
                                    {
                                        PreviewImgList.Items.RemoveAt(k);
                                    }
                                }
                            }
                            PhotoList.Items.RemoveAt(i);
                            i--;
                            // When fewer than two photos remain, Diy is enabled again in both the
                            // AiPic and OcrText modules.
                            if (PhotoList.Items.Count < 2)
                            {
                                AiPicMod.Diy.IsEnabled = true;
                                OcrTextMod.Diy.IsEnabled = true;
                            }
                        }
                    }
                    if (CheckFlag == false)
                    {
                        break;
                    }
                }
                // After deletion, the labels are renumbered from 1 and CfgHandle.photoOrder is set
                // to the remaining count.
                UpdateItemOrderText();
                CfgHandle.photoOrder = PhotoList.Items.Count;
            }
            catch (Exception a)
            {

            }
     
        }

        
        //清空按钮图片全选修改
        private void bt_PhotoSelectAll_Click(object sender, RoutedEventArgs e)
        {
            // An empty list leaves both the flag and the icon unchanged.
            if (PhotoList.Items.Count <= 0)
            {
                return;
            }

            // Allflag keeps the flag's value from before the toggle. Each module block stores the
            // opposite value. Modules not listed keep Allflag true and take the deselect branch
            // without storing anything.
            bool Allflag = true;
            if (CfgHandle.iModuleType == (int)ModuleType.Document)
            {
                Allflag = CfgHandle.DocumentParmObj.SelectAllFlag;
                if (CfgHandle.DocumentParmObj.SelectAllFlag == false)
                {
                    CfgHandle.DocumentParmObj.SelectAllFlag = true;
                }
                else
                {
                    CfgHandle.DocumentParmObj.SelectAllFlag = false;
                }
            }
            if (CfgHandle.iModuleType == (int)ModuleType.Book)
            {
                Allflag = CfgHandle.BookParmObj.SelectAllFlag;
                if (CfgHandle.BookParmObj.SelectAllFlag == false)
                {
                    CfgHandle.BookParmObj.SelectAllFlag = true;
                }
                else
                {
                    CfgHandle.BookParmObj.SelectAllFlag = false;
                }
            }
            if (CfgHandle.iModuleType == (int)ModuleType.OCR)
            {
                Allflag = CfgHandle.OcrParmObj.SelectAllFlag;
                if (CfgHandle.OcrParmObj.SelectAllFlag == false)
                {
                    CfgHandle.OcrParmObj.SelectAllFlag = true;
                }
                else
                {
                    CfgHandle.OcrParmObj.SelectAllFlag = false;
                }
            }
            if (CfgHandle.iModuleType == (int)ModuleType.AiPic)
            {
                Allflag = CfgHandle.AiPicParmObj.SelectAllFlag;
                if (CfgHandle.AiPicParmObj.SelectAllFlag == false)
                {
                    CfgHandle.AiPicParmObj.SelectAllFlag = true;
                }
                else
                {
                    CfgHandle.AiPicParmObj.SelectAllFlag = false;
                }
            }
            if (CfgHandle.iModuleType == (int)ModuleType.DocumentConvert)
            {
                Allflag = CfgHandle.DocumentCovertParmObj.SelectAllFlag;
                if (CfgHandle.DocumentCovertParmObj.SelectAllFlag == false)
                {
                    CfgHandle.DocumentCovertParmObj.SelectAllFlag = true;
                }
                else
                {
                    CfgHandle.DocumentCovertParmObj.SelectAllFlag = false;
                }
            }
            if (CfgHandle.iModuleType == (int)ModuleType.OCRText)
            {
                Allflag = CfgHandle.OcrTextParmObj.SelectAllFlag;
                if (CfgHandle.OcrTextParmObj.SelectAllFlag == false)
                {
                    CfgHandle.OcrTextParmObj.SelectAllFlag = true;
                }
                else
                {
                    CfgHandle.OcrTextParmObj.SelectAllFlag = false;
                }
            }
            // False means not everything was selected, so all items are now checked and the button
            // switches to "deselect all".
            if (Allflag == false)
            {
                bt_PhotoSelectAll.SetResourceReference(ImageButtonB.ToolTipProperty, "Tips_DeselectAll");
                bt_PhotoSelectAll.Image = new BitmapImage(new Uri("/Images/bt_selectcancel.png", UriKind.Relative));
                for (int i = 0; i < PhotoList.Items.Count; i++)
                {
                    ListBoxItem myListBoxItem = (ListBoxItem)(PhotoList.ItemContainerGenerator.ContainerFromItem((PhotoList.Items[i])));
                    // Rows without a generated container have IsSelect set directly on the data
                    // item, so off-screen items change too. Realised rows are changed through
                    // their PhotoItemCheckBox.
                    if (myListBoxItem == null) { ((PreviewItem)PhotoList.Items[i]).IsSelect = true; continue; }
                    CheckBox CheckBox_item = FindFirstVisualChild2<CheckBox>(myListBoxItem, "PhotoItemCheckBox");
                    CheckBox_item.IsChecked = true;
                }
            }
            else
            {
                bt_PhotoSelectAll.SetResourceReference(ImageButtonB.ToolTipProperty, "Tips_SelectAll");
                bt_PhotoSelectAll.Image = new BitmapImage(new Uri("/Images/bt_selectall.png", UriKind.Relative));
                for (int i = 0; i < PhotoList.Items.Count; i++)
                {
                    ListBoxItem myListBoxItem = (ListBoxItem)(PhotoList.ItemContainerGenerator.ContainerFromItem((PhotoList.Items[i])));
                    // The deselect path mirrors the select path: unrealised items are cleared
                    // through IsSelect, and realised rows by unchecking their check box.
                    if (myListBoxItem == null) { ((PreviewItem)PhotoList.Items[i]).IsSelect = false; continue; }
                    CheckBox CheckBox_item = FindFirstVisualChild2<CheckBox>(myListBoxItem, "PhotoItemCheckBox");
                    CheckBox_item.IsChecked = false;
                }
            }
        }
        //图片上移
        private void bt_Photo_up_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                int index = 0;
                int TargetIndex = 0;
                // The clicked button's row gives the item, and its index is found by comparing
                // FilePath. Duplicate paths therefore match the first such item.
                PreviewItem selectedItem = (PreviewItem)(((ListBoxItem)PhotoList.ContainerFromElement((Button)sender)).Content);
                string chooseImgPath = selectedItem.FilePath;
                for (int i = 0; i < PhotoList.Items.Count; i++)
                {
                    PreviewItem _item = (PreviewItem)PhotoList.Items[i];
                    if (chooseImgPath == _item.FilePath)
                    {
                        index = i;
                        break;
                    }
                }
                // The target is the item just above. For the first item it is clamped to 0, so
                // that item is removed and put back at index 0.
                TargetIndex = index - 1;
                if (TargetIndex < 0)
                {
                    TargetIndex = 0;
                }
                ListBoxItem ListItem = (ListBoxItem)(PhotoList.ItemContainerGenerator.ContainerFromItem((PhotoList.Items[index])));
                TextBlock TextBlock = FindFirstVisualChild2<TextBlock>(ListItem, "OrderTextBlock");
                // The clicked item's label is set to its new 1-based position. At index 2 it moves
                // to index 1, so its label becomes "2".
                TextBlock.Text = Convert.ToString(index);
                PreviewItem NextItem = (PreviewItem)PhotoList.Items[TargetIndex];
                // Removing the item above shifts the clicked item up by one. Inserting the removed
                // item at the old index swaps the two. For example, with index 2, the item at 1
                // goes out and comes back at 2.
                PhotoList.Items.Remove(NextItem);
                if (CfgHandle.iModuleType == (int)ModuleType.OCR)
                {
                    // In the OCR module, OcrHelp.ocrFileList gets the same remove and insert, so
                    // its order follows PhotoList.
                    OcrHelp.ocrFileList.Remove(NextItem);
                }
                // The moved-down item's Order becomes index + 1; with index 2 its label is "3".
                NextItem.Order = Convert.ToString(index + 1);
                PhotoList.Items.Insert(index, NextItem);
                if (CfgHandle.iModuleType == (int)ModuleType.OCR)
                {
                    OcrHelp.ocrFileList.Insert(index, NextItem);
                }
            }
            catch (Exception a)
            {

            }
        }
        #endregion
    }
}
