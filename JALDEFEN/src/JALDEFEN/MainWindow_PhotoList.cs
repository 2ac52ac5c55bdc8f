/*
 * Manages the photo strip of the main window: capturing a new image into it at the selected
 * position, importing files on a worker thread, reordering, rotating, selecting and deleting
 * entries, and printing images or PDFs. Each entry is a PreviewItem in PhotoList, matched to other
 * lists by its FilePath. In module type 7 the OCR queue OcrHelp.ocrFileList and PreviewImgList are
 * edited alongside PhotoList, so they stay index-aligned with it. The visible 1-based order labels
 * live in each item's template and are rewritten through UpdateItemOrderText after changes.
 * Capture goes through CameraHelp, and the paths and module settings come from CfgHandle.
 */
using Microsoft.Win32;
using RisCaptureLib;
using Spire.Pdf;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;

namespace JALDEFEN
{
    public partial class MainWindow : Window
    {
        //插入拍摄
        private void PhotoMenu_InsertImg_Click(object sender, RoutedEventArgs e)
        {
            // Device index from the combo box; the manual crop rectangle below is sent to this
            // same device.
            int id = DevNameCbBox.SelectedIndex;
            if (CameraHelp.MainCamObj.OpenStatus == false)
            {
                return;
            }
            // Fewer than four frames received means the preview has not produced a usable image
            // yet, so nothing is captured.
            if (CameraHelp.FrameCount < 4)//没有取到图像
            {
                return;
            }
            // While a wait dialog is open (still-device capture, import or drive wait), a second
            // capture is refused.
            if (iWaitDialogEx != null) { return; }
            CfgHandle.CheckFolderPathIsExists();
            // Once the other-settings window has run, its DPI text box overrides the stored
            // DpiValue; an empty box is reset to 300 first. The same value is used for both axes
            // in SetDpi.
            if (CfgHandle.pOtherSetWindowHaveRun)
            {
                if (iOtherSetWindow.DpiTexBox.Text == "")
                {
                    iOtherSetWindow.DpiTexBox.Text = "300";
                }
                CfgHandle.DpiValue = Convert.ToInt32(iOtherSetWindow.DpiTexBox.Text);
            }

            CameraHelp.SetDpi(DevNameCbBox.SelectedIndex, CfgHandle.DpiType, CfgHandle.DpiValue, CfgHandle.DpiValue);
            //手动裁切设置
            if (CfgHandle.GetModule_IsManualCut())
            {
                System.Windows.Rect sRect = ManualCutMark.GetIndicatorRegion();
                // A rectangle of 1 pixel or less on either side counts as unset and shows the
                // warning instead of capturing.
                if (sRect.Width > 1 && sRect.Height > 1)
                {
                    // Converts screen coordinates to image coordinates: remove the video offset,
                    // then divide by the display scale, which is a percentage. Example: Left 250,
                    // StartX 50, ShowScale 50 gives (250-50)*100/50 = 400; a width of 100 adds
                    // 200, so x2 = 600.
                    double x1 = (sRect.Left - CameraHelp.pVideoShowObj.StartX) * 100f / CameraHelp.pVideoShowObj.ShowScale;
                    double y1 = (sRect.Top - CameraHelp.pVideoShowObj.StartY) * 100f / CameraHelp.pVideoShowObj.ShowScale;
                    double x2 = x1 + sRect.Width * 100f / CameraHelp.pVideoShowObj.ShowScale; ;
                    double y2 = y1 + sRect.Height * 100f / CameraHelp.pVideoShowObj.ShowScale; ;
                    CameraHelp.SetManualCutRect(id, x1, y1, x2, y2);
                }
                else
                {
                    //未设置矩形区域即开始拍摄
                    var aMsgDialog = new JALDEFEN.Msgbox.MsgDialog() { TipsIndex = 7 };
                    aMsgDialog.ShowDialog();
                    return;
                }
            }
            // InsertPosition is the selected index, or 0 when nothing is selected (SelectedIndex
            // is -1). The flag is set before the multi-cut branch, so that path sees it too.
            isInsertImage = true;
            InsertPosition = PhotoList.SelectedIndex;
            if (InsertPosition < 0)
            {
                InsertPosition = 0;
            }


            //多图模式
            if (CfgHandle.iModuleType == 1)
            {
                // Document module with cut type 3 goes to the multi-cut capture and skips the
                // single-image flow below.
                if (CfgHandle.DocumentParmObj.CutType == 3)
                {
                    MultiCutCapture();
                    return;
                }
            }
            System.Int32 nRet = -1;
            string buffer1 = "";
            string buffer2 = "";
            string buffer3 = "";
            // Returns the main target path; buffer1, buffer2 and buffer3 come back filled through
            // ref. When buffer1 is non-empty it replaces imgPath as the capture target and list
            // entry.
            string imgPath = CfgHandle.GetModule_CapturePath(this, ref buffer1, ref buffer2, ref buffer3);

            //存放路径含有特殊字符
            if (PathContainSpecialChar(imgPath) || PathContainSpecialChar(buffer1))
            {
                var aMsgDialog = new JALDEFEN.Msgbox.MsgDialog() { TipsIndex = 8 };
                aMsgDialog.ShowDialog();
                return;
            }
            // buffer2 and buffer3 are handed over as left and right paths when either is
            // non-empty, encoded with the system default code page like the capture path.
            if (buffer2 != "" || buffer3 != "")
            {
                byte[] bufferLeft = System.Text.Encoding.Default.GetBytes(buffer2);
                byte[] bufferRigth = System.Text.Encoding.Default.GetBytes(buffer3);
                CameraHelp.SetZhanPingPath(bufferLeft, bufferRigth);
            }
            if (buffer1 == "")
            {
                byte[] buffer = System.Text.Encoding.Default.GetBytes(imgPath);
                // Paths ending in "xls" skip CapturePhoto and the sound, but still go on to
                // ShowAtList below.
                string subStr = imgPath.Substring(imgPath.Length - 3, 3);
                if (subStr != "xls")
                {
                    nRet = CameraHelp.CapturePhoto(DevNameCbBox.SelectedIndex, buffer);
                    // Any non-zero result is a failure: the counter is stepped back through
                    // NumberToBack and error dialog 2 is shown.
                    if (nRet != 0)
                    {
                        CfgHandle.NumberToBack(this);
                        var aMsgDialog = new JALDEFEN.Msgbox.MsgDialog() { TipsIndex = 2 };
                        aMsgDialog.ShowDialog();
                        return;
                    }
                    CfgHandle.PlaySound();
                }
            }
            else
            {
                byte[] buffer = System.Text.Encoding.Default.GetBytes(buffer1);
                nRet = CameraHelp.CapturePhoto(DevNameCbBox.SelectedIndex, buffer);
                if (nRet != 0)
                {
                    CfgHandle.NumberToBack(this);
                    var aMsgDialog = new JALDEFEN.Msgbox.MsgDialog() { TipsIndex = 2 };
                    aMsgDialog.ShowDialog();
                    return;
                }
                CfgHandle.PlaySound();
            }


            // When CheckStillDevice returns 1, the wait dialog takes over and this method returns
            // before adding the image to the list or refreshing the order labels.
            if (CameraHelp.CheckStillDevice(id) == 1)
            {
                StartWaitDialog(0, true);
                return;
            }
            // The list shows the same path the capture was written to: imgPath normally, buffer1
            // when it was set.
            if (buffer1 == "")
            {
                ShowAtList(imgPath, 120, 90, true);
            }
            else
            {
                ShowAtList(buffer1, 120, 90, true);
            }
            #region 图片加载完成后刷新序号
            // The order labels are rewritten 30 ms after the load, once the new container exists.
            // The timer stops after its first tick, so the labels are rewritten once.
            DispatcherTimer timer = new DispatcherTimer();
            timer.Interval = new TimeSpan(0, 0, 0, 0, 30);
            timer.Tick += (c, t) =>
            {
                timer.Stop();
                UpdateItemOrderText();
            };
            timer.Start();
            #endregion
        }
        /// <summary>
        /// 寻找可视化树里第一个可视化UI
        /// </summary>
        /// <typeparam name="T">必须是依赖属性</typeparam>
        /// <param name="obj"></param>
        /// <param name="childName"></param>
        /// <returns></returns>
        public List<T> FindFirstVisualChild<T>(DependencyObject obj, string childName) where T : DependencyObject////这方法很有用
        {
            // Collects every descendant of type T whose Name equals childName, not only the first.
            // A match is added without searching inside it; other children are searched
            // recursively in tree order.
            List<T> list = new List<T>();
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(obj); i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(obj, i);
                if (child != null && child is T && child.GetValue(FrameworkElement.NameProperty).ToString() == childName)
                {
                    list.Add((T)child);
                }
                else
                {
                    List<T> childOfChild = FindFirstVisualChild<T>(child, childName);
                    if (childOfChild != null && childOfChild.Count > 0)
                    {
                        foreach (T item in childOfChild)
                        {
                            list.Add(item);
                        }
                    }
                }
            }
            return list;
        }
        /// <summary>
        /// Depth-first search that returns the first descendant of type T named childName, checking
        /// each child before its subtree, or null when the subtree has none.
        /// </summary>
        public T FindFirstVisualChild2<T>(DependencyObject obj, string childName)
            where T : DependencyObject
        {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(obj); i++)
            {
                var child = VisualTreeHelper.GetChild(obj, i);
                if (child != null && child is T && child.GetValue(FrameworkElement.NameProperty).ToString() == childName)
                {
                    return (T)child;
                }
                var childOfChild = FindFirstVisualChild2<T>(child, childName);
                if (childOfChild != null)
                    return childOfChild;
            }

