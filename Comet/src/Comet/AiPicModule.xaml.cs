/*
 * Wires the AI-picture panel's option boxes to the shared settings in CfgHandle.AiPicParmObj and
 * to the camera, the main window's controls and the output file names. UserControl_Loaded first
 * restores each box from the settings, then attaches the change handlers, sets the isCanDo gate
 * and, if the AI-picture module is active, runs ModuleChangeEvent. Each handler writes the new
 * index back into the settings and reshapes the MainWindow found with Window.GetWindow.
 * ModuleChangeEvent replays the handlers with null arguments to rebuild the window from the stored
 * settings. ExportAiPicFile sends each selected photo to a remote image service on its own STA
 * thread, and the two path builders derive file names from Format and NameType.
 */
using comet.Msgbox;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using comet.Enums;

namespace comet
{
    /// <summary>
    /// AiPicModule.xaml 的交互逻辑
    /// </summary>
    public partial class AiPicModule : System.Windows.Controls.UserControl
    {
        #region 变量

        /// <summary>
        /// Gate for all the change handlers: it stays false until UserControl_Loaded has restored
        /// the boxes, so selections made during restore are not written back or applied. It also
        /// must be true before ModuleChangeEvent can replay the handlers, or each of them returns
        /// early.
        /// </summary>
        private bool isCanDo = false;

        #endregion
        /// <summary>
        /// The last path built by GetCapturePath; nothing else in this class sets it.
        /// </summary>
        public string CapturePath = "";

        public AiPicModule()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 参数初始化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            CutTypeCbBox.SelectedIndex = CfgHandle.AiPicParmObj.CutType;
            PageModeCbBox.SelectedIndex = CfgHandle.AiPicParmObj.PageType;
            ScanModeCbBox.SelectedIndex = CfgHandle.AiPicParmObj.ScanMode;
            // A stored Format outside the range of FormatCbBox's items is reset to 0 in the
            // settings object itself, so the bad value is replaced before the box and the camera
            // use it. For example, a stored 7 with four items becomes 0.
            if (CfgHandle.AiPicParmObj.Format >= FormatCbBox.Items.Count || CfgHandle.AiPicParmObj.Format < 0)
            {
                CfgHandle.AiPicParmObj.Format = 0;     //防止异常退出导致的格式问题
            }
            FormatCbBox.SelectedIndex = CfgHandle.AiPicParmObj.Format;
            NameTypeCbBox.SelectedIndex = CfgHandle.AiPicParmObj.NameType;
            ImageSourceCbBox.SelectedIndex = CfgHandle.AiPicParmObj.ImageSource;
            PrefixTextBox.Text = CfgHandle.AiPicParmObj.Prefix;

            // The handlers are attached only after every box has been filled from the settings.
            ImageSourceCbBox.SelectionChanged += new SelectionChangedEventHandler(ImageSourceCbBoxChanged);
            NameTypeCbBox.SelectionChanged += new SelectionChangedEventHandler(NameTypeCbBoxChanged);
            ScanModeCbBox.SelectionChanged += new SelectionChangedEventHandler(ScanModeCbBoxChanged);
            CutTypeCbBox.SelectionChanged += new SelectionChangedEventHandler(CutTypeCbBoxChanged);
            PageModeCbBox.SelectionChanged += new SelectionChangedEventHandler(PageModeCbBoxChanged);
            FormatCbBox.SelectionChanged += new SelectionChangedEventHandler(FormatCbBoxChanged);

            isCanDo = true;

            // The window is rebuilt from the settings only when the AI-picture module is the
            // active one; isCanDo is already true here, so the replayed handlers run.
            if (CfgHandle.iModuleType == (int)ModuleType.AiPic)
            {
                this.ModuleChangeEvent();
            }
        }

        /// <summary>
        /// 导出格式改变响应函数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FormatCbBoxChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!isCanDo)
            {
                return;
            }

