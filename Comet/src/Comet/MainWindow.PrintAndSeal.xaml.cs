/*
 * Handles the photo list, the view switch, keyboard capture, printing and the contract seal
 * canvases inside MainWindow. Photo list buttons reorder, rotate, delete and preview entries in
 * PhotoList; in the OCR module each change is mirrored into OcrHelp.ocrFileList so both lists stay
 * aligned by index. StartUdiskWaitDialog polls once a second, under a modal wait dialog, until a
 * USB drive appears or the main camera opens. PrintImage stores the file path in
 * printDocument.DocumentName, and printDocument_PrintPage reads it back to draw that image. On the
 * seal and sign canvases, a left-button press records the pointer, position and size in shared
 * fields (pBefore, eBefore, wBefore, hBefore, IsCanMove), mouse moves turn those into a move or a
 * corner resize, and button-up ends the drag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Interop;//添加程序集
using System.Windows.Threading;
using System.Windows.Input;//添加程序集
using System.IO;
using Spire.Pdf;
using System.Windows.Controls.Primitives;
using Spire.Pdf.Graphics;
using System.Drawing.Printing;
using comet;
using NPOI.SS.Formula.Functions;
using Spire.Pdf.Print;
using Aliyun.OSS;
using comet.Enums;

namespace comet
{
    public partial class MainWindow : System.Windows.Window
    {
        #region 人工智能

        /// <summary>
        /// Moves the clicked entry one place down by taking out the entry below it and putting that
        /// entry back at the clicked entry's old index. Example: with A,B,C and a click on A,
        /// item1id is 0 and second is 1; B is removed, leaving A,C, then inserted at 0, giving
        /// B,A,C.
        /// </summary>
        private void bt_Photo_down_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Stays 0 if no entry matches the clicked path, so the first entry is used.
                int item1id = 0;//将指定的

                // ContainerFromElement finds the ListBoxItem that holds the clicked button; any
                // failed cast here ends in the empty catch below.
                ListBoxItem item = (ListBoxItem)PhotoList.ContainerFromElement(sender as Button);
                object clickitem = item.Content;
                PreviewItem newPreviewItem = (PreviewItem)clickitem;

                // Entries are matched by FilePath, so if two entries share a path the first one is
                // taken.
                string selectfilepath = newPreviewItem.FilePath;
                for (int i = 0; i < PhotoList.Items.Count; i++)
                {
                    PreviewItem tmpPreviewItem = (PreviewItem)(PhotoList.Items[i]);
                    if (selectfilepath == tmpPreviewItem.FilePath)
                    {
                        item1id = i;
                        break;
                    }
                }

                // The last entry has nothing below it to swap with.
                if (item1id == PhotoList.Items.Count - 1)
                {
                    return;
                }

                // 与它下面的交换位置
                int second = item1id + 1;

                if (second > PhotoList.Items.Count - 1)
                    second = PhotoList.Items.Count - 1;

                //改变原先选中的位次
                ListBoxItem cons = (ListBoxItem)PhotoList.ItemContainerGenerator.ContainerFromItem(PhotoList.Items[item1id]);
                // Sets the clicked entry's visible order label to its new 1-based position: in the
                // A,B,C example A's label becomes 2.
                TextBlock txb = FindFirstVisualChild2<TextBlock>(cons, "OrderTextBlock");
                txb.Text = Convert.ToString(second + 1);

                PreviewItem item2PreviewItem = (PreviewItem)PhotoList.Items[second];
                // Order is stored as the string of second, which in the A,B,C example is "1" for
                // B's new slot at index 0.
                item2PreviewItem.Order = System.Convert.ToString(second);
                PhotoList.Items.Remove(item2PreviewItem);
                // In the OCR module ocrFileList mirrors PhotoList, so the same removal is made
                // there.
                if (CfgHandle.iModuleType == (int)ModuleType.OCR)
                {
                    OcrHelp.ocrFileList.Remove(item2PreviewItem);
                }

                // Count has already dropped by one after the removal, so this branch is taken when
                // the swapped entry was the last one. Example: with A,B,C and a click on B, second
                // is 2; removing C leaves count 2, and C is inserted at index 1, giving A,C,B.
                if (second > PhotoList.Items.Count - 1)
                {
                    PhotoList.Items.Insert(PhotoList.Items.Count - 1, item2PreviewItem);

                    if (CfgHandle.iModuleType == (int)ModuleType.OCR)
                    {
                        OcrHelp.ocrFileList.Insert(PhotoList.Items.Count - 1, item2PreviewItem);
                    }
                }
                else
                {
                    PhotoList.Items.Insert(item1id, item2PreviewItem);

                    if (CfgHandle.iModuleType == (int)ModuleType.OCR)
                    {
                        OcrHelp.ocrFileList.Insert(item1id, item2PreviewItem);
                    }
                }
            }
            catch (Exception ex)
            { }
        }

        //将照片旋转90度
        private void bt_Photo_rotatel_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Ro_BtDown flips on every click, stamping dt1 and dt2 in turn, so their
                // difference is the time since the previous click on either rotate button. Clicks
                // closer than 600 ms are dropped: clicks at 0 and 400 ms give dMin 400 and the
                // handler returns.
                if (Ro_BtDown)
                {
                    Ro_BtDown = false; //鼠标按键放开状态
                    dt1 = DateTime.Now;
                }
                else
                {
                    Ro_BtDown = true; //鼠标按键按下状态
                    dt2 = DateTime.Now;
                }

                TimeSpan ts = dt1.Subtract(dt2);
                double dMin = Math.Abs(ts.TotalMilliseconds);

                if (dMin < 600)
                    return;

                ListBoxItem item = (ListBoxItem)PhotoList.ContainerFromElement(sender as Button);
                object clickitem = item.Content;
                PreviewItem newPreviewItem = (PreviewItem)clickitem;

                // The entry's index is found by path so that the rebuilt entry can be put back in
                // the same slot.
                string selectfilepath = newPreviewItem.FilePath;
                int itemid = 0;

                for (int i = 0; i < PhotoList.Items.Count; i++)
                {
                    PreviewItem tmpPreviewItem = (PreviewItem)(PhotoList.Items[i]);
                    if (selectfilepath == tmpPreviewItem.FilePath)
                    {
                        itemid = i;
                        break;
                    }
                }

                // A new PreviewItem copies name, path, order and selection, and gets a fresh
                // thumbnail; removing the old entry and inserting this one at the same index
                // refreshes the list.
                PreviewItem tmpItem = new PreviewItem();
                tmpItem.FileName = newPreviewItem.FileName;
                tmpItem.FilePath = newPreviewItem.FilePath;
                tmpItem.Order = newPreviewItem.Order;
                tmpItem.IsSelect = newPreviewItem.IsSelect;

                // The thumbnail is 120 by 90 and the last argument is 1; the right-rotate handler
                // passes 2, which is the only difference between the two handlers.
                tmpItem.SourceImage = CfgHandle.CreateImageSourceThumbnia(selectfilepath, 120, 90, 1);
                PhotoList.Items.Remove(newPreviewItem);
                PhotoList.Items.Insert(itemid, tmpItem);
                // The same replacement is made in ocrFileList so that it keeps the same order as
                // PhotoList.
                if (CfgHandle.iModuleType == (int)ModuleType.OCR)
                {
                    OcrHelp.ocrFileList.Remove(newPreviewItem);
                    OcrHelp.ocrFileList.Insert(itemid, tmpItem);
                }

                // The OCR and DocumentConvert modules redisplay the image in the main view
                // whenever the file still exists.
                if (File.Exists(selectfilepath))
                {
                    if (CfgHandle.iModuleType == (int)ModuleType.OCR || CfgHandle.iModuleType == (int)ModuleType.DocumentConvert)
                    {
                        OcrMod.toOpenImageAndShow(selectfilepath, this);
                    }
                }

                //人工智能,图片旋转
                //摄像头模式下可旋转，导入模式下不旋转
                if (File.Exists(selectfilepath) && CfgHandle.iModuleType == (int)ModuleType.AiPic && CfgHandle.AiPicParmObj.ImageSource == 1)
                {
                    OcrMod.toOpenImageAndShow(selectfilepath, this);
                }

                //营业执照
                if (File.Exists(selectfilepath) && CfgHandle.iModuleType == (int)ModuleType.OCRText && CfgHandle.OcrTextParmObj.ImageSource == 1)
                {
                    OcrTextMod.toOpenImageAndShow(selectfilepath, this);
                }
            }
            catch (Exception ex)
            {
            }
        }

        //将照片旋转90度
        private void bt_Photo_rotater_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Shares Ro_BtDown, dt1 and dt2 with the left-rotate handler, so alternating the
                // two buttons faster than 600 ms is also dropped.
                if (Ro_BtDown)
                {
                    Ro_BtDown = false; //鼠标按键放开状态
                    dt1 = DateTime.Now;
                }
                else
                {
                    Ro_BtDown = true; //鼠标按键按下状态
                    dt2 = DateTime.Now;
                }

                TimeSpan ts = dt1.Subtract(dt2);
                double dMin = Math.Abs(ts.TotalMilliseconds);

                if (dMin < 600)
                    return;

                ListBoxItem item = (ListBoxItem)PhotoList.ContainerFromElement(sender as Button);
                object clickitem = item.Content;
                PreviewItem newPreviewItem = (PreviewItem)clickitem;

                string selectfilepath = newPreviewItem.FilePath;
                int itemid = 0;

                for (int i = 0; i < PhotoList.Items.Count; i++)
                {
                    PreviewItem tmpPreviewItem = (PreviewItem)(PhotoList.Items[i]);
                    if (selectfilepath == tmpPreviewItem.FilePath)
                    {
                        itemid = i;
                        break;
                    }
                }

                PreviewItem tmpItem = new PreviewItem();
                tmpItem.FileName = newPreviewItem.FileName;
                tmpItem.FilePath = newPreviewItem.FilePath;
                tmpItem.Order = newPreviewItem.Order;
                tmpItem.IsSelect = newPreviewItem.IsSelect;

                // The final argument 2 is what sets this rotation apart from the left-rotate
                // handler's 1.
                tmpItem.SourceImage = CfgHandle.CreateImageSourceThumbnia(selectfilepath, 120, 90, 2);
                PhotoList.Items.Remove(newPreviewItem);
                PhotoList.Items.Insert(itemid, tmpItem);
                if (CfgHandle.iModuleType == (int)ModuleType.OCR)
                {
                    OcrHelp.ocrFileList.Remove(newPreviewItem);
                    OcrHelp.ocrFileList.Insert(itemid, tmpItem);
                }

                if (File.Exists(selectfilepath))
                {
                    if (CfgHandle.iModuleType == (int)ModuleType.OCR || CfgHandle.iModuleType == (int)ModuleType.DocumentConvert)
                    {
                        OcrMod.toOpenImageAndShow(selectfilepath, this);
                    }
                }

                //人工智能,图片旋转
                //摄像头模式下可旋转，导入模式下不旋转
                if (File.Exists(selectfilepath) && CfgHandle.iModuleType == (int)ModuleType.AiPic && CfgHandle.AiPicParmObj.ImageSource == 1)
                {
                    OcrMod.toOpenImageAndShow(selectfilepath, this);
                }

                //营业执照
                if (File.Exists(selectfilepath) && CfgHandle.iModuleType == (int)ModuleType.OCRText && CfgHandle.OcrTextParmObj.ImageSource == 1)
                {
                    OcrTextMod.toOpenImageAndShow(selectfilepath, this);
                }
            }
            catch (Exception ex)
            { }
        }

        //删除文档
        private void bt_Photo_delete_Click(object sender, RoutedEventArgs e)
        {
            // Removes the clicked entry from PhotoList; in the OCR module, entries with the same
            // path are also removed from ocrFileList and PreviewImgList.
            try
            {
                ListBoxItem item = (ListBoxItem)PhotoList.ContainerFromElement(sender as Button);
                object clickitem = item.Content;
                PreviewItem reItem = (PreviewItem)clickitem;
                string tmppath = reItem.FilePath;

                // OCR处理
                if (CfgHandle.iModuleType == (int)ModuleType.OCR)
                {
                    // Looks for entries by path rather than by reference, so every list entry for
                    // that file is targeted.
                    for (int i = 0; i < OcrHelp.ocrFileList.Count; i++)
                    {
                        if (OcrHelp.ocrFileList[i].FilePath == tmppath)
                        {
                            OcrHelp.ocrFileList.RemoveAt(i);
                        }
                    }

                    for (int j = 0; j < PreviewImgList.Items.Count; j++)
                    {
                        PreviewItem pItem = (PreviewItem)PreviewImgList.Items[j];
                        if (pItem.FilePath == tmppath)
                        {
                            PreviewImgList.Items.RemoveAt(j);
                        }
                    }
                }
                PhotoList.Items.Remove(reItem);

                // Clears the large preview image, then GC.Collect forces a garbage collection
                // right after the entry is dropped.
                ImgPreview.Source = null;
                GC.Collect();

                //当文件夹已经删除了所有的图片的话,显示拍照功能介绍
                if (PhotoList.Items.Count == 0 && CfgHandle.iModuleType == (int)ModuleType.DocumentConvert)
                {
                    ConvertIcon.Visibility = Visibility.Visible;
                    DescriptionOfTheFunction.Visibility = Visibility.Visible;
                    Remark1.Visibility = Visibility.Visible;
                    Remark2.Visibility = Visibility.Visible;
                }

                //单次OCR识别图片的个数
                if (PhotoList.Items.Count < 2)
                {
                    AiPicMod.Diy.IsEnabled = true;
                    OcrTextMod.Diy.IsEnabled = true;
                }

                // Renumbers the remaining entries, and photoOrder is reset to the number of photos
                // left.
                UpdateItemOrderText();
                CfgHandle.photoOrder = PhotoList.Items.Count;
            }
            catch (Exception ex)
            { }
        }

        //双击文件预览
        private void PhotoList_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Opens every selected entry whose file still exists; entries whose files are
                // missing are skipped without a message.
                if (PhotoList.SelectedItems.Count > 0)
                {
                    for (int i = 0; i < PhotoList.SelectedItems.Count; i++)
                    {
                        PreviewItem selectitem = (PreviewItem)(PhotoList.SelectedItems[i]);
                        string tmpPath = selectitem.FilePath;
                        if (System.IO.File.Exists(tmpPath))
                        {
                            CfgHandle.OpenFileAndPreview(tmpPath);
                        }
                    }
                }
            }
            catch (Exception ex)
            { }
        }

        /// <summary>
        /// A single left click on an entry's border shows its image in the main view, under the
        /// same module rules as the rotate handlers.
        /// </summary>
        private void PhotoItemBorder_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                ListBoxItem item = (ListBoxItem)PhotoList.ContainerFromElement(sender as Border);
                object clickitem = item.Content;
                PreviewItem reItem = (PreviewItem)clickitem;
                string tmppath = reItem.FilePath;

                if (File.Exists(tmppath))
                {
                    if (CfgHandle.iModuleType == (int)ModuleType.OCR || CfgHandle.iModuleType == (int)ModuleType.DocumentConvert)
                    {
                        OcrMod.toOpenImageAndShow(tmppath, this);
                    }
                }

                //摄像头模式下才能显示
                if (File.Exists(tmppath) && CfgHandle.iModuleType == (int)ModuleType.AiPic && CfgHandle.AiPicParmObj.ImageSource == 1)
                {
                    OcrMod.toOpenImageAndShow(tmppath, this);
                }

                //营业执照
                if (File.Exists(tmppath) && CfgHandle.iModuleType == (int)ModuleType.OCRText && CfgHandle.OcrTextParmObj.ImageSource == 1)
                {
                    OcrTextMod.toOpenImageAndShow(tmppath, this);
                }
            }
            catch (Exception ex)
            { }
        }

        #endregion

        //预览列表
        private void scrList_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // Re-raises the wheel movement on scrList as a new MouseWheel event with the same
            // device, timestamp and delta, so scrList gets the wheel input.
            MouseWheelEventArgs arg = new MouseWheelEventArgs(e.MouseDevice, e.Timestamp, e.Delta);
            arg.RoutedEvent = MouseWheelEvent;
            arg.Source = sender;
            scrList.RaiseEvent(arg);
        }

        //照片文件列表
        private void scrollPhotoList_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // Same forwarding as scrList_PreviewMouseWheel, but the wheel event is raised on
            // scrollPhotoList.
            MouseWheelEventArgs arg = new MouseWheelEventArgs(e.MouseDevice, e.Timestamp, e.Delta);
            arg.RoutedEvent = MouseWheelEvent;
            arg.Source = sender;
            scrollPhotoList.RaiseEvent(arg);
        }

        //启/停华视、雄迈高拍仪视频采集
        private void StartUdiskWaitDialog(int changeType)
        {
            // changeType 0 waits for a USB drive; any other value waits for the main camera to
            // open. A DispatcherTimer checks once a second, and the modal dialog shown at the end
            // keeps the dispatcher running so the ticks arrive.
            waitExCount = 0;
            DispatcherTimer timer = new DispatcherTimer();
            timer.Interval = new TimeSpan(0, 0, 0, 0, 1000);
            timer.Tick += new EventHandler((s, e) =>
            {
                // waitExCount counts ticks from 0, so the timeout starts on the twelfth tick, when
                // the count is 11: the timer stops, the dialog closes and message 15 is shown. The
                // rest of that tick still runs.
                if (waitExCount > 10)
                {
                    timer.Stop();
                    if (iWaitDialogEx != null)
                    {
                        iWaitDialogEx.Close();
                        iWaitDialogEx = null;
                        waitExCount = 0;
                    }

                    new Msgbox.MsgDialog(null) { TipsIndex = 15 }.ShowDialog();
                }

                if (changeType == 0) //U盘模式
                {
                    // A drive is taken as inserted when there are more logical drives than
                    // TmpDriverCount; the last entry of the drive list is then opened and U-disk
                    // mode is switched on.
                    String[] tmpDriver = System.Environment.GetLogicalDrives();
                    if (tmpDriver.Length > TmpDriverCount)
                    {
                        timer.Stop();
                        string filepath = tmpDriver[tmpDriver.Length - 1];
                        CfgHandle.OpenFileAndPreview(filepath);
                        CfgHandle.isUdiskMode = true;
                        StopUdiskWaitDialog();
                    }
                }
                else
                {
                    // Camera mode is confirmed once the main camera reports OpenStatus; U-disk
                    // mode is then cleared and the assigned device is checked.
                    if (CameraHelp.MainCamObj.OpenStatus)
                    {
                        timer.Stop();
                        CfgHandle.isUdiskMode = false;
                        CfgHandle.CheckAppointFunDevice(this);
                        StopUdiskWaitDialog();
                    }
                }

                waitExCount++;
            });
            timer.Start();

            // The dialog is created after the timer starts; closing it in StopUdiskWaitDialog ends
            // the modal ShowDialog below.
            iWaitDialogEx = new WaitDialog.WaitDialogEx();
            if (changeType == 0)
            {
                iWaitDialogEx.TipsIndex = 24; //U盘切换中...
            }
            else
            {
                iWaitDialogEx.TipsIndex = 25; //视频切换中...
            }

            // When isreturnUdisk is set, the dialog is created but not shown, and the timer polls
            // on its own.
            if (!isreturnUdisk)
            {
                iWaitDialogEx.Owner = this;
                iWaitDialogEx.ShowDialog();
            }
        }

        //启/停华视、雄迈高拍仪视频采集（结束线程）
        private void StopUdiskWaitDialog()
        {
            // Closing and nulling the dialog also resets waitExCount, so the next wait starts from
            // zero.
            if (iWaitDialogEx != null)
            {
                iWaitDialogEx.Close();
                iWaitDialogEx = null;
                waitExCount = 0;
            }
        }

        /// <summary>
        /// Every key is logged first. Enter captures only when no custom shortcut is set
        /// (ShortcutKey.IsKey false), and a pending rename takes priority: it clears iRenameFlag
        /// and runs RenamePro instead of capturing.
        /// </summary>
        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            CfgHandle.WriteMessageToPC(e.Key.ToString());
            if (e.Key == Key.Return)
            {
                if (!ShortcutKey.IsKey)
                {
                    if (iRenameFlag)
                    {
                        iRenameFlag = false;
                        RenamePro();
                        return;
                    }

                    CfgHandle.WriteMessage("Window_KeyDown->Capture1");
                    bt_shoot_Click(null, null);
                }
            }
			
			// With a custom shortcut set, the key's name as text must equal keyPressRightValue to
			// capture.
			if (e.Key.ToString() == ShortcutKey.keyPressRightValue && ShortcutKey.IsKey == true)
            {
                CfgHandle.WriteMessage("Window_KeyDown->Capture2");
                bt_shoot_Click(null, null);
            }

            // Left Alt plus B captures in every case, whatever shortcut is set.
            if (Keyboard.IsKeyDown(Key.LeftAlt) && Keyboard.IsKeyDown(Key.B))
            {
                CfgHandle.WriteMessageToPC("Window_KeyDown->Capture3");
                bt_shoot_Click(null, null);
            }
        }

        #region Print

        /// <summary>
        /// 电子文档打印函数——预览
        /// </summary>
        private void PrintPreview()
        { 
        }

        //打印设置
        private void PrintSet()
        {
        }

        /// <summary>
        /// 电子文档打印函数——图片
        /// </summary>
        /// <param name="filepath"></param>
        private void PrintImage(string filepath)
        {
            // DocumentName holds the image path because printDocument_PrintPage reads it back to
            // load the bitmap. StandardPrintController replaces the default controller, which
            // shows a progress dialog while printing.
            try
            {
                printDocument.DocumentName = filepath;
                printDialog.Document = printDocument;
                System.Drawing.Printing.StandardPrintController ctl = new System.Drawing.Printing.StandardPrintController();
                printDocument.PrintController = ctl;

                // Printing starts only when the user confirms the print dialog with OK.
                if (printDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    printDocument.Print();
                }
            }
            catch (Exception ex)
            { }
        }

        /// <summary>
        /// 电子文档打印函数——PDF
        /// </summary>
        /// <param name="filepath"></param>
        private void PrintPDF(string filepath)
        {
            // Loads the PDF into pdfDocument with Spire.Pdf, then copies the printer name and copy
            // count chosen in a WinForms print dialog into its print settings.
            try
            {
                pdfDocument.LoadFromFile(filepath);
                PdfPrintSettings settings = pdfDocument.PrintSettings;
                settings.DocumentName = filepath;
                System.Drawing.Printing.StandardPrintController ctl = new System.Drawing.Printing.StandardPrintController();
                settings.PrintController = ctl;

                System.Windows.Forms.PrintDialog pddialog = new System.Windows.Forms.PrintDialog();
                if (pddialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    settings.PrinterName = pddialog.PrinterSettings.PrinterName;
                    settings.Copies = pddialog.PrinterSettings.Copies;
                    pdfDocument.Print();
                }
            }
            catch (Exception ex)
            { }
        }

        /// <summary>
        /// Draws the image file named by DocumentName once, centered in the printable area. If the
        /// file is missing, the page is left empty.
        /// </summary>
        private void printDocument_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            string filepath = printDocument.DocumentName;
            if (!File.Exists(filepath))
            {
                return;
            }

            System.Drawing.Bitmap img = new System.Drawing.Bitmap(printDocument.DocumentName);
            // PrintableArea is given in hundredths of an inch; subtracting left and top turns
            // right and bottom into the printable width and height.
            int left = (int)printDocument.PrinterSettings.DefaultPageSettings.PrintableArea.Left;
            int top = (int)printDocument.PrinterSettings.DefaultPageSettings.PrintableArea.Top;
            int right = (int)printDocument.PrinterSettings.DefaultPageSettings.PrintableArea.Right - left;
            int bottom = (int)printDocument.PrinterSettings.DefaultPageSettings.PrintableArea.Bottom - top;
            bool flag = printDocument.PrinterSettings.DefaultPageSettings.Landscape;

            // In landscape the width and height are swapped, and so are the left and top margins.
            if (flag)
            {
                bottom = (int)printDocument.PrinterSettings.DefaultPageSettings.PrintableArea.Right - left;
                right = (int)printDocument.PrinterSettings.DefaultPageSettings.PrintableArea.Bottom - top;
                int ts = left;
                left = top;
                top = ts;
            }

            float x = 0;
            float y = 0;

            float resX = img.HorizontalResolution;
            float resY = img.VerticalResolution;
            // Converts pixels to hundredths of an inch at the image's own DPI. Example: 2480 by
            // 3508 px at 300 dpi gives 826 by 1169, so the image prints at its physical size.
            float width = img.Width * 100 / img.HorizontalResolution;
            float height = img.Height * 100 / img.VerticalResolution;

            // The bitmap is resampled to that pixel count, then given back its original DPI.
            var newImage = new System.Drawing.Bitmap((int)width, (int)height);
            var gdiDest = System.Drawing.Graphics.FromImage(newImage);
            gdiDest.DrawImage(img, 0, 0, width, height);
            gdiDest.Dispose();

            newImage.SetResolution(resX, resY);

            // Centering uses integer division of the spare space. Example: printable 800 by 1050
            // with an image of 600 by 400 gives x 100 and y 325. An image larger than the area
            // gives a negative offset.
            y = (bottom - newImage.Height) / 2;
            x = (right - newImage.Width) / 2;

            // The image is drawn at its physical size and not scaled to fit the page.
            e.Graphics.DrawImage(
                newImage, 
                new System.Drawing.Rectangle((int)x, (int)y, newImage.Width, newImage.Height), 
                0, 0, newImage.Width, newImage.Height, 
                System.Drawing.GraphicsUnit.Pixel
            );
            newImage.Dispose();
            img.Dispose();
        }
    #endregion

        //设置图象拼接方向
        private void XDireRd_Checked(object sender, RoutedEventArgs e)
        {
            // The X radio button sets mergeXYDir to true and the Y button sets it to false;
            // CfgHandle keeps this value as the image merge direction.
            CfgHandle.mergeXYDir = true;
        }
        private void YDireRd_Checked(object sender, RoutedEventArgs e)
        {
            CfgHandle.mergeXYDir = false;
        }

        /// <summary>
        /// Leaves picture mode and lets ShowCameraOrImage switch the view back for the current
        /// module. It also clears the imported file path and shows the settings and focus buttons
        /// again.
        /// </summary>
        private void CloseImgBt_Click(object sender, RoutedEventArgs e)
        {
            CfgHandle.ContractParmObj.IsPictureMode = false;
            CfgHandle.ShowCameraOrImage(CfgHandle.iModuleType, this);
            ContractMod.importFilePath = "";

            // The cut type combo box is enabled again only in the Contract module.
            if(CfgHandle.iModuleType == (int)ModuleType.Contract)
            {
                ContractMod.CutTypeCbBox.IsEnabled = true;
            }

            tool_ctl.bt_set.Visibility = Visibility.Visible;
            tool_ctl.bt_focus.Visibility = Visibility.Visible;
        }

        //合同——印章
		private void SignCanvas_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Only a source whose exact type is ImageCtl starts a drag. Pointer position, canvas
            // position and SignImg size are saved as the base for all later moves and resizes.
            if (e.OriginalSource.GetType() == typeof(ImageCtl))
            {
                ImageCtl controlNew = (ImageCtl)e.OriginalSource;

                pBefore = e.GetPosition(SignCanvas);
                eBefore = new Point(Canvas.GetLeft(controlNew), Canvas.GetTop(controlNew));
                wBefore = SignImg.Width;
                hBefore = SignImg.Height;

                IsCanMove = true;
                // Capturing the mouse keeps move and up events coming to this control even when
                // the pointer leaves it.
                controlNew.CaptureMouse();

                controlNew.IsSelect = true;
                controlNew.InvalidateVisual();
                // Marks this control as selected and clears the selection on the others; a click
                // on empty canvas clears them all.
                SetOtherUnSelect2(controlNew);

                this.Cursor = Cursors.SizeAll;
            }
            else
            {
                SetOtherUnSelect2(null);
            }
        }

        //合同——公章
        private void SealCanvas_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Same as the sign canvas, but measured against SealCanvas and SealImg, with selection
            // cleared through SetOtherUnSelect.
            if (e.OriginalSource.GetType() == typeof(ImageCtl))
            {
                ImageCtl controlNew = (ImageCtl)e.OriginalSource;

                pBefore = e.GetPosition(SealCanvas);
                eBefore = new Point(Canvas.GetLeft(controlNew), Canvas.GetTop(controlNew));
                wBefore = SealImg.Width;
                hBefore = SealImg.Height;

                IsCanMove = true;
                controlNew.CaptureMouse();

                controlNew.IsSelect = true;
                controlNew.InvalidateVisual();

                SetOtherUnSelect(controlNew);

                this.Cursor = Cursors.SizeAll;
            }
            else
            {
                SetOtherUnSelect(null);
            }
        }

        /// <summary>
        /// Ends a drag that SignCanvas_MouseLeftButtonDown started: moves stop, capture is released
        /// and the cursor goes back to an arrow.
        /// </summary>
        private void SignCanvas_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (e.OriginalSource.GetType() == typeof(ImageCtl))
            {
                ImageCtl controlNew = (ImageCtl)e.OriginalSource;

                IsCanMove = false;
                controlNew.ReleaseMouseCapture();

                controlNew.InvalidateVisual();
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// Ends a drag on the seal canvas the same way the sign canvas handler does.
        /// </summary>
        private void SealCanvas_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (e.OriginalSource.GetType() == typeof(ImageCtl))
            {
                ImageCtl controlNew = (ImageCtl)e.OriginalSource;

                IsCanMove = false;
                controlNew.ReleaseMouseCapture();

                controlNew.InvalidateVisual();
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// IsSeal is set to false so that MoveImage and the corner handlers take positions relative
        /// to SignCanvas.
        /// </summary>
        private void SignCanvas_MouseMove(object sender, MouseEventArgs e)
        {
            if (IsCanMove == false)
                return;

            IsSeal = false;
            if (e.OriginalSource != null && e.LeftButton == MouseButtonState.Pressed)
            {
                if (e.OriginalSource.GetType() == typeof(ImageCtl))
                {
                    ImageCtl controlNew = (ImageCtl)e.OriginalSource;
                    if (IsCanMove && controlNew != null)
                    {
                        MoveChange(e, controlNew.changeType);
                    }
                }
                else
                {
                    // Moves over anything other than an ImageCtl are passed to the window's base
                    // mouse-move handling.
                    base.OnMouseMove(e);
                }
            }
            else
            {
                // With the button no longer held, only the cursor is reset; IsCanMove stays set
                // until the button-up handler clears it.
                this.Cursor = Cursors.Arrow;
            }
        }

        private void SealCanvas_MouseMove(object sender, MouseEventArgs e)
        {
            if (IsCanMove == false)
                return;

            // IsSeal is set to true so positions are taken relative to SealCanvas.
            IsSeal = true;
            if (e.OriginalSource != null && e.LeftButton == MouseButtonState.Pressed)
            {
                if (e.OriginalSource.GetType() == typeof(ImageCtl))
                {
                    ImageCtl controlNew = (ImageCtl)e.OriginalSource;
                    if (IsCanMove && controlNew != null)
                    {
                        MoveChange(e, controlNew.changeType);
                    }
                }
                else
                {
                    base.OnMouseMove(e);
                }
            }
            else
            {
                this.Cursor = Cursors.Arrow;
            }
        }

        //移动
        private void MoveChange(MouseEventArgs e, ChangeType changeType)
        {
            // The control's changeType decides between a plain move and a resize from one corner;
            // any exception is swallowed so a bad move only drops that step.
            try
            {
                switch (changeType)
                {
                    case ChangeType.ChangeLeftTop:
                        setLTvp(e);
                        break;
                    case ChangeType.ChangeRightTop:
                        setRTvp(e);
                        break;
                    case ChangeType.ChangeRightBottom:
                        setRBvp(e);
                        break;
                    case ChangeType.ChangeLeftBottom:
                        setLBvp(e);
                        break;
                    case ChangeType.Move:
                        ImageCtl controlNew = (ImageCtl)e.OriginalSource;
                        if (controlNew != null)
                        {
                            MoveImage(e);
                        }
                        break;
                }
            }
            catch (Exception ex)
            { }
        }

        /// <summary>
        /// New position is the saved position plus the pointer's offset from the press point. Each
        /// edge check below pins one axis and returns, so only the first matching edge applies for
        /// each event.
        /// </summary>
        public void MoveImage(MouseEventArgs e)
        {
            ImageCtl controlNew = (ImageCtl)e.OriginalSource;
            Point point = e.GetPosition(SealCanvas); //公章
            if (IsSeal == false)
            {
                point = e.GetPosition(SignCanvas); //印章
            }

            double differenceX = point.X - pBefore.X;
            double differenceY = point.Y - pBefore.Y;

            try
            {
                // Edges are tested against the pointer, not the control: a pointer at X -3 puts
                // Left at 0 while Top still follows the drag.
                if (point.X <= 0)
                {
                    Canvas.SetLeft(controlNew, 0);
                    Canvas.SetTop(controlNew, eBefore.Y + differenceY);
                    controlNew.InvalidateVisual();
                    return;
                }
                if (point.Y <= 0)
                {
                    Canvas.SetLeft(controlNew, eBefore.X + differenceX);
                    Canvas.SetTop(controlNew, 0);
                    controlNew.InvalidateVisual();
                    return;
                }
                // Past the right or bottom edge of CamCanvas less 15 units, that coordinate is
                // pinned to the same limit.
                if (point.X > CamCanvas.ActualWidth - 15)
                {
                    Canvas.SetLeft(controlNew, CamCanvas.ActualWidth - 15);
                    Canvas.SetTop(controlNew, eBefore.Y + differenceY);
                    controlNew.InvalidateVisual();
                    return;
                }
                if (point.Y > CamCanvas.ActualHeight - 15)
                {
                    Canvas.SetLeft(controlNew, eBefore.X + differenceX);
                    Canvas.SetTop(controlNew, CamCanvas.ActualHeight - 15);
                    controlNew.InvalidateVisual();
                    return;
                }

                // In picture mode the limits are the shown image's rectangle, with a 15-unit
                // margin at the right and bottom.
                if (CfgHandle.ContractParmObj.IsPictureMode == true)//图片状态下画布大小需要改变为图片的大小
                {
                    if (point.X <= OcrMod.pImgShowStartX)
                    {
                        Canvas.SetLeft(controlNew, OcrMod.pImgShowStartX);
                        Canvas.SetTop(controlNew, eBefore.Y + differenceY);
                        controlNew.InvalidateVisual();
                        return;
                    }
                    if (point.Y <= OcrMod.pImgShowStartY)
                    {
                        Canvas.SetLeft(controlNew, eBefore.X + differenceX);
                        Canvas.SetTop(controlNew, OcrMod.pImgShowStartY);
                        controlNew.InvalidateVisual();
                        return;
                    }
                
                    if (point.X >= OcrMod.pImgShowStartX + OcrMod.pImgShowWidth - 15)
                    {
                        Canvas.SetLeft(controlNew, OcrMod.pImgShowStartX + OcrMod.pImgShowWidth - 15);
                        Canvas.SetTop(controlNew, eBefore.Y + differenceY);
                        controlNew.InvalidateVisual();
                        return;
                    }
                    if (point.Y >= OcrMod.pImgShowStartY + OcrMod.pImgShowHeight - 15)
                    {
                        Canvas.SetLeft(controlNew, eBefore.X + differenceX);
                        Canvas.SetTop(controlNew, OcrMod.pImgShowStartY + OcrMod.pImgShowHeight - 15);
                        controlNew.InvalidateVisual();
                        return;
                    }
                }
                else
                {
                    // With the camera shown, the limits are the video rectangle, with no margin at
                    // the right and bottom.
                    if (point.X <= CameraHelp.pVideoShowObj.StartX)
                    {
                        Canvas.SetLeft(controlNew, CameraHelp.pVideoShowObj.StartX);
                        Canvas.SetTop(controlNew, eBefore.Y + differenceY);
                        controlNew.InvalidateVisual();
                        return;
                    }
                    if (point.Y <= CameraHelp.pVideoShowObj.StartY)
                    {
                        Canvas.SetLeft(controlNew, eBefore.X + differenceX);
                        Canvas.SetTop(controlNew, CameraHelp.pVideoShowObj.StartY);
                        controlNew.InvalidateVisual();
                        return;
                    }

                    if (point.X >= CameraHelp.pVideoShowObj.StartX + CameraHelp.pVideoShowObj.Width)
                    {
                        Canvas.SetLeft(controlNew, CameraHelp.pVideoShowObj.StartX + CameraHelp.pVideoShowObj.Width);
                        Canvas.SetTop(controlNew, eBefore.Y + differenceY);
                        controlNew.InvalidateVisual();
                        return;
                    }
                    if (point.Y >= CameraHelp.pVideoShowObj.StartY + CameraHelp.pVideoShowObj.Height)
                    {
                        Canvas.SetLeft(controlNew, eBefore.X + differenceX);
                        Canvas.SetTop(controlNew, CameraHelp.pVideoShowObj.StartY + CameraHelp.pVideoShowObj.Height);
                        controlNew.InvalidateVisual();
                        return;
                    }
                }
            }
            catch (Exception ex)
            { }

            // Offsets of 2 units or less on both axes are ignored: with the press at (100,100), a
            // pointer at (101,102) leaves the control in place, and one at (104,100) moves it 4
            // units.
            if (Math.Abs(differenceX) > 2 || Math.Abs(differenceY) > 2)
            {
                Canvas.SetLeft(controlNew, eBefore.X + differenceX);
                Canvas.SetTop(controlNew, eBefore.Y + differenceY);
                controlNew.InvalidateVisual();
            }
        }

        //左上调整
        public void setLTvp(MouseEventArgs e)
        {
            Point point = e.GetPosition(SealCanvas); //公章
            if (IsSeal == false)
            {
                point = e.GetPosition(SignCanvas); //印章
            }

            if (e.OriginalSource.GetType() == typeof(ImageCtl))
            {
                ImageCtl controlNew = (ImageCtl)e.OriginalSource;
                double differenceX = point.X - pBefore.X;
                double differenceY = point.Y - pBefore.Y;
                // Width is held at minImgValue when it would shrink to that or below, and in that
                // case Left is not moved.
                if (wBefore - differenceX > minImgValue)
                {
                    Canvas.SetLeft(controlNew, eBefore.X + differenceX);
                    controlNew.Width = wBefore - differenceX;
                }
                else
                {
                    controlNew.Width = minImgValue;
                }
                // Height follows width through w_h_scale to keep the aspect ratio, and Top is
                // shifted so the bottom edge stays fixed. Example: wBefore 200, hBefore 100, scale
                // 2 and X offset -20 give width 220, height 110 and Top moved up 10.
                controlNew.Height = controlNew.Width / ContractMod.w_h_scale;
                differenceY = hBefore - controlNew.Height;
                Canvas.SetTop(controlNew, eBefore.Y + differenceY);
            }
        }

        //右上调整
        public void setRTvp(MouseEventArgs e)
        {
            Point point = e.GetPosition(SealCanvas); //公章
            if (IsSeal == false)
            {
                point = e.GetPosition(SignCanvas); //印章
            }

            if (e.OriginalSource.GetType() == typeof(ImageCtl))
            {
                ImageCtl controlNew = (ImageCtl)e.OriginalSource;
                double differenceX = point.X - pBefore.X;
                double differenceY = point.Y - pBefore.Y;
                if (hBefore - differenceY > minImgValue)
                {
                    Canvas.SetTop(controlNew, eBefore.Y + differenceY);
                    controlNew.Height = hBefore - differenceY;
                }
                else
                {
                    controlNew.Height = minImgValue;
                }
                // Width follows height times w_h_scale and Left is unchanged, so the control grows
                // to the right. Example: hBefore 100, scale 2 and Y offset -10 give height 110 and
                // width 220.
                controlNew.Width = controlNew.Height * ContractMod.w_h_scale;
            }
        }

        //左下调整
        public void setLBvp(MouseEventArgs e)
        {
            Point point = e.GetPosition(SealCanvas); //公章
            if (IsSeal == false)
            {
                point = e.GetPosition(SignCanvas); //印章
            }

            if (e.OriginalSource.GetType() == typeof(ImageCtl))
            {
                ImageCtl controlNew = (ImageCtl)e.OriginalSource;
                double differenceX = point.X - pBefore.X;
                if (wBefore - differenceX > minImgValue)
                {
                    Canvas.SetLeft(controlNew, eBefore.X + differenceX);
                    controlNew.Width = wBefore - differenceX;
                }
                else
                {
                    controlNew.Width = minImgValue;
                }
                // Height follows width through w_h_scale, and Top is unchanged, so the control
                // grows downward.
                controlNew.Height = controlNew.Width / ContractMod.w_h_scale;
            }
        }

    }
}
