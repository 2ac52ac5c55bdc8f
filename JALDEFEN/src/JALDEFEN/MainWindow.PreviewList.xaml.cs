/*
 * Handles three groups of window behaviour: dragging and wheel-zooming an opened image, dragging
 * the secondary camera's picture inside the main video area, and the device, format and resolution
 * pickers. It also runs the context-menu actions of the preview list, where each PreviewItem's
 * FilePath drives open, delete, rename, copy, print, properties and the conversions to PDF or OCR
 * output. Both drag paths share StartPosition, EndPosition and isMouseDown. Renaming takes two
 * steps: Menu_Rename_Click shows the edit box and sets iRenameFlag, and a later left click in the
 * list commits it through RenamePro. New output files are named from the current time inside
 * CfgHandle.FolderPath and then added to the list by ShowAtList.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.IO;
using System.Threading;
using Microsoft.Win32;
using System.Drawing;
using System.Drawing.Imaging;
using OpenCvSharp;
using System.Collections.Specialized;
using System.Management;
using NPOI.HSSF.UserModel;
using NPOI.HPSF;
using NPOI.POIFS.FileSystem;
using NPOI.XSSF.UserModel;
using NPOI.SS.UserModel;
using Spire.Pdf;
using System.Windows.Threading;
using Aliyun.OSS;
using Aliyun.OSS.Common;
using JALDEFEN.Msgbox;

namespace JALDEFEN
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : System.Windows.Window
    {
        #region  全局变量

        /// <summary>
        /// Set when the inline rename box is shown; the next left click on an item border or on the
        /// list clears it and calls RenamePro, so a rename is committed once.
        /// </summary>
        bool iRenameFlag = false;
        /// <summary>
        /// Holds the most recent progress dialog opened by the OCR conversion handlers; it is
        /// replaced by a new instance on each conversion.
        /// </summary>
        public ProcessDialog.ProcessDlg iProcessDialogex;

        #endregion
        #region 图像平移
        /// <summary>
        /// StartPosition and EndPosition are shared by both drag handlers; in this file
        /// StartPosition is written only when the left button goes down on CameraPreview2.
        /// </summary>
        System.Windows.Point StartPosition;
        System.Windows.Point EndPosition;
        /// <summary>
        /// True between left-button down and up on CameraPreview2; the move handlers pan only while
        /// it is true and the left button is still pressed.
        /// </summary>
        bool isMouseDown = false;

        /// <summary>
        /// Pans the opened image by the mouse offset from the press point, then clamps the top-left
        /// corner per axis so the image stays inside the canvas when smaller, or keeps covering it
        /// when larger.
        /// </summary>
        private void ImgPreview_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed && isMouseDown == true)
            {
                // Dragging has no effect until OcrMod reports an image is open.
                if (!OcrMod.isOpenImage)
                {
                    return;
                }
                //结束坐标
                EndPosition = e.GetPosition(ImgPreview);
                // The offset is measured from the stored press point, not from the previous move
                // event.
                double ChangeX = EndPosition.X - StartPosition.X;
                double ChangeY = EndPosition.Y - StartPosition.Y;
                OcrMod.pImgShowStartX = OcrMod.pImgShowStartX + ChangeX;
                OcrMod.pImgShowStartY = OcrMod.pImgShowStartY + ChangeY;
                // Image narrower than the canvas: StartX is kept in [0, canvas width − image
                // width], so the whole image stays visible; e.g. canvas 800 and image 600 give a
                // range of 0 to 200.
                if (OcrMod.pImgShowWidth <= CamCanvas.ActualWidth)//裁剪图像宽度小于播放界面宽度
                {
                    if (OcrMod.pImgShowStartX <= 0)
                    {
                        OcrMod.pImgShowStartX = 0;//图像起始点大于当前坐标系起始点对齐
                    }
                    if (OcrMod.pImgShowStartX + OcrMod.pImgShowWidth >= CamCanvas.ActualWidth)
                    {
                        OcrMod.pImgShowStartX = CamCanvas.ActualWidth - OcrMod.pImgShowWidth; //图像相对坐标系的起始点越靠左越小，反之越大
                    }
                }
                else
                {
                    // Image wider than the canvas: StartX is kept in [canvas width − image width,
                    // 0], so no empty gap opens at either edge; e.g. canvas 800 and image 1000
                    // allow −200 to 0.
                    if (OcrMod.pImgShowStartX >= 0)
                    {
                        OcrMod.pImgShowStartX = 0;
                    }
                    if (OcrMod.pImgShowStartX + OcrMod.pImgShowWidth <= CamCanvas.ActualWidth)
                    {
                        OcrMod.pImgShowStartX = CamCanvas.ActualWidth - OcrMod.pImgShowWidth;
                    }
                }
                // The vertical axis follows the same two rules using heights and StartY.
                if (OcrMod.pImgShowHeight <= CamCanvas.ActualHeight)
                {
                    if (OcrMod.pImgShowStartY <= 0)
                    {
                        OcrMod.pImgShowStartY = 0;
                    }
                    if (OcrMod.pImgShowStartY + OcrMod.pImgShowHeight >= CamCanvas.ActualHeight)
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
                    if (OcrMod.pImgShowStartY + OcrMod.pImgShowHeight <= CamCanvas.ActualHeight)
                    {
                        OcrMod.pImgShowStartY = CamCanvas.ActualHeight - OcrMod.pImgShowHeight;
                    }
                }
                // Only the clamped start point is pushed to the display; the scale is left
                // unchanged.
                OcrMod.Img_SetPosition(this);
            }
        }

        /// <summary>
        /// Zooms the opened image by the wheel delta, keeping the scale between OcrMod.BestScale
        /// and 6 before OcrMod.Img_Zoom redraws it.
        /// </summary>
        private void ImgPreview_MouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (!OcrMod.isOpenImage)
            {
                return;
            }
            // One standard wheel notch of 120 adds or subtracts 0.06 from the scale; a scale of
            // 1.0 becomes 1.06 after one step up.
            double ChangeX = ((double)e.Delta) / 2000;
            OcrMod.pImgShowScale += ChangeX;
            if (OcrMod.pImgShowScale > 6)
            {
                OcrMod.pImgShowScale = 6;//放大缩小界限
            }
            // The lower bound is applied after the upper one, so if BestScale were above 6 the
            // scale would end at BestScale.
            if (OcrMod.pImgShowScale < OcrMod.BestScale)
            {
                OcrMod.pImgShowScale = OcrMod.BestScale;//放大缩小界限
            }
            OcrMod.Img_Zoom(this);
        }

        /// <summary>
        /// Starts a drag: records the press point that both move handlers subtract from.
        /// </summary>
        private void CameraPreview2_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            isMouseDown = true;
            StartPosition = e.GetPosition(CameraPreview2);//获取鼠标点击坐标
        }

        private void CameraPreview2_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Ends any drag; move events after this no longer pan.
            isMouseDown = false;
        }
        /// <summary>
        /// Moves the secondary camera's picture by the drag offset, then clamps it so its rectangle
        /// stays inside the main video rectangle.
        /// </summary>
        private void CameraPreview2_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed && isMouseDown == true)
            {
                if (!CameraHelp.SlaveCamObj.OpenStatus)//判断副摄像头是否打开
                {
                    return;
                }
                //结束坐标
                EndPosition = e.GetPosition(CameraPreview2);
                double ChangeX = EndPosition.X - StartPosition.X;
                double ChangeY = EndPosition.Y - StartPosition.Y;
                CameraHelp.pSlaveVideoShowObj.StartX = CameraHelp.pSlaveVideoShowObj.StartX + ChangeX;
                CameraHelp.pSlaveVideoShowObj.StartY = CameraHelp.pSlaveVideoShowObj.StartY + ChangeY;
                // Left and top edges cannot pass the main video's start; e.g. main StartX 100,
                // width 640 and secondary width 200 keep StartX between 100 and 540.
                if (CameraHelp.pSlaveVideoShowObj.StartX < CameraHelp.pVideoShowObj.StartX)
                {
                    CameraHelp.pSlaveVideoShowObj.StartX = CameraHelp.pVideoShowObj.StartX;//图像相对坐标系的起始点越靠左越小，反之越大
                }
                if (CameraHelp.pSlaveVideoShowObj.StartY < CameraHelp.pVideoShowObj.StartY)
                {
                    CameraHelp.pSlaveVideoShowObj.StartY = CameraHelp.pVideoShowObj.StartY;//图像起始点大于当前坐标系起始点对齐
                }
                // Right and bottom edges cannot pass the main video's far edges, which gives the
                // upper end of the range.
                if (CameraHelp.pSlaveVideoShowObj.StartX + CameraHelp.pSlaveVideoShowObj.Width > CameraHelp.pVideoShowObj.StartX + CameraHelp.pVideoShowObj.Width)
                {
                    CameraHelp.pSlaveVideoShowObj.StartX = CameraHelp.pVideoShowObj.StartX + CameraHelp.pVideoShowObj.Width - CameraHelp.pSlaveVideoShowObj.Width;
                }
                if (CameraHelp.pSlaveVideoShowObj.StartY + CameraHelp.pSlaveVideoShowObj.Height > CameraHelp.pVideoShowObj.StartY + CameraHelp.pVideoShowObj.Height)
                {
                    CameraHelp.pSlaveVideoShowObj.StartY = CameraHelp.pVideoShowObj.StartY + CameraHelp.pVideoShowObj.Height - CameraHelp.pSlaveVideoShowObj.Height;
                }
                // Applies the clamped position to the secondary view.
                CameraHelp.Display_SetSlavePosition(this);
            }
        }
        #endregion
        #region//......设备选择......

        /// <summary>
        /// Switches the active camera to the chosen index, then refreshes the secondary-view mode,
        /// the video formats and the visibility of buttons that depend on device features.
        /// </summary>
        private void DevNameCbBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            CfgHandle.WriteMessage("DevNameCbBox_SelectionChanged->start");
            // Index 1 cannot be chosen as the main camera while the secondary camera is open; a
            // tip is shown and the current device stays open.
            if (CameraHelp.SlaveCamObj.OpenStatus && DevNameCbBox.SelectedIndex == 1)
            {
                MsgDialog msgdialog = new MsgDialog();
                msgdialog.TipsIndex = 15;
                msgdialog.ShowDialog();
                return;
            }
            // The previous device is closed and given a 60 ms pause before the preview source is
            // cleared and the new index is recorded.
            CameraHelp.CloseDevice(CameraHelp.OpenCamID);//关闭之前设备
            System.Threading.Thread.Sleep(60);
            CameraPreview.Source = null;
            // OpenCamID now matches the combo index, which ResolutionCbBox_SelectionChanged relies
            // on when it closes by SelectedIndex.
            CameraHelp.OpenCamID = DevNameCbBox.SelectedIndex;//打开选择的设备
            // Choosing index 1 while the secondary camera is closed shows the secondary picture on
            // the main form; any other choice turns that off.
            if (!CameraHelp.SlaveCamObj.OpenStatus && DevNameCbBox.SelectedIndex == 1)//主摄像头选择习字帖模式
            {
                CameraHelp.SetSlaveCamShowAtMainForm(true);
            }
            else
            {
                CameraHelp.SetSlaveCamShowAtMainForm(false);
            }
            // Filling the format list can in turn refresh resolutions through
            // VideoFormatCbBox_SelectionChanged.
            CameraHelp.fun_GetVideoFormat(this);         //获取视频格式
            if (CameraHelp.CheckSupportUdiskMode(DevNameCbBox.SelectedIndex) == 1)//支持U盘模式
            {
                UdiskBt.Visibility = System.Windows.Visibility.Visible;
            }
            else
            {
                UdiskBt.Visibility = System.Windows.Visibility.Collapsed;
            }
            if (CameraHelp.CheckSupportZhanPing(DevNameCbBox.SelectedIndex) == 1)//支持展屏模式
            {
                BookBt.Visibility = System.Windows.Visibility.Visible;
            }
            else
            {
                BookBt.Visibility = System.Windows.Visibility.Collapsed;
            }
            // The text-direction checkbox is collapsed when CameraHelp.CheckBihaiDog returns
            // false; it is never made visible again here.
            if (!CameraHelp.CheckBihaiDog())           //不支持展屏文字方向调节
            {
                DocumentMod.TextDirCheckBox.Visibility = Visibility.Collapsed;
            }
            // A return of 0 from IsExistIdCardModule shows the Excel export controls only when
            // CfgHandle.pLangusge is 0.
            if (CameraHelp.IsExistIdCardModule() == 0)
            {
                if (CfgHandle.pLangusge == 0)
                {
                    CertMod.ExportExcelLabel.Visibility = Visibility.Visible;
                    CertMod.ExcelModelCbBox.Visibility = Visibility.Visible;
                }
                else
                {
                    // Hidden keeps the controls' layout space, while the Collapsed branch below
                    // frees it.
                    CertMod.ExportExcelLabel.Visibility = Visibility.Hidden;
                    CertMod.ExcelModelCbBox.Visibility = Visibility.Hidden;
                }
            }
            else
            {
                CertMod.ExportExcelLabel.Visibility = Visibility.Collapsed;
                CertMod.ExcelModelCbBox.Visibility = Visibility.Collapsed;
                // The fourth format entry is removed only when exactly four entries exist, so
                // repeated device changes remove it once.
                if (CertMod.FormatCbBox.Items.Count == 4)//add img  移除添加
                {
                    CertMod.FormatCbBox.Items.RemoveAt(3);
                }
            }
            CfgHandle.WriteMessage("DevNameCbBox_SelectionChanged->end");
        }

        /// <summary>
        /// A new video format refreshes the resolution list for that format.
        /// </summary>
        private void VideoFormatCbBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            CfgHandle.WriteMessage("VideoFormatCbBox_SelectionChanged->start");
            CameraHelp.fun_GetCamResolution(this);
            CfgHandle.WriteMessage("VideoFormatCbBox_SelectionChanged->end");
        }
        #endregion

        #region//......设备与视频......
        //........视频图像分辨率选择........
        public void ResolutionCbBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            CfgHandle.WriteMessage("ResolutionCbBox_SelectionChanged->start");
            // The camera is closed and reopened so the newly chosen resolution takes effect.
            CameraHelp.CloseDevice(DevNameCbBox.SelectedIndex);         //先关闭摄像头
            CameraHelp.fun_OpenCamera(this);        //再打开摄像头
            CfgHandle.WriteMessage("ResolutionCbBox_SelectionChanged->end");
        }
        #endregion
        #region//--列表窗体右键菜单--
        //........旋转........
        private void bt_rotatel_Click(object sender, RoutedEventArgs e)//左旋
        {

        }
        private void bt_rotater_Click(object sender, RoutedEventArgs e)//右旋
        {

        }
        /// <summary>
        /// Deletes the row whose delete button was pressed, not the current selection, and in
        /// module 7 also removes the file from the OCR and photo lists.
        /// </summary>
        private void bt_delete_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // ContainerFromElement walks up from the clicked button to its ListBoxItem, whose
                // Content is the row's PreviewItem.
                object data = ((ListBoxItem)PreviewImgList.ContainerFromElement((Button)sender)).Content;
                PreviewItem Item = (PreviewItem)data;
                string imgPath = Item.FilePath;
                if (File.Exists(imgPath))
                {
                    int Index = imgPath.LastIndexOf("\\");
                    string FileName = imgPath.Substring(Index + 1, imgPath.Length - Index - 1);
                    // FileType is the last three characters, so "a.xls" yields "xls"; a path
                    // shorter than three characters throws and the catch ends the handler.
                    string FileType = imgPath.Substring(imgPath.Length - 3, 3);
                    // A file named exactly IdCard.csv or ending in xls stays on disk, but its row
                    // is still removed from the list.
                    if (FileName != "IdCard.csv" && FileType != "xls")
                    {
                        File.Delete(imgPath);
                    }
                }
                // The row is removed even when the file no longer exists on disk.
                PreviewImgList.Items.Remove(Item);
                // Module type 7 keeps the same file in OcrHelp.ocrFileList and PhotoList; entries
                // matching the path are removed there and the order numbers are renumbered.
                if (CfgHandle.iModuleType == 7)
                {
                    //删除识别列表
                    for (int x = 0; x < OcrHelp.ocrFileList.Count; x++)
                    {
                        if (OcrHelp.ocrFileList[x].FilePath == imgPath)
                        {
                            OcrHelp.ocrFileList.RemoveAt(x);
                        }
                    }
                    //删除照片列表
                    for (int y = 0; y < PhotoList.Items.Count; y++)
                    {
                        PreviewItem Item1 = (PreviewItem)PhotoList.Items[y];
                        if (Item1.FilePath == imgPath)
                        {
                            PhotoList.Items.RemoveAt(y);
                        }
                    }
                    UpdateItemOrderText();//刷新新序号
                }

            }
            catch (Exception ex)
            {

            }
        }
        #endregion
        #region//--列表窗体右键菜单--
        /// <summary>
        /// A click on an item's border while a rename is pending commits the typed name.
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
        /// A click on the list itself while a rename is pending also commits it.
        /// </summary>
        private void PreviewImgList_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (iRenameFlag)
            {
                iRenameFlag = false;
                RenamePro();
            }
        }
        /// <summary>
        /// Double-click opens the selected entry's file through CfgHandle.OpenFileAndPreview when
        /// the file still exists.
        /// </summary>
        private void PreviewImgList_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (PreviewImgList.SelectedItems.Count > 0)
            {
                for (int i = 0; i < PreviewImgList.SelectedItems.Count; i++)
                {
                    PreviewItem Item = (PreviewItem)PreviewImgList.SelectedItem;
                    string imgPath = Item.FilePath;
                    if (System.IO.File.Exists(imgPath))
                    {
                        CfgHandle.OpenFileAndPreview(imgPath);     //打开文件进行预览
                    }
                }
            }
        }
        /// <summary>
        /// Opens the first selected entry's file with CfgHandle.OpenFileAndPreview; nothing happens
        /// when the file is gone.
        /// </summary>
        private void Menu_Open_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (PreviewImgList.SelectedItems.Count > 0)
                {
                    PreviewItem Item = (PreviewItem)PreviewImgList.SelectedItem;
                    string imgPath = Item.FilePath;
                    if (System.IO.File.Exists(imgPath))
                    {
                        CfgHandle.OpenFileAndPreview(imgPath);     //打开文件进行预览
                    }
                }
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Opens the folder holding the selected file; for "C:\\scan\\a.jpg" the text before the
        /// last backslash, "C:\\scan", is opened if it exists.
        /// </summary>
        private void Menu_OpenFolder_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (PreviewImgList.SelectedItems.Count > 0)
                {
                    PreviewItem Item = (PreviewItem)PreviewImgList.SelectedItem;
                    string imgPath = Item.FilePath;
                    int Idx = imgPath.LastIndexOf("\\");
                    // Idx must be above 0, so a path with no backslash, or one only at the start,
                    // opens nothing.
                    if (Idx > 0)
                    {
                        string PathStr = imgPath.Substring(0, Idx);
                        if (Directory.Exists(PathStr))
                        {
                            CfgHandle.OpenFileAndPreview(PathStr);     //打开文件进行预览
                        }
                    }
                }
            }
            catch (Exception ex)
            {

            }
        }
        /// <summary>
        /// Same folder-opening rule as above, applied to the selection in PhotoList.
        /// </summary>
        private void PhotoMenu_OpenFolder_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (PhotoList.SelectedItems.Count > 0)
                {
                    PreviewItem Item = (PreviewItem)PhotoList.SelectedItem;
                    string imgPath = Item.FilePath;
                    int Idx = imgPath.LastIndexOf("\\");
                    if (Idx > 0)
                    {
                        string PathStr = imgPath.Substring(0, Idx);
                        if (Directory.Exists(PathStr))
                        {
                            CfgHandle.OpenFileAndPreview(PathStr);     //打开文件进行预览
                        }
                    }
                }
            }
            catch (Exception ex)
            {

            }
        }
        /// <summary>
        /// Selects every row; an empty list is left alone.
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
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Deletes every selected row with the same file protection and module-7 cleanup as
        /// bt_delete, one selected item at a time.
        /// </summary>
        private void Menu_Delete_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Removing an item from Items also drops it from the selection, so the count falls
                // by one per pass until the loop ends.
                while (PreviewImgList.SelectedItems.Count > 0)
                {
                    PreviewItem Item = (PreviewItem)PreviewImgList.SelectedItem;
                    string imgPath = Item.FilePath;
                    if (File.Exists(imgPath))
                    {
                        int Index = imgPath.LastIndexOf("\\");
                        string FileName = imgPath.Substring(Index + 1, imgPath.Length - Index - 1);
                        string FileType = imgPath.Substring(imgPath.Length - 3, 3);
                        if (FileName != "IdCard.csv" && FileType != "xls")
                        {
                            File.Delete(imgPath);  //删除图片文件
                        }
                    }
                    PreviewImgList.Items.Remove(PreviewImgList.SelectedItem);//删除列表项
                    if (CfgHandle.iModuleType == 7)
                    {
                        //删除识别列表
                        for (int x = 0; x < OcrHelp.ocrFileList.Count; x++)
                        {
                            if (OcrHelp.ocrFileList[x].FilePath == imgPath)
                            {
                                OcrHelp.ocrFileList.RemoveAt(x);
                            }
                        }
                        //删除照片列表
                        for (int y = 0; y < PhotoList.Items.Count; y++)
                        {
                            PreviewItem Item1 = (PreviewItem)PhotoList.Items[y];
                            if (Item1.FilePath == imgPath)
                            {
                                PhotoList.Items.RemoveAt(y);
                            }
                        }
                        UpdateItemOrderText();//刷新新序号
                    }
                }
            }
            catch (Exception ex)
            {

            }
        }
        /// <summary>
        /// Runs on a worker thread: the 300 ms pause lets StartWaitDialog, called right after the
        /// thread starts, run first, then the PDF work is sent to the UI thread.
        /// </summary>
        private void ConvertImgPdfRunPro()
        {
            System.Threading.Thread.Sleep(300);
            // Invoke runs ConvertImgPdfFun synchronously on the UI thread with isOver true, so the
            // wait dialog is closed when it finishes.
            this.Dispatcher.Invoke(new PdfProDelegate(ConvertImgPdfFun), "", true);
        }
        /// <summary>
        /// Builds one PDF from the selected files in list order, through the PdfHelp start,
        /// add-page and end calls, and adds it to the list when at least one page was added.
        /// </summary>
        private void ConvertImgPdfFun(string path, bool isOver)
        {
            try
            {
                if (PreviewImgList.SelectedItems.Count > 0)
                {
                    // The output name is the current time down to milliseconds, e.g.
                    // "20240101093015123" followed by ".pdf".
                    string fileName = System.DateTime.Now.ToString("yyyyMMddhhmmssfff");//获取当前时间字符串
                    string FileAllName = CfgHandle.FolderPath + "\\" + fileName + ".pdf";//保存全名字符串
                    // Paths are handed to PdfHelp as Encoding.Default bytes, not as .NET strings.
                    byte[] tempFileAllName = System.Text.Encoding.Default.GetBytes(FileAllName);
                    PdfHelp.pdf_start(tempFileAllName);

                    int Count = 0;
                    for (int i = 0; i < PreviewImgList.SelectedItems.Count; i++)
                    {
                        PreviewItem Item = (PreviewItem)PreviewImgList.SelectedItems[i];
                        string imgPath = Item.FilePath;
                        if (System.IO.File.Exists(imgPath))
                        {
                            /*************2014-06-06文件类型修改为其他类型则无法生产PDF***********/
                            string fileType = imgPath.Substring(imgPath.Length - 3, 3);
                            // Files ending in doc, xls or txt are skipped; pdf files are not
                            // excluded here and are passed to pdf_addPage.
                            if (fileType != "doc" && fileType != "xls" && fileType != "txt")
                            {
                                byte[] temp1 = System.Text.Encoding.Default.GetBytes(imgPath);
                                PdfHelp.pdf_addPage(temp1);
                                Count++;
                            }
                        }
                    }
                    // pdf_end is called even when no page was added; only the list entry depends
                    // on Count.
                    PdfHelp.pdf_end();
                    if (Count > 0)
                    {
                        ShowAtList(FileAllName, 120, 90, true);//显示至列表 
                    }
                }
            }
            catch (Exception)
            {
                // On an exception the wait dialog is stopped here, and the isOver check below runs
                // as well.
                StopWaitDialog();
            }
            if (isOver)
            {
                StopWaitDialog();
            }
        }
        /// <summary>
        /// Starts the PDF worker thread, then shows wait dialog 4 while that thread sleeps.
        /// </summary>
        private void Menu_ConvertPDF_Click(object sender, RoutedEventArgs e)
        {
            System.Threading.Thread thrd = new System.Threading.Thread(new ThreadStart(ConvertImgPdfRunPro));
            thrd.Start();
            StartWaitDialog(4, true);
        }

        /// <summary>
        /// Runs OCR on the selected images and writes a .txt file, deferred by a one-shot 200 ms
        /// timer so the menu can close first.
        /// </summary>
        private void Menu_ConvertText_Click(object sender, RoutedEventArgs e)
        {
            // The Tick handler stops the timer first, so the work runs only once.
            DispatcherTimer timer = new DispatcherTimer();
            timer.Interval = new TimeSpan(0, 0, 0, 0, 200);//0.2秒后执行
            timer.Tick += delegate {
                timer.Stop();
                try
                {
                    if (PreviewImgList.SelectedItems.Count > 0)
                    {
                        string fileName = System.DateTime.Now.ToString("yyyyMMddhhmmssfff");//获取当前时间字符串
                        string FileAllName = CfgHandle.FolderPath + "\\" + fileName + ".txt";//保存全名字符串
                        List<string> imageList = new List<string>();
                        for (int i = 0; i < PreviewImgList.SelectedItems.Count; i++)
                        {
                            PreviewItem Item = (PreviewItem)PreviewImgList.SelectedItems[i];
                            string imgPath = Item.FilePath;
                            if (System.IO.File.Exists(imgPath))
                            {
                                string fileType = imgPath.Substring(imgPath.Length - 3, 3);
                                // Only image-like files are sent to OCR; anything ending in doc,
                                // xls, txt or pdf is left out, based on the last three characters.
                                if (fileType != "doc" && fileType != "xls" && fileType != "txt" && fileType != "pdf")
                                {
                                    imageList.Add(imgPath);
                                }
                            }
                        }
                        // With no usable image, nothing is written and no dialog appears.
                        if (imageList.Count > 0)
                        {
                            string OcrLanguage = CfgHandle.GetModule_OcrLanguage(this);
                            // An empty language string from GetModule_OcrLanguage ends the
                            // conversion before any OCR call.
                            if (OcrLanguage == "")
                            {
                                MsgDialog msg = new MsgDialog();
                                msg.TipsIndex = 9;//气泡提示未下载OCR语言
                                msg.ShowDialog();
                                return;
                            }
                            string[] imglist = imageList.ToArray();//转换成字符串
                            // All image paths travel as one comma-joined string, e.g.
                            // "C:\\a.jpg,C:\\b.jpg".
                            string strlist = string.Join(",", imglist);
                            byte[] FILEPATH = System.Text.Encoding.Default.GetBytes(strlist);
                            byte[] FILEPATHex = System.Text.Encoding.Default.GetBytes(FileAllName);
                            byte[] OCRLanguage = System.Text.Encoding.Default.GetBytes(OcrLanguage);
                            // Images must be queued with OcrAddImageFile before OcrRecogMultiFile
                            // reads them and writes the result to FileAllName.
                            CameraHelp.OcrAddImageFile(FILEPATH);
                            CameraHelp.OcrRecogMultiFile(OCRLanguage, FILEPATHex);
                            // OcrModule.iProDiaFlag is raised just before the progress dialog is
                            // opened.
                            OcrModule.iProDiaFlag = true;
                            iProcessDialogex = new ProcessDialog.ProcessDlg();
                            iProcessDialogex.Owner = this;
                            // ShowDialog blocks until the progress dialog closes, so ShowAtList
                            // runs only after that.
                            iProcessDialogex.ShowDialog();
                            // The output file is added to the list whether or not the OCR produced
                            // it.
                            ShowAtList(FileAllName, 120, 90, true);//显示至列表 
                        }
                    }
                }
                catch (Exception)
                {
                }
            };
            timer.Start();
        }
        /// <summary>
        /// Same OCR flow as the text conversion, writing a .doc file instead.
        /// </summary>
        private void Menu_ConvertWord_Click(object sender, RoutedEventArgs e)
        {
            DispatcherTimer timer = new DispatcherTimer();
            timer.Interval = new TimeSpan(0, 0, 0, 0, 200);//0.2秒后执行
            timer.Tick += delegate {
                timer.Stop();
                try
                {
                    if (PreviewImgList.SelectedItems.Count > 0)
                    {
                        string fileName = System.DateTime.Now.ToString("yyyyMMddhhmmssfff");//获取当前时间字符串
                        string FileAllName = CfgHandle.FolderPath + "\\" + fileName + ".doc";//保存全名字符串
                        List<string> imageList = new List<string>();
                        for (int i = 0; i < PreviewImgList.SelectedItems.Count; i++)
                        {
                            PreviewItem Item = (PreviewItem)PreviewImgList.SelectedItems[i];
                            string imgPath = Item.FilePath;
                            if (System.IO.File.Exists(imgPath))
                            {
                                string fileType = imgPath.Substring(imgPath.Length - 3, 3);
                                if (fileType != "doc" && fileType != "xls" && fileType != "txt" && fileType != "pdf")
                                {
                                    imageList.Add(imgPath);
                                }
                            }
                        }
                        if (imageList.Count > 0)
                        {
                            string OcrLanguage = CfgHandle.GetModule_OcrLanguage(this);
                            if (OcrLanguage == "")
                            {
                                MsgDialog msg = new MsgDialog();
                                msg.TipsIndex = 9;//气泡提示未下载OCR语言
                                msg.ShowDialog();
                                return;
                            }
                            string[] imglist = imageList.ToArray();//转换成字符串
                            string strlist = string.Join(",", imglist);
                            byte[] FILEPATH = System.Text.Encoding.Default.GetBytes(strlist);
                            byte[] FILEPATHex = System.Text.Encoding.Default.GetBytes(FileAllName);
                            byte[] OCRLanguage = System.Text.Encoding.Default.GetBytes(OcrLanguage);
                            CameraHelp.OcrAddImageFile(FILEPATH);
                            CameraHelp.OcrRecogMultiFile(OCRLanguage, FILEPATHex);
                            OcrModule.iProDiaFlag = true;
                            iProcessDialogex = new ProcessDialog.ProcessDlg();
                            iProcessDialogex.Owner = this;
                            iProcessDialogex.ShowDialog();
                            ShowAtList(FileAllName, 120, 90, true);//显示至列表 
                        }
                    }
                }
                catch (Exception)
                {
                }
            };
            timer.Start();
        }

        /// <summary>
        /// Same OCR flow again, writing a .xls file; the later delete handlers keep files ending in
        /// xls on disk.
        /// </summary>
        private void Menu_ConvertExcel_Click(object sender, RoutedEventArgs e)
        {
            DispatcherTimer timer = new DispatcherTimer();
            timer.Interval = new TimeSpan(0, 0, 0, 0, 200);//0.2秒后执行
            timer.Tick += delegate
            {
                timer.Stop();
                try
                {
                    if (PreviewImgList.SelectedItems.Count > 0)
                    {
                        string fileName = System.DateTime.Now.ToString("yyyyMMddhhmmssfff");//获取当前时间字符串
                        string FileAllName = CfgHandle.FolderPath + "\\" + fileName + ".xls";//保存全名字符串
                        List<string> imageList = new List<string>();
                        for (int i = 0; i < PreviewImgList.SelectedItems.Count; i++)
                        {
                            PreviewItem Item = (PreviewItem)PreviewImgList.SelectedItems[i];
                            string imgPath = Item.FilePath;
                            if (System.IO.File.Exists(imgPath))
                            {
                                string fileType = imgPath.Substring(imgPath.Length - 3, 3);
                                if (fileType != "doc" && fileType != "xls" && fileType != "txt" && fileType != "pdf")
                                {
                                    imageList.Add(imgPath);
                                }
                            }
                        }
                        if (imageList.Count > 0)
                        {
                            string OcrLanguage = CfgHandle.GetModule_OcrLanguage(this);
                            if (OcrLanguage == "")
                            {
                                MsgDialog msg = new MsgDialog();
                                msg.TipsIndex = 9;//气泡提示未下载OCR语言
                                msg.ShowDialog();
                                return;
                            }
                            string[] imglist = imageList.ToArray();//转换成字符串
                            string strlist = string.Join(",", imglist);
                            byte[] FILEPATH = System.Text.Encoding.Default.GetBytes(strlist);
                            byte[] FILEPATHex = System.Text.Encoding.Default.GetBytes(FileAllName);
                            byte[] OCRLanguage = System.Text.Encoding.Default.GetBytes(OcrLanguage);
                            CameraHelp.OcrAddImageFile(FILEPATH);
                            CameraHelp.OcrRecogMultiFile(OCRLanguage, FILEPATHex);
                            OcrModule.iProDiaFlag = true;
                            iProcessDialogex = new ProcessDialog.ProcessDlg();
                            iProcessDialogex.Owner = this;
                            iProcessDialogex.ShowDialog();
                            ShowAtList(FileAllName, 120, 90, true);//显示至列表 
                        }
                    }
                }
                catch (Exception)
                {
                }
            };
            timer.Start();
        }
        
        /// <summary>
        /// Puts the paths of all selected files that still exist on the clipboard as a file-drop
        /// list, ready to paste in Explorer.
        /// </summary>
        private void Menu_Copy_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (PreviewImgList.SelectedItems.Count > 0)
                {
                    StringCollection Col = new StringCollection();
                    for (int i = 0; i < PreviewImgList.SelectedItems.Count; i++)
                    {
                        PreviewItem Item = (PreviewItem)PreviewImgList.SelectedItems[i];
                        string imgPath = Item.FilePath;
                        if (System.IO.File.Exists(imgPath))
                        {
                            Col.Add(imgPath);
                            // The drop list is set again after each added path, so the clipboard
                            // ends up holding every existing selected file.
                            System.Windows.Clipboard.SetFileDropList(Col);
                        }
                    }
                }
            }
            catch (Exception ex)
            {

            }
        }
        /// <summary>
        /// Commits an inline rename: reads the row's RenameTexBox, builds a new name in the same
        /// folder with the old extension, moves the file and updates the row.
        /// </summary>
        private void RenamePro()
        {
            if (PreviewImgList.SelectedItems.Count <= 0)
            {
                return;
            }
            try
            {
                PreviewItem Item = (PreviewItem)PreviewImgList.SelectedItem;
                string imgPath = Item.FilePath;
                int Index = imgPath.LastIndexOf("\\");
                string FilePath = imgPath.Substring(0, Index + 1);//文件夹根目录
                // For "C:\\img\\a.jpg", FilePath is "C:\\img\\" and FileType is ".jpg"; typing "b"
                // gives "C:\\img\\b.jpg".
                string FileType = imgPath.Substring(imgPath.Length - 4, 4);//文件类型
                ListBoxItem container = (ListBoxItem)PreviewImgList.ItemContainerGenerator.ContainerFromItem(PreviewImgList.SelectedItem);
                TextBox txt = FindFirstVisualChild2<TextBox>(container, "RenameTexBox");
                // Empty text cancels the rename by hiding the box; the file keeps its name.
                if (txt.Text == "")
                {
                    txt.Visibility = System.Windows.Visibility.Hidden;
                    return;
                }
                // The cleaned text becomes the new base name; the extension is always taken from
                // the old path.
                string temp = CfgHandle.SpecialCode(txt.Text);//去掉特殊符号
                string NewPath = FilePath + temp + FileType;//新路径+名字
                FileInfo file = new FileInfo(imgPath);    //重命名
                // MoveTo throws if the target already exists or the source is missing; the catch
                // then only hides the edit box, so the row and FilePath keep the old name.
                file.MoveTo(NewPath);
                Item.FilePath = NewPath;
                TextBlock te = FindFirstVisualChild2<TextBlock>(container, "NameTextBlock");
                // The displayed name and Item.FilePath are both updated to the new name.
                te.Text = temp + FileType;
                txt.Visibility = System.Windows.Visibility.Hidden;
            }
            catch (Exception ex)
            {
                // The catch looks up the selected row again so the edit box is hidden even after a
                // failed move.
                ListBoxItem container = (ListBoxItem)PreviewImgList.ItemContainerGenerator.ContainerFromItem(PreviewImgList.SelectedItem);
                //修改父容器的编辑状态
                TextBox txt = FindFirstVisualChild2<TextBox>(container, "RenameTexBox");
                txt.Visibility = System.Windows.Visibility.Hidden;
            }
        }
        /// <summary>
        /// Starts an inline rename of the selected row by showing and focusing its RenameTexBox;
        /// the commit happens on a later click through RenamePro.
        /// </summary>
        private void Menu_Rename_Click(object sender, RoutedEventArgs e)
        {
            if (PreviewImgList.SelectedItems.Count <= 0)
            {
                return;
            }
            ListBoxItem container = (ListBoxItem)PreviewImgList.ItemContainerGenerator.ContainerFromItem(PreviewImgList.SelectedItem);
            TextBox txt = FindFirstVisualChild2<TextBox>(container, "RenameTexBox");
            txt.Visibility = System.Windows.Visibility.Visible;
            txt.Focus();
            // Arms the commit that the click handlers above perform.
            iRenameFlag = true;
        }
        /// <summary>
        /// Prints the selected file, sending files ending in pdf to PrintPDF and all others to
        /// PrintImage; with nothing selected the cast yields null and the catch ends the handler.
        /// </summary>
        private void Menu_Print_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                PreviewItem Item = (PreviewItem)PreviewImgList.SelectedItem;
                string imgPath = Item.FilePath;
                if (System.IO.File.Exists(imgPath))
                {
                    // Only the last three characters decide the printer path, so "scan.PDF" would
                    // go to PrintImage.
                    string fileType = imgPath.Substring(imgPath.Length - 3, 3);
                    if (fileType != "pdf")
                    {
                        PrintImage(imgPath);
                    }
                    else
                    {
                        PrintPDF(imgPath);
                    }
                }
            }
            catch (Exception ex)
            {

            }
        }
        /// <summary>
        /// Opens the file properties for the selected entry through
        /// FilePropertie.ShowFileProperties when the file still exists.
        /// </summary>
        private void Menu_Propertie_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (PreviewImgList.SelectedItems.Count > 0)
                {
                    PreviewItem Item = (PreviewItem)PreviewImgList.SelectedItem;
                    string imgPath = Item.FilePath;
                    if (System.IO.File.Exists(imgPath))
                    {
                        FilePropertie.ShowFileProperties(imgPath);
                    }
                }
            }
            catch (Exception ex)
            {

            }
        }
        #endregion
    }
}