            return null;
        }
        private void UpdateItemOrderText()
        {
            // Writes each realised item's 1-based position into its OrderTextBlock; for example
            // the third item gets "3". Item data is not touched, only the label.
            for (int i = 0; i < PhotoList.Items.Count; i++)
            {
                // ContainerFromItem gives null for items whose containers have not been created
                // yet, for example while a new item is still being laid out or off screen under
                // virtualisation; such items are skipped.
                ListBoxItem listBoxItem3 = (ListBoxItem)(PhotoList.ItemContainerGenerator.ContainerFromItem(PhotoList.Items[i]));
                if (listBoxItem3 == null) { continue; }
                var orderTextBlock = FindFirstVisualChild2<TextBlock>(listBoxItem3, "OrderTextBlock");
                orderTextBlock.Text = Convert.ToString(i + 1);                
            }
        }
        private void UpdateSelectBtIcon()
        {
            // Reads the select-all flag of the current module (1, 2 or 7). Any other module keeps
            // true, so the button shows the deselect icon.
            bool TmpFlag = true;
            if (CfgHandle.iModuleType == 1)
            {
                TmpFlag = CfgHandle.DocumentParmObj.SelectAllFlag;
            }
            if (CfgHandle.iModuleType == 2)
            {
                TmpFlag = CfgHandle.BookParmObj.SelectAllFlag;
            }
            if (CfgHandle.iModuleType == 7)
            {
                TmpFlag = CfgHandle.OcrParmObj.SelectAllFlag;
            }
            if (TmpFlag)
            {
                bt_PhotoSelectAll.SetResourceReference(ToolTipProperty, "Tips_DeselectAll");
                bt_PhotoSelectAll.Image = new BitmapImage(new Uri(@"/Images/bt_selectcancel.png", UriKind.Relative));
            }
            else
            {
                bt_PhotoSelectAll.SetResourceReference(ToolTipProperty, "Tips_SelectAll");
                bt_PhotoSelectAll.Image = new BitmapImage(new Uri(@"/Images/bt_selectall.png", UriKind.Relative));
            }
        }
        private void AddFileToPhotoListRunPro()
        {
            // Runs on the worker thread started by bt_ImportsFile_Click. Dispatcher.Invoke is
            // synchronous, so each file is added on the UI thread before the next one; the 5 ms
            // pause between files lets the UI thread run in between.
            for (int i = 0; i < AddFileList.Count; i++)
            {
                Thread.Sleep(5);
                // Only the last file passes true, so the wait dialog closes and the post-load step
                // runs once, after all files.
                if (i == AddFileList.Count - 1)
                {
                    this.Dispatcher.Invoke(new PdfProDelegate(AddFileToPhotoListFun), new object[] { AddFileList[i], true });
                }
                else
                {
                    this.Dispatcher.Invoke(new PdfProDelegate(AddFileToPhotoListFun), new object[] { AddFileList[i], false });
                }
            }
        }
        private void bt_ImportsFile_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                #region 获得选择的文件
                Microsoft.Win32.OpenFileDialog openFileDialog = new Microsoft.Win32.OpenFileDialog();
                openFileDialog.InitialDirectory = CfgHandle.FolderPath;
                openFileDialog.Filter = "All File|*.jpg;*.bmp;*.png;*.pdf|JPG|*.jpg|PNG|*.png|BMP|*.bmp|PDF|*.pdf";
                openFileDialog.Multiselect = true;
                if ((bool)openFileDialog.ShowDialog() == true)
                {
                    string[] selectFiles = openFileDialog.FileNames;


                    // AddFileList is shared with the worker thread; it is filled in full before
                    // the thread starts and read by it afterwards.
                    AddFileList.Clear();
                    for (int i = 0; i < selectFiles.Length; i++)
                    {
                        AddFileList.Add(selectFiles[i]);
                    }
                    // The thread is started before StartWaitDialog, so files are added while the
                    // wait dialog is showing.
                    Thread TmpThread = new Thread(AddFileToPhotoListRunPro); //文件加载独立线程执行 
                    TmpThread.Start();
                    StartWaitDialog(3, true);
                }
                #endregion
            }
            catch (System.Exception)
            {
            }
        }
        private void AddFileToPhotoListFun(string path, bool isOver)
        {
            // Adds one entry to the list on the UI thread. The steps under isOver run only after
            // the final file.
            ShowAtPhotoListEx(path, 120, 90, true); //多线程绘制UI        
            if (isOver == true)
            {
                StopWaitDialog();
                if (PhotoList.Items.Count > 0)
                {
                    // In recognition mode the first list entry, not the last imported file, is
                    // opened in the OCR view once loading ends.
                    if (CfgHandle.iModuleType == 7)//识别模式选取第0张图片
                    {
                        PreviewItem aPreviewItem = (PreviewItem)PhotoList.Items[0];
                        string fileName = aPreviewItem.FilePath;

                        if (System.IO.File.Exists(fileName))
                        {
                            OcrMod.toOpenImageAndShow(fileName, this);
                        }
                    }
                }
            }
        }
        private void bt_PhotoListDelete_Click(object sender, RoutedEventArgs e)
        {
            //可能会受到UI的影响
            try
            {
                // Removing an item shifts the ones after it down, so the inner loop steps its
                // index back after each removal; the outer loop repeats the pass until an entire
                // pass finds nothing selected. DelFlag holds only the result for the last item
                // checked, so the loop ends as soon as a pass's last item is unselected.
                while (PhotoList.Items.Count > 0)
                {
                    bool DelFlag = false;
                    for (int i = 0; i < PhotoList.Items.Count; i++)
                    {
                        PreviewItem aPreviewItem = (PreviewItem)PhotoList.Items[i];
                        DelFlag = aPreviewItem.IsSelect;
                        if (DelFlag == true)
                        {
                            if (CfgHandle.iModuleType == 7)
                            {
                                string sel_fileName = aPreviewItem.FilePath;
                                //如果是识别模式，识别队列也要删除
                                for (int j = 0; j < OcrHelp.ocrFileList.Count; j++)
                                {
                                    if (OcrHelp.ocrFileList[j].FilePath == sel_fileName)
                                    {
                                        OcrHelp.ocrFileList.RemoveAt(j);
                                    }
                                }
                                //预览区域也要删除
                                for (int j = 0; j < PreviewImgList.Items.Count; j++)
                                {
                                    PreviewItem TmpItem = (PreviewItem)PreviewImgList.Items[j];
                                    if (TmpItem.FilePath == sel_fileName)
                                    {
                                        PreviewImgList.Items.RemoveAt(j);
                                    }
                                }
                            }
                            //照片列表删除选中项
                            PhotoList.Items.RemoveAt(i);
                            i--;
                        }
                    }
                    if (DelFlag == false) { break; }
                }
                // Labels are renumbered and photoOrder is reset to the remaining count, so the
                // next numbered item continues from the list length.
                UpdateItemOrderText();
                CfgHandle.photoOrder = PhotoList.Items.Count;
            }
            catch (System.Exception)
            {
            }
        }
        private void bt_PhotoSelectAll_Click(object sender, RoutedEventArgs e)
        {//可能会受到UI的影响             
            if (PhotoList.Items.Count <= 0)
            {
                return;
            }
            // TmpFlag keeps the flag's old value while the module flag is flipped. An old value of
            // false means "select all now"; modules other than 1, 2 and 7 keep true and always
            // deselect.
            bool TmpFlag = true;
            if (CfgHandle.iModuleType == 1)
            {
                TmpFlag = CfgHandle.DocumentParmObj.SelectAllFlag;
                if (CfgHandle.DocumentParmObj.SelectAllFlag == false)
                {
                    CfgHandle.DocumentParmObj.SelectAllFlag = true;
                }
                else
                {
                    CfgHandle.DocumentParmObj.SelectAllFlag = false;
                }
            }
            if (CfgHandle.iModuleType == 2)
            {
                TmpFlag = CfgHandle.BookParmObj.SelectAllFlag;
                if (CfgHandle.BookParmObj.SelectAllFlag == false)
                {
                    CfgHandle.BookParmObj.SelectAllFlag = true;
                }
                else
                {
                    CfgHandle.BookParmObj.SelectAllFlag = false;
                }
            }
            if (CfgHandle.iModuleType == 7)
            {
                TmpFlag = CfgHandle.OcrParmObj.SelectAllFlag;
                if (CfgHandle.OcrParmObj.SelectAllFlag == false)
                {
                    CfgHandle.OcrParmObj.SelectAllFlag = true;
                }
                else
                {
                    CfgHandle.OcrParmObj.SelectAllFlag = false;
                }
            }

            if (TmpFlag == false)
            {
                bt_PhotoSelectAll.SetResourceReference(ToolTipProperty, "Tips_DeselectAll");
                bt_PhotoSelectAll.Image = new BitmapImage(new Uri(@"/Images/bt_selectcancel.png", UriKind.Relative));
                // Realised items are changed through their CheckBox so the Checked handler runs.
                // Items without a container have IsSelect set directly on the data.
                for (int i = 0; i < PhotoList.Items.Count; i++)
                {
                    ListBoxItem listBoxItem3 = (ListBoxItem)(PhotoList.ItemContainerGenerator.ContainerFromItem(PhotoList.Items[i]));
                    if (listBoxItem3 == null) { ((PreviewItem)PhotoList.Items[i]).IsSelect = true; continue; }
                    CheckBox aCheckBox = FindFirstVisualChild2<CheckBox>(listBoxItem3, "PhotoItemCheckBox");
                    aCheckBox.IsChecked = true;//触发了CheckBox_Checked事件 
                }
            }
            else
            {
                bt_PhotoSelectAll.SetResourceReference(ToolTipProperty, "Tips_SelectAll");
                bt_PhotoSelectAll.Image = new BitmapImage(new Uri(@"/Images/bt_selectall.png", UriKind.Relative));
                for (int i = 0; i < PhotoList.Items.Count; i++)
                {
                    ListBoxItem listBoxItem3 = (ListBoxItem)(PhotoList.ItemContainerGenerator.ContainerFromItem(PhotoList.Items[i]));
                    if (listBoxItem3 == null) { ((PreviewItem)PhotoList.Items[i]).IsSelect = false; continue; }
                    CheckBox aCheckBox = FindFirstVisualChild2<CheckBox>(listBoxItem3, "PhotoItemCheckBox");
                    aCheckBox.IsChecked = false;//触发了CheckBox_Checked事件
                }
            }
        }
        private void bt_Photo_up_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                int item_index = 0;
                int item_destination = 0;
                // The clicked button's ListBoxItem is found from the button, and its item is then
                // found again in the list by FilePath; the first entry with that path wins.
                object obj = ((ListBoxItem)PhotoList.ContainerFromElement((Button)sender)).Content;
                PreviewItem aPreviewItem = (PreviewItem)obj;
                string fileName = aPreviewItem.FilePath;
                for (int i = 0; i < PhotoList.Items.Count; i++)
                {
                    PreviewItem aPreviewItemtmp = (PreviewItem)PhotoList.Items[i];
                    if (fileName == aPreviewItemtmp.FilePath)
                    {
                        item_index = i;
                        break;
                    }
                }
                // The item above is removed and reinserted at the clicked item's old index, which
                // moves the clicked item up one place. Example: A,B,C and clicking C gives index 2
                // and destination 1; removing B gives A,C, and inserting B at 2 gives A,C,B. At
                // index 0 the same item is removed and reinserted, so the order does not change.
                item_destination = item_index - 1;
                if (item_destination < 0)
                {
                    item_destination = 0;
                }
                ListBoxItem listBoxItem3 = (ListBoxItem)(PhotoList.ItemContainerGenerator.ContainerFromItem(PhotoList.Items[item_index]));
                TextBlock orderTextBlock = FindFirstVisualChild2<TextBlock>(listBoxItem3, "OrderTextBlock");
                // The clicked item moves from 0-based item_index to item_index-1, so its new
                // 1-based label is item_index.
                orderTextBlock.Text = Convert.ToString(item_index);
                PreviewItem aPreviewItem1 = (PreviewItem)PhotoList.Items[item_destination];
                PhotoList.Items.Remove(aPreviewItem1);
                // In recognition mode the OCR queue gets the same remove and insert by index, so
                // it must list the same items in the same order as PhotoList.
                if (CfgHandle.iModuleType == 7)//文件对应好才行
                {
                    OcrHelp.ocrFileList.Remove(aPreviewItem1);
                }
                aPreviewItem1.Order = Convert.ToString(item_index + 1);
                PhotoList.Items.Insert(item_index, aPreviewItem1);

                if (CfgHandle.iModuleType == 7)//文件对应好才行
                {
                    OcrHelp.ocrFileList.Insert(item_index, aPreviewItem1);
                }
            }
            catch (Exception)
            {
            }

        }
        private void bt_Photo_down_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                int item_index = 0;
                int item_destination = 0;
                object obj = ((ListBoxItem)PhotoList.ContainerFromElement((Button)sender)).Content;
                PreviewItem aPreviewItem = (PreviewItem)obj;
                string fileName = aPreviewItem.FilePath;
                for (int i = 0; i < PhotoList.Items.Count; i++)
                {
                    PreviewItem aPreviewItemtmp = (PreviewItem)PhotoList.Items[i];
                    if (fileName == aPreviewItemtmp.FilePath)
                    {
                        item_index = i;
                        break;
                    }
                }
                // The last item cannot move down.
                if (item_index == (PhotoList.Items.Count - 1))
                {
                    return;
                }
                // The item below is removed and reinserted at the clicked item's index, putting it
                // above. Example: A,B,C and clicking A gives destination 1; A is labelled "2", B's
                // Order becomes "1", removing B gives A,C, and inserting at 0 gives B,A,C.
                item_destination = item_index + 1;
                if (item_destination > PhotoList.Items.Count - 1)
                {
                    item_destination = PhotoList.Items.Count - 1;
                }
                ListBoxItem listBoxItem3 = (ListBoxItem)(PhotoList.ItemContainerGenerator.ContainerFromItem(PhotoList.Items[item_index]));
                TextBlock orderTextBlock = FindFirstVisualChild2<TextBlock>(listBoxItem3, "OrderTextBlock");
                orderTextBlock.Text = Convert.ToString(item_destination + 1);
                PreviewItem aPreviewItem1 = (PreviewItem)PhotoList.Items[item_destination];
                aPreviewItem1.Order = Convert.ToString(item_destination);
                PhotoList.Items.Remove(aPreviewItem1);
                if (CfgHandle.iModuleType == 7)//文件对应好才行
                {
                    OcrHelp.ocrFileList.Remove(aPreviewItem1);
                }
                // After the removal this branch is taken only when the clicked item was second to
                // last. Count-1 then equals item_index, so both branches insert PhotoList at the
                // same position.
                if (item_destination > PhotoList.Items.Count - 1)
                {
                    PhotoList.Items.Insert(PhotoList.Items.Count - 1, aPreviewItem1);

                    if (CfgHandle.iModuleType == 7)//文件对应好才行
                    {
                        OcrHelp.ocrFileList.Insert(PhotoList.Items.Count - 1, aPreviewItem1);
                    }
                }
                else
                {
                    PhotoList.Items.Insert(item_index, aPreviewItem1);

                    if (CfgHandle.iModuleType == 7)//文件对应好才行
                    {
                        OcrHelp.ocrFileList.Insert(item_index, aPreviewItem1);
                    }
                }
            }
            catch (Exception)
            {
            }

        }
        /// <summary>
        /// 直接取的预览图的信息来生成的,如果用户修改了预览显示的份数请不要用此方法编辑图片.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bt_Photo_rotatel_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Each click writes its time into the slot the previous click did not use, so dt1
                // and dt2 hold the last two click times. A click within 600 ms of the previous one
                // is ignored.
                if (Ro_BtDown == true)
                {
                    Ro_BtDown = false;
                    dt1 = DateTime.Now;
                }
                else
                {
                    Ro_BtDown = true;
                    dt2 = DateTime.Now;
                }
                TimeSpan ts = dt1.Subtract(dt2);
                double dTotalMillis = Math.Abs(ts.TotalMilliseconds);
                if (dTotalMillis < 600) { return; }

                object obj = ((ListBoxItem)PhotoList.ContainerFromElement((Button)sender)).Content;
                PreviewItem aPreviewItem = (PreviewItem)obj;
                string fileName = aPreviewItem.FilePath;
                int item_index = 0;
                for (int i = 0; i < PhotoList.Items.Count; i++)
                {
                    PreviewItem aPreviewItemtmp = (PreviewItem)PhotoList.Items[i];
                    if (fileName == aPreviewItemtmp.FilePath)
                    {
                        item_index = i;
                        break;
                    }
                }
                // A new PreviewItem with the same name, path, order and selection replaces the old
                // one at the same index. Its thumbnail is built from the file with a left rotation
                // at the 120 x 90 thumbnail size.
                PreviewItem item3 = new PreviewItem();
                item3.FileName = aPreviewItem.FileName;
                item3.FilePath = aPreviewItem.FilePath;
                item3.Order = aPreviewItem.Order;
                item3.IsSelect = aPreviewItem.IsSelect;
                item3.SourceImage = CfgHandle.CreateImageSourceThumbnia(fileName, 120, 90, CfgHandle.Rotate.Left);
                PhotoList.Items.Remove(aPreviewItem);
                PhotoList.Items.Insert(item_index, item3);
                // The OCR queue swaps the old item for the new one at the PhotoList index, which
                // keeps the two lists aligned when they were aligned before.
                if (CfgHandle.iModuleType == 7)//识别模式下，识别队列也要须改变
                {
                    OcrHelp.ocrFileList.Remove(aPreviewItem);
                    OcrHelp.ocrFileList.Insert(item_index, item3);
                }
            }
            catch (System.Exception)
            {
            }
        }
        private void bt_Photo_rotater_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Same 600 ms double-click guard as the left rotation, sharing Ro_BtDown, dt1 and
                // dt2, so a left click followed quickly by a right click is also ignored.
                if (Ro_BtDown == true)
                {
                    Ro_BtDown = false;
                    dt1 = DateTime.Now;
                }
                else
                {
                    Ro_BtDown = true;
                    dt2 = DateTime.Now;
                }
                TimeSpan ts = dt1.Subtract(dt2);
                double dTotalMillis = Math.Abs(ts.TotalMilliseconds);
                if (dTotalMillis < 600) { return; }

                object obj = ((ListBoxItem)PhotoList.ContainerFromElement((Button)sender)).Content;
                PreviewItem aPreviewItem = (PreviewItem)obj;
                string fileName = aPreviewItem.FilePath;
                int item_index = 0;
                PreviewItem aPreviewItemtmp;
                for (int i = 0; i < PhotoList.Items.Count; i++)
                {
                    aPreviewItemtmp = (PreviewItem)PhotoList.Items[i];
                    if (fileName == aPreviewItemtmp.FilePath)
                    {
                        item_index = i;
                        break;
                    }
                }
                // Same replacement as the left rotation, with the thumbnail rotated right.
                PreviewItem item3 = new PreviewItem();
                item3.FileName = aPreviewItem.FileName;
                item3.FilePath = aPreviewItem.FilePath;
                item3.Order = aPreviewItem.Order;
                item3.IsSelect = aPreviewItem.IsSelect;
                item3.SourceImage = CfgHandle.CreateImageSourceThumbnia(fileName, 120, 90, CfgHandle.Rotate.Right);
                PhotoList.Items.Remove(aPreviewItem);
                PhotoList.Items.Insert(item_index, item3);
                if (CfgHandle.iModuleType == 7)//识别模式下，识别队列也要须改变
                {
                    OcrHelp.ocrFileList.Remove(aPreviewItem);
                    OcrHelp.ocrFileList.Insert(item_index, item3);
                }
            }
            catch (Exception)
            {

            }
        }
        private void bt_Photo_delete_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                object obj = ((ListBoxItem)PhotoList.ContainerFromElement((Button)sender)).Content;
                PreviewItem aPreviewItem = (PreviewItem)obj;
                string sel_fileName = aPreviewItem.FilePath;
                // In recognition mode the file is first removed by path from the OCR queue and the
                // preview list, then the item is removed from PhotoList.
                if (CfgHandle.iModuleType == 7)
                {
                    //如果是识别模式，识别队列也要删除
                    for (int i = 0; i < OcrHelp.ocrFileList.Count; i++)
                    {
                        if (OcrHelp.ocrFileList[i].FilePath == sel_fileName)
                        {
                            OcrHelp.ocrFileList.RemoveAt(i);
                        }
                    }
                    //预览区域也要删除
                    for (int i = 0; i < PreviewImgList.Items.Count; i++)
                    {
                        PreviewItem TmpItem = (PreviewItem)PreviewImgList.Items[i];
                        if (TmpItem.FilePath == sel_fileName)
                        {
                            PreviewImgList.Items.RemoveAt(i);
                        }
                    }
                }
                PhotoList.Items.Remove(aPreviewItem);
                // Renumbering and resetting photoOrder match the multi-delete path, so both delete
                // buttons leave the same state.
                UpdateItemOrderText();
                CfgHandle.photoOrder = PhotoList.Items.Count;
            }
            catch (Exception)
            {
            }
        }
        private void PhotoList_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            try
            {
                if (PhotoList.SelectedItems.Count > 0)
                {
                    // Each pass reads PhotoList.SelectedItem, and the file opens in the external
                    // preview only if it still exists on disk.
                    for (int i = 0; i < PhotoList.SelectedItems.Count; i++)
                    {
                        PreviewItem sel_item = (PreviewItem)PhotoList.SelectedItem;
                        string fileName = sel_item.FilePath;
                        if (System.IO.File.Exists(fileName))
                        {
                            CfgHandle.OpenFileAndPreview(fileName);
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        private void PhotoItemBorder_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Clicking an item's border opens its image in the OCR/contract view in modules 7
                // and 8 only; other modules ignore the click.
                object obj = ((ListBoxItem)PhotoList.ContainerFromElement((Border)sender)).Content;
                PreviewItem sel_item = (PreviewItem)obj;
                string fileName = sel_item.FilePath;
                if (System.IO.File.Exists(fileName))
                {
                    if (CfgHandle.iModuleType == 7 || CfgHandle.iModuleType == 8)
                    {
                        OcrMod.toOpenImageAndShow(fileName, this);
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        private void StartUdiskWaitDialog(int changeType)
        {
            // Polls once a second while a modal wait dialog is shown. changeType 0 waits for a new
            // logical drive, and any other value waits for the camera to open. waitExCount counts
            // the ticks.
            waitExCount = 0;
            DispatcherTimer timer = new DispatcherTimer();
            timer.Interval = new TimeSpan(0, 0, 0, 0, 1000);
            timer.Tick += new EventHandler((c, e) =>
            {
                // The count is tested before it is incremented, so the ticks see 0 to 10 without
                // timing out and the twelfth tick shows message 10. The timeout branch does not
                // return, so that tick still runs the check below.
                if (waitExCount > 10)
                {
                    timer.Stop();
                    if (iWaitDialogEx != null)
                    {
                        iWaitDialogEx.Close();
                        iWaitDialogEx = null;
                        waitExCount = 0;
                    }
                    var aMsgDialog = new JALDEFEN.Msgbox.MsgDialog() { TipsIndex = 10 };
                    aMsgDialog.ShowDialog();
                }
                if (changeType == 0)
                {
                    // A drive count above the saved TmpDriverCount means a drive was added; the
                    // last drive in the list is opened and U-disk mode is switched on.
                    string[] files = Environment.GetLogicalDrives();
                    if (files.Length > TmpDriverCount)
                    {
                        timer.Stop();
                        string selFile = files[files.Length - 1];
                        CfgHandle.OpenFileAndPreview(selFile);
                        CfgHandle.isUdiskMode = true;
                        StopUdiskWaitDialog();
                    }
                }
                else
                {
                    if (CameraHelp.MainCamObj.OpenStatus == true)
                    {
                        timer.Stop();
                        CfgHandle.isUdiskMode = false;
                        CfgHandle.CheckAppointFunDevice(this);
                        StopUdiskWaitDialog();
                    }
                }
                waitExCount++;
            }
            );
            // The timer starts before ShowDialog because ShowDialog blocks here until
            // StopUdiskWaitDialog closes the dialog from a tick.
            timer.Start();

            iWaitDialogEx = new WaitDialog.WaitDialogEx();
            if (changeType == 0)
            {
                iWaitDialogEx.TipsIndex = 19;
            }
            else
            {
                iWaitDialogEx.TipsIndex = 20;
            }
            iWaitDialogEx.Owner = this;
            iWaitDialogEx.ShowDialog();
        }
        private void StopUdiskWaitDialog()
        {
            // Clearing iWaitDialogEx also re-enables capture, which refuses to run while it is
            // set, and resets the tick count for the next wait.
            if (iWaitDialogEx != null)
            {
                iWaitDialogEx.Close();
                iWaitDialogEx = null;
                waitExCount = 0;
            }
        }
        #region 文字识别时悬浮预览图的滚动操作
        private void scrList_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            //自己处理,没有继续交给 scrList 处理
            MouseWheelEventArgs arg = new MouseWheelEventArgs(e.MouseDevice, e.Timestamp, e.Delta);
            // A new MouseWheelEvent with the same device, time and delta is raised directly on
            // scrList, so the wheel scrolls that ScrollViewer.
            arg.RoutedEvent = MouseWheelEvent;
            arg.Source = sender;
            scrList.RaiseEvent(arg);
        }
        #endregion
        #region 照片预览区滚动操作
        private void scrollPhotoList_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // Same re-raise as above, aimed at the photo list's ScrollViewer.
            MouseWheelEventArgs arg = new MouseWheelEventArgs(e.MouseDevice, e.Timestamp, e.Delta);
            arg.RoutedEvent = MouseWheelEvent;
            arg.Source = sender;
            scrollPhotoList.RaiseEvent(arg);
        }
        #endregion
        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter finishes an ongoing rename when one is active. Otherwise it triggers the shoot
            // button, whose handler is called with null sender and arguments.
            if (e.Key == Key.Return)
            {
                if (iRenameFlag)
                {
                    iRenameFlag = false;
                    RenamePro();
                    return;
                }
                bt_shoot_Click(null, null);
            }
        }
        private void PrintPreview()
        {
        }
        private void PrintSet()
        {
        }
        private void PrintImage(string filepath)
        {
            try
            {
                // DocumentName carries the image path to printDocument_PrintPage, which reloads
                // the file from it. StandardPrintController prints without the progress dialog.
                printDocument.DocumentName = filepath;
                printDialog.Document = printDocument;
                System.Drawing.Printing.StandardPrintController sdt = new System.Drawing.Printing.StandardPrintController();
                printDocument.PrintController = sdt;
                if (printDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    printDocument.Print();
                }
            }
            catch (Exception)
            {
            }
        }
        private void PrintPDF(string filepath)
        {
            try
            {
                // The PDF is loaded with Spire.Pdf and its own PrintDocument is bound to the
                // dialog and printed; printDocument_PrintPage is not used for PDFs.
                pdfDocument.LoadFromFile(filepath);
                printDialog.Document = pdfDocument.PrintDocument;
                System.Drawing.Printing.StandardPrintController sdt = new System.Drawing.Printing.StandardPrintController();
                printDocument.PrintController = sdt;
                if (printDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    pdfDocument.PrintDocument.Print();
                }
            }
            catch (Exception)
            {
            }
        }
        private void printDocument_PrintPage(object sender, PrintPageEventArgs e)
        {
            string path = printDocument.DocumentName;
            // If the file no longer exists, nothing is drawn for the page.
            if (System.IO.File.Exists(path) == false) { return; }
            Bitmap img2 = new Bitmap(printDocument.DocumentName);
            int left = (int)printDocument.PrinterSettings.DefaultPageSettings.PrintableArea.Left;
            int top = (int)printDocument.PrinterSettings.DefaultPageSettings.PrintableArea.Top;
            int width = (int)printDocument.PrinterSettings.DefaultPageSettings.PrintableArea.Right - left;
            int height = (int)printDocument.PrinterSettings.DefaultPageSettings.PrintableArea.Bottom - top;
            // In landscape the printable width and height are swapped, and so are left and top.
            bool isLandscape = printDocument.PrinterSettings.DefaultPageSettings.Landscape;//横向
            if (isLandscape) //横向
            {
                height = (int)printDocument.PrinterSettings.DefaultPageSettings.PrintableArea.Right - left;
                width = (int)printDocument.PrinterSettings.DefaultPageSettings.PrintableArea.Bottom - top;
                int tmpPos = left;
                left = top;
                top = tmpPos;
            }
            float PosX = 0;
            float PosY = 0;
            //以下算法不会导致图片变形
            float NewWidthPix;
            float NewHeightPix;
            float HorRsl = img2.HorizontalResolution;
            float VerRsl = img2.VerticalResolution;//图片的分辨率;
            // Pixel size divided by DPI and multiplied by 100 gives the size in hundredths of an
            // inch, the default page unit, so the image prints at its real size without
            // distortion. Example: 3000 x 2400 px at 300 DPI becomes 1000 x 800, that is 10 x 8
            // inches.
            NewWidthPix = img2.Width * 100 / img2.HorizontalResolution;
            NewHeightPix = img2.Height * 100 / img2.VerticalResolution;
            Bitmap bitmap = new Bitmap((int)NewWidthPix, (int)NewHeightPix);
            Graphics g = Graphics.FromImage(bitmap);
            g.DrawImage(img2, 0.0f, 0.0f, NewWidthPix, NewHeightPix);
            g.Dispose();
            bitmap.SetResolution(HorRsl, VerRsl);
            // Centres the image in the printable area with integer halves. Example: a width of 800
            // and a bitmap width of 600 give PosX 100.
            PosY = (height - bitmap.Height) / 2;
            PosX = (width - bitmap.Width) / 2;
            e.Graphics.DrawImage(bitmap, new Rectangle((int)PosX, (int)PosY, bitmap.Width, bitmap.Height), 0, 0, bitmap.Width, bitmap.Height, GraphicsUnit.Pixel);
            bitmap.Dispose();
            img2.Dispose();
        }
        private void XDireRd_Checked(object sender, RoutedEventArgs e)
        {
            // The X radio button sets the merge direction flag to true and the Y button sets it to
            // false.
            CfgHandle.mergeXYDir = true;
        }
        private void YDireRd_Checked(object sender, RoutedEventArgs e)
        {
            CfgHandle.mergeXYDir = false;
        }
        #region 结果文件查看操作
        private void CloseImgBt_Click(object sender, RoutedEventArgs e)
        {
            // Leaves picture mode, restores the camera or image view for the current module and
            // clears the imported file path, then shows the settings and focus buttons again.
            CfgHandle.ContractParmObj.IsPictureMode = false;
            CfgHandle.ShowCameraOrImage(CfgHandle.iModuleType, this);
            ContractMod.importFilePath = "";
            #region 打开文件才给予证件集选项
            // In module 8 the cut type combo box, which is disabled while a file is open, is
            // enabled again.
            if (CfgHandle.iModuleType == 8)
            {
                ContractMod.CutTypeCbBox.IsEnabled = true;
            }
            #endregion
            tool_ctl.bt_set.Visibility = Visibility.Visible;
            tool_ctl.bt_focus.Visibility = Visibility.Visible;
        }
        #endregion
    }
}