            // The export format is stored first, then passed to the camera at the index selected
            // in the main window's device box.
            CfgHandle.AiPicParmObj.Format = FormatCbBox.SelectedIndex;
            MainWindow FatherWin = (MainWindow)System.Windows.Window.GetWindow(this);
            int ind = FatherWin.DevNameCbBox.SelectedIndex;
            CameraHelp.SetFormatType(ind, CfgHandle.AiPicParmObj.Format);
        }

        /// <summary>
        /// 裁剪模式改变响应函数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CutTypeCbBoxChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!isCanDo)
            {
                return;
            }

            MainWindow win = (MainWindow)System.Windows.Window.GetWindow(this);

            CfgHandle.AiPicParmObj.CutType = CutTypeCbBox.SelectedIndex;
            int ind = win.DevNameCbBox.SelectedIndex;
            CameraHelp.SetCutType(ind, CfgHandle.AiPicParmObj.CutType);
            // Only index 2 hands control to the main toolbar's cut button. For any other cut type,
            // a manual crop mark still on screen is reset to an empty rectangle and hidden, so no
            // stale region stays in use.
            if (CfgHandle.AiPicParmObj.CutType != 2)
            {
                if (win.ManualCutMark.Visibility == Visibility.Visible)
                {
                    Rect rectEmpty = new Rect(0, 0, 0, 0);
                    win.ManualCutMark.UpdateMarkAndRegion(rectEmpty);
                    win.ManualCutMark.Visibility = System.Windows.Visibility.Hidden;
                }
            }
            else
            {
                win.tool_ctl.bt_cut_Click(null, null);
            }
        }

        /// <summary>
        /// 页模式改变响应函数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PageModeCbBoxChanged(object sender, SelectionChangedEventArgs e)
        {
            // Exceptions raised while reshaping the window are caught and ignored, so this handler
            // never throws to its caller.
            try
            {
                if (!isCanDo)
                {
                    return;
                }

                MainWindow win = (MainWindow)System.Windows.Window.GetWindow(this);
                CfgHandle.AiPicParmObj.PageType = PageModeCbBox.SelectedIndex;

                //单页
                if (CfgHandle.AiPicParmObj.PageType == 0)
                {
                    win.PhotoPanel.Visibility = Visibility.Collapsed;
                    win.AiPicMod.Upload.IsEnabled = true;
                }
                else
                {
                    win.PhotoPanel.Visibility = Visibility.Visible;
                    win.AiPicMod.Upload.IsEnabled = false;

                    // Formats 0 to 3 show the plain export button; any other index swaps it for
                    // the merge selection area.
                    if (CfgHandle.AiPicParmObj.Format == 0
                        || CfgHandle.AiPicParmObj.Format == 3
                        || CfgHandle.AiPicParmObj.Format == 1
                        || CfgHandle.AiPicParmObj.Format == 2)
                    {
                        win.bt_export.Visibility = Visibility.Visible;
                        win.MergeSelectArea.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        win.bt_export.Visibility = Visibility.Collapsed;
                        win.MergeSelectArea.Visibility = Visibility.Visible;
                    }

                    // Switching into multi-page mode clears the photo list, so earlier pictures do
                    // not carry over.
                    if (win.PhotoList.Items.Count > 0)
                    {
                        win.PhotoList.Items.Clear();
                    }
                }
            }
            catch (System.Exception ex) { }
        }

        /// <summary>
        /// 扫描模式响应函数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ScanModeCbBoxChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!isCanDo)
            {
                return;
            }

            CfgHandle.AiPicParmObj.ScanMode = ScanModeCbBox.SelectedIndex;

            MainWindow win = (MainWindow)System.Windows.Window.GetWindow(this);
            //更新自动拍照按钮字符串
            CfgHandle.UpdateAutoWiseBtText(win);
            // The button text is refreshed first; an automatic capture that is running is then
            // stopped so it does not keep going under the old scan mode.
            if (CfgHandle.iAutoWiseFlag)
            {
                CfgHandle.StopAutoWise(win);
            }
        }

        /// <summary>
        /// 操命名模式改变响应函数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void NameTypeCbBoxChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!isCanDo)
            {
                return;
            }

            // Only the setting is stored; the name is applied later, when returnExportFilePath or
            // GetCapturePath builds a path.
            CfgHandle.AiPicParmObj.NameType = NameTypeCbBox.SelectedIndex;
        }

        /// <summary>
        /// 图像源内容改变响应函数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ImageSourceCbBoxChanged(object sender, SelectionChangedEventArgs e)
        {
            MainWindow win = (MainWindow)System.Windows.Window.GetWindow(this);
            if (!isCanDo)
            {
                return;
            }

            // Index 1 is treated as local images and index 0 as the camera; for any other index
            // only the setting is stored. The local branch disables the device, video format and
            // resolution boxes and shows ImgPreview in place of the live preview. The camera
            // branch enables them again and also clears ImgPreview.Source and the OCR module's
            // open-image flag.
            CfgHandle.AiPicParmObj.ImageSource = ImageSourceCbBox.SelectedIndex;

            //本地
            if (CfgHandle.AiPicParmObj.ImageSource == 1)
            {
                win.bt_shoot.Visibility = Visibility.Collapsed;
                win.PhotoPanel.Visibility = Visibility.Visible;
                win.tool_ctl.Visibility = Visibility.Collapsed;

                win.AiPicMod.Multi.IsEnabled = false;
                win.AiPicMod.NoCut.IsEnabled = true;
                win.AiPicMod.NoCut.IsSelected = true;
                win.PhotoMenu_InsertImg.Visibility = Visibility.Collapsed;
                win.CameraPreview.Visibility = Visibility.Hidden;
                win.ImgPreview.Visibility = Visibility.Visible;
                win.DevNameCbBox.IsEnabled = false;
                win.VideoFormatCbBox.IsEnabled = false;
                win.ResolutionCbBox.IsEnabled = false;
            }
            //摄像头
            else if (CfgHandle.AiPicParmObj.ImageSource == 0)
            {
                win.bt_shoot.Visibility = Visibility.Visible;
                win.PhotoPanel.Visibility = Visibility.Collapsed;
                win.AiPicMod.Multi.IsEnabled = true;

                win.DevNameCbBox.IsEnabled = true;
                win.VideoFormatCbBox.IsEnabled = true;
                win.ResolutionCbBox.IsEnabled = true;
                win.AiPicMod.NoCut.IsEnabled = true;
                win.tool_ctl.bt_set.Visibility = Visibility.Visible;
                win.tool_ctl.bt_focus.Visibility = Visibility.Visible;
                win.tool_ctl.Visibility = Visibility.Visible;
                win.PhotoMenu_InsertImg.Visibility = Visibility.Visible;
                win.CameraPreview.Visibility = Visibility.Visible;
                win.ImgPreview.Source = null;
                win.ImgPreview.Visibility = Visibility.Hidden;
                win.OcrMod.isOpenImage = false;
                win.AiPicMod.Diy.IsEnabled = true;
            }
        }

        /// <summary>
        /// 当模式改变时，需要改变的控件状态
        /// </summary>
        public void ModuleChangeEvent()
        {
            // The camera gets the stored cut type, colour type 0 and black-edge removal off before
            // the handlers run. The handlers take no data from their arguments, so passing null
            // makes each one re-apply the current box index to the settings and the window.
            MainWindow win = (MainWindow)System.Windows.Window.GetWindow(this);
            int ind = win.DevNameCbBox.SelectedIndex;
            CameraHelp.SetCutType(ind, CfgHandle.AiPicParmObj.CutType);
            CameraHelp.SetColorType(ind, 0);
            CameraHelp.SetDeleteBlackEdge(false);
            this.NameTypeCbBoxChanged(null, null);
            ImageSourceCbBoxChanged(null, null);
            PageModeCbBoxChanged(null, null);
            CutTypeCbBoxChanged(null, null);
            FormatCbBoxChanged(null, null);

            PrefixTextBox.Text = CfgHandle.AiPicParmObj.Prefix;
        }

        /// <summary>
        /// Collects the checked photos whose files still exist, then handles each one according to
        /// WIN.IsWhichAiPic. Value 1 uses the watermark-removal endpoint and value 2 the
        /// handwriting-erase endpoint; any other value starts nothing. Each photo gets its own STA
        /// thread running WIN.ExportImgAiPicPro, followed by a wait dialog. With no usable photo,
        /// tip 31 is shown instead. The available-count text is refreshed right after the threads
        /// start, not after they finish. Any exception in this method shows tip 17.
        /// </summary>
        public void ExportAiPicFile(MainWindow WIN)
        {
            string Url = string.Empty;
            try
            {
                // 1. 收集待处理的图片
                var srcPaths = new List<string>();
                for (int i = 0; i < WIN.PhotoList.Items.Count; i++)
                {
                    var item = (PreviewItem)WIN.PhotoList.Items[i];
                    // Entries that are checked but whose file is gone are skipped without any
                    // message.
                    if (item.IsSelect && File.Exists(item.FilePath))
                    {
                        srcPaths.Add(item.FilePath);
                    }
                }
                if (srcPaths.Count > 0)
                {
                    // Each lambda is rebuilt for every path. It captures a copy of that path, so
                    // each thread works on its own picture.
                    // 2. 根据类型选择API
                    for (int i = 0; i < srcPaths.Count; i++)
                    {
                        // The mode is read again for every photo inside the loop.
                        int whichBtn = WIN.IsWhichAiPic;
                        string srcPath = srcPaths[i];
                        ThreadStart BCStart = null, BCStart_2 = null;
                        switch (whichBtn)
                        {
                            case 1:
                                Url = "https://api.textin.com/ai/service/v1/image/watermark_remove";
                                if (BCStart == null)
                                {
                                    BCStart = () => WIN.ExportImgAiPicPro(srcPath, Url);
                                }
                                Thread capThread = new Thread(BCStart);
                                capThread.SetApartmentState(ApartmentState.STA);
                                capThread.Start();
                                WIN.StartWaitDialog(4, true);
                                break;
                            case 2:
                                Url = "https://api.textin.com/ai/service/v1/handwritten_erase";
                                if (BCStart_2 == null)
                                {
                                    BCStart_2 = () => WIN.ExportImgAiPicPro(srcPath, Url);
                                }
                                Thread capThread_2 = new Thread(BCStart_2);
                                capThread_2.SetApartmentState(ApartmentState.STA);
                                capThread_2.Start();
                                WIN.StartWaitDialog(4, true);
                                break;
                        }
                    }
                }
                else
                {
                    MsgDialog msg = new MsgDialog
                    {
                        TipsIndex = 31
                    };
                    msg.ShowDialog();
                }
                // The count is looked up by the user id of the last username stored in the
                // application settings.
                WIN.AvailableCountText.Text = UserManager.GetAvailableCount(UserManager.GetUserId(Properties.Settings.Default.LastUsedUsername)).ToString();
            }
            catch (Exception ex)
            {
                MsgDialog msg = new MsgDialog
                {
                    TipsIndex = 17,
                };
                msg.ShowDialog();
            }
        }

        /// <summary>
        /// 获取导出文件路径
        /// </summary>
        public string GetCapturePath(ref string tmpPhotoPath, ref string leftPhotoPath, ref string rightPhotoPath)
        {
            MainWindow FatherWin = (MainWindow)Window.GetWindow(this);
            string retFilePath = "";

            try
            {
                // Any Format outside 0 to 3 keeps the .jpg default.
                string fileExt = ".jpg";
                if (CfgHandle.AiPicParmObj.Format == 0)
                {
                    fileExt = ".jpg";
                }
                else if (CfgHandle.AiPicParmObj.Format == 1)
                {
                    fileExt = ".bmp";
                }
                else if (CfgHandle.AiPicParmObj.Format == 2)
                {
                    fileExt = ".png";
                }
                else if (CfgHandle.AiPicParmObj.Format == 3)
                {
                    fileExt = ".jpg";
                }

                if (CfgHandle.AiPicParmObj.NameType == 0) //前缀 + 序号
                {
                    string currTime = string.Format("{0:yyyyMMddHHmmssfff}", DateTime.Now);
                    retFilePath = CfgHandle.FolderPath + "\\" + currTime + fileExt;
                }
                else if (CfgHandle.AiPicParmObj.NameType == 1) //日期 + 时间
                {
                    string currTime = string.Format("{0:yyyyMMddHHmmssfff}", DateTime.Now);
                    retFilePath = CfgHandle.FolderPath + "\\" + currTime + fileExt;
                }
                else if (CfgHandle.AiPicParmObj.NameType == 2) //前缀 + 后缀
                {
                    //固定后缀
                    string autoSuffix = string.Format("{0:yyyyMMddHHmmssfff}", DateTime.Now);
                    retFilePath = CfgHandle.FolderPath + "\\" + autoSuffix + fileExt;
                }
                CapturePath = retFilePath;

            }
            catch (System.Exception ex)
            {
                return retFilePath;
            }
            return retFilePath;
        }

        /// <summary>
        /// Builds the export path from Format and NameType; Format 3 gives .pdf here, and any other
        /// unlisted index gives .jpg. For example, NameType 0 with prefix "doc" and Format 2 yields
        /// FolderPath\doc + the padded number + ".png". A NameType outside 0 to 2 returns an empty
        /// string.
        /// </summary>
        public string returnExportFilePath()
        {
            MainWindow FatherWin = (MainWindow)System.Windows.Window.GetWindow(this);
            string dstPath = "";
            string fileExt = ".jpg";
            if (CfgHandle.AiPicParmObj.Format == 0)
            {
                fileExt = ".jpg";
            }
            else if (CfgHandle.AiPicParmObj.Format == 1)
            {
                fileExt = ".bmp";
            }
            else if (CfgHandle.AiPicParmObj.Format == 2)
            {
                fileExt = ".png";
            }
            else if (CfgHandle.AiPicParmObj.Format == 3)
            {
                fileExt = ".pdf";
            }
            if (CfgHandle.AiPicParmObj.NameType == 0) //前缀 + 序号
            {
                // CfgHandle.FileNumber is passed with width 4. CfgHandle.NumberToFront is then
                // called with the main window after the path is built, so the number used is the
                // one current before that call.
                string num = CfgHandle.SuffixSupplyZero(CfgHandle.FileNumber, 4);
                dstPath = CfgHandle.FolderPath + "\\" + PrefixTextBox.Text + num + fileExt;
                CfgHandle.NumberToFront(FatherWin);
            }
            else if (CfgHandle.AiPicParmObj.NameType == 1) //日期 + 时间
            {
                string currTime = string.Format("{0:yyyyMMddHHmmssfff}", DateTime.Now);
                dstPath = CfgHandle.FolderPath + "\\" + currTime + fileExt;
            }
            else if (CfgHandle.AiPicParmObj.NameType == 2) //前缀 + 后缀
            {
                // With an empty prefix, a 17-digit timestamp is used as the name. Otherwise the
                // prefix alone is the name, so repeated exports with the same prefix and format
                // get the same path.
                if (PrefixTextBox.Text == "")
                {
                    //固定后缀
                    string autoSuffix = string.Format("{0:yyyyMMddHHmmssfff}", DateTime.Now);
                    dstPath = CfgHandle.FolderPath + "\\" + autoSuffix + fileExt;
                }
                else
                {
                    dstPath = CfgHandle.FolderPath + "\\" + PrefixTextBox.Text + fileExt;
                }
            }

            return dstPath;
        }
    }
}
