/*
 * A WPF user control for the book scanning mode. When loaded, it copies the settings in
 * CfgHandle.BookParmObj into its combo boxes. After that, each user change is written back to that
 * object and sent to the camera through CameraHelp, using the device index selected in the main
 * window. The isCanDo flag keeps every selection handler inert until Loaded has filled the boxes,
 * and ModuleChangeEvent re-runs all handlers with null arguments to push the whole configuration
 * to the camera at once. GetCapturePath builds the capture file paths from the format, naming
 * type, page type and split (ZpMode) settings, and ExportFile merges the selected preview items
 * into a PDF or sends them for OCR.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Data;
using System.Text;
using System.IO;
using Spire.Pdf;

using JALDEFEN.Msgbox;
using JALDEFEN.ProcessDialog;

using RisCaptureLib;

namespace JALDEFEN
{
    /// <summary>
    /// BookModule.xaml 的交互逻辑
    /// </summary>
    public partial class BookModule : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Used as an on value of 1: ColorMode 4 copies it into iDelBackgrand, and iDelBookEdge is
        /// copied into iDelBkColor for ColorMode 3; both end up as the last two arguments of
        /// SetZhanPinParams.
        /// </summary>
        private const int iRemoveFinger = 1; //自动去指尖
        private const int iDelBookEdge = 1;  //去边框
        /// <summary>
        /// Reset to false at the start of every GetCapturePath call and set true only on the
        /// unsplit path (ZpMode 0) with a format from 5 to 8.
        /// </summary>
        public bool IsNeedOCR=false;                    //是否需要进行OCR操作
        /// <summary>
        /// Set true only at the end of UserControl_Loaded; until then every selection handler,
        /// including those called by ModuleChangeEvent, returns without touching the settings or
        /// the camera.
        /// </summary>
        private bool isCanDo = false;           //是否可改变模式
        private int iBinary;
        /// <summary>
        /// Recomputed in ColorModeCbBoxChanged: 1 when ColorMode is 3, otherwise 0.
        /// </summary>
        private int  iDelBkColor = 0;			//去除色卡
        private int iDelBackgrand = 0;			//去除背景
        /// <summary>
        /// Static, so the reverse-order choice is shared by all BookModule instances; it is set by
        /// the checkbox handlers and by ModuleChangeEvent from BookParmObj.Reverseorder.
        /// </summary>
        public static bool IsCheckReverseorder;

        #region 模式选择

        public BookModule()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Refills LanguageCbBox and selects the item whose text equals the saved OcrLangName. If
        /// none matches, it selects the item "English" and stores that name back into the settings.
        /// If neither exists, the selection stays as the fill left it, and any exception is
        /// swallowed.
        /// </summary>
        public void LoadOcrLanguage()
        {
            try
            {
                OcrHelp.fillLanguageComboBox(LanguageCbBox);
                Boolean Flag = false;
                for (int i = 0; i < LanguageCbBox.Items.Count; i++)
                {
                    if (LanguageCbBox.Items[i].ToString() == CfgHandle.BookParmObj.OcrLangName)
                    {
                        Flag = true;
                        LanguageCbBox.SelectedIndex = i;
                        break;
                    }
                }
                // Example: a saved name that is not in the list leaves Flag false, so the English
                // item is selected and OcrLangName becomes "English".
                if (Flag == false)
                {
                    for (int i = 0; i < LanguageCbBox.Items.Count; i++)
                    {
                        if (LanguageCbBox.Items[i].ToString() == "English")
                        {
                            CfgHandle.BookParmObj.OcrLangName = "English";
                            LanguageCbBox.SelectedIndex = i;
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            { }
        }
        /// <summary>
        /// 核心函数，模式值改变之后，根据模式的不同，设置扫描的对应参数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // The saved indices go into the boxes before the change handlers are attached below,
            // so these assignments do not write back to the settings or reach the camera.
            CutTypeCbBox.SelectedIndex = CfgHandle.BookParmObj.CutType;
            FormatCbBox.SelectedIndex = CfgHandle.BookParmObj.Format;
           
            PageModeCbBox.SelectedIndex = CfgHandle.BookParmObj.PageType;
            ScanModeCbBox.SelectedIndex = CfgHandle.BookParmObj.ScanMode;
            ColorModeCbBox.SelectedIndex = CfgHandle.BookParmObj.ColorMode;
            NameTypeCbBox.SelectedIndex = CfgHandle.BookParmObj.NameType;
            PrefixTextBox.Text = CfgHandle.BookParmObj.Prefix;
            ZhanPingCbBox.SelectedIndex = CfgHandle.BookParmObj.ZpMode;
            //OCR发布版本换成右侧的语言下拉框
            try
            {
                // Same language fill and English fallback as LoadOcrLanguage.
                OcrHelp.fillLanguageComboBox(LanguageCbBox);
                Boolean Flag = false;
                for (int i = 0; i < LanguageCbBox.Items.Count; i++)
                {
                    if (LanguageCbBox.Items[i].ToString() == CfgHandle.BookParmObj.OcrLangName)
                    {
                        Flag = true;
                        LanguageCbBox.SelectedIndex = i;
                        break;
                    }
                }
                if (Flag == false)
                {
                    for (int i = 0; i < LanguageCbBox.Items.Count; i++)
                    {
                        if (LanguageCbBox.Items[i].ToString() == "English")
                        {
                            CfgHandle.BookParmObj.OcrLangName = "English";
                            LanguageCbBox.SelectedIndex = i;
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            { }
            CutTypeCbBox.SelectionChanged += CutTypeCbBoxChanged;
            FormatCbBox.SelectionChanged += FormatCbBoxChanged;
            PageModeCbBox.SelectionChanged += PageModeCbBoxChanged;
            ColorModeCbBox.SelectionChanged += ColorModeCbBoxChanged;
            NameTypeCbBox.SelectionChanged += NameTypeCbBoxChanged;
            ScanModeCbBox.SelectionChanged += ScanModeCbBoxChanged;
            //OCR
            LanguageCbBox.SelectionChanged += LanguageCbBoxChanged;
            ZhanPingCbBox.SelectionChanged += ZhanPingCbBoxChanged;

            // Enabled last, so the handlers act only on user changes and on later calls from
            // ModuleChangeEvent.
            isCanDo = true;

            // When the current module type is 2, all settings are pushed to the camera at once.
            if (CfgHandle.iModuleType == 2)
            {
                ModuleChangeEvent();
            }
        }
        /// <summary>
        /// 裁切方式
        /// </summary>
        private void CutTypeCbBoxChanged(object sender, SelectionChangedEventArgs e)
        {
            if(!isCanDo)
            {
                return;
            }
            // The handler depends on the hosting MainWindow for its device list, manual cut mark
            // and toolbar; the cast assumes the control sits in that window.
            MainWindow mainWindow = (MainWindow)Window.GetWindow(this);
            
            CfgHandle.BookParmObj.CutType = CutTypeCbBox.SelectedIndex;

            //设置到相机
            int iSelected = mainWindow.DevNameCbBox.SelectedIndex;
            // The camera is addressed by the index selected in the main window's device list.
            CameraHelp.SetCutType(iSelected, CfgHandle.BookParmObj.CutType);

            //记录
            if (CfgHandle.BookParmObj.CutType != 2)
            {
                if (mainWindow.ManualCutMark.Visibility == Visibility.Visible)
                {
                    Rect rect = new Rect(0, 0, 0, 0);
                    mainWindow.ManualCutMark.UpdateMarkAndRegion(rect);
                    mainWindow.ManualCutMark.Visibility = Visibility.Hidden;
                }
            }
            else
            {
                mainWindow.tool_ctl.bt_cut_Click(null, null);
            }
        }
        /// <summary>
        /// 输出格式
        /// </summary>
        private void FormatCbBoxChanged(object sender, SelectionChangedEventArgs e)
        {
            if(!isCanDo)
            {
                return;
            }
            CfgHandle.BookParmObj.Format = FormatCbBox.SelectedIndex;

            //设置到相机
            MainWindow mainWindow = (MainWindow)Window.GetWindow(this);
            int iSelected = mainWindow.DevNameCbBox.SelectedIndex;
            // The format index goes to the camera first; for formats 5 to 8 it is then overwritten
            // with 0.
            CameraHelp.SetFormatType(iSelected, CfgHandle.BookParmObj.Format);

            if (CfgHandle.BookParmObj.Format == 5 || CfgHandle.BookParmObj.Format == 6|| CfgHandle.BookParmObj.Format == 7 || CfgHandle.BookParmObj.Format == 8)
            {
                CameraHelp.SetFormatType(iSelected, 0);
            }
            else
            {
                // Trace: Format 2 resets the page box to 0 and disables it; Format 4 skips the
                // reset, is set to 1 below and re-enabled; Format 6 sends camera format 0 and
                // leaves the page box enabled with its current value.
                if (CfgHandle.BookParmObj.Format != 4)
                {
                    // When the index actually changes, this fires PageModeCbBoxChanged, which
                    // stores the new PageType and updates the photo panel.
                    PageModeCbBox.SelectedIndex = 0;
                }
                PageModeCbBox.IsEnabled = false;
            }
            if (CfgHandle.BookParmObj.Format == 4)
            {  
                PageModeCbBox.SelectedIndex = 1;
            }
            // Only formats 4 to 8 leave the page type box enabled; the disabling is repeated here
            // for every other format.
            if (CfgHandle.BookParmObj.Format == 4 || CfgHandle.BookParmObj.Format == 5 || CfgHandle.BookParmObj.Format == 6 || CfgHandle.BookParmObj.Format == 7 || CfgHandle.BookParmObj.Format == 8)
            {//pdf时显示页面类型
                PageModeCbBox.IsEnabled = true;
            }
            else
            {
                PageModeCbBox.IsEnabled = false;
            }
        }
        /// <summary>
        /// 页面类型
        /// </summary>
        private void PageModeCbBoxChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (!isCanDo)
                {
                    return;
                }
                MainWindow mainWindow = (MainWindow)Window.GetWindow(this);

                CfgHandle.BookParmObj.PageType = PageModeCbBox.SelectedIndex;
                // Page type 0 collapses the main window's photo panel, and any other value shows
                // it; any exception in this handler is swallowed.
                if (CfgHandle.BookParmObj.PageType == 0)
                {
                    mainWindow.PhotoPanel.Visibility = Visibility.Collapsed;
                }
                else
                {
                    mainWindow.PhotoPanel.Visibility = Visibility.Visible;
                }
            }
            catch (Exception ex)
            { }
        }
        /// <summary>
        /// 图像处理
        /// </summary>
        private void ColorModeCbBoxChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!isCanDo) 
            {
                return;
            }

            CfgHandle.BookParmObj.ColorMode = ColorModeCbBox.SelectedIndex;
            
            MainWindow mainWindow = (MainWindow)Window.GetWindow(this);
            int iSelected = mainWindow.DevNameCbBox.SelectedIndex;
            // The raw mode index is sent first; mode 3 with a nonzero ZpMode then resends color
            // type 0.
            CameraHelp.SetColorType(iSelected, CfgHandle.BookParmObj.ColorMode);

            // Example: ColorMode 3 with ZpMode 1 gives camera color 0, iDelBkColor 1 and
            // iDelBackgrand 0; ColorMode 4 gives iDelBkColor 0 and iDelBackgrand 1.
            if (CfgHandle.BookParmObj.ColorMode == 3)//色卡校正模式
            {
                if (CfgHandle.BookParmObj.ZpMode != 0)
                {
                    CameraHelp.SetColorType(iSelected, 0);
                }
                iDelBkColor = iDelBookEdge;	//自动去除色卡属于去除色卡动作
            }
            else
            {
                iDelBkColor = 0;
            }

            if (CfgHandle.BookParmObj.ColorMode == 4) //去除背景模式
            {
                iDelBackgrand = iRemoveFinger;	    //自动去除背景属于去除指尖动作
            }
            else
            {
                iDelBackgrand =0;
            }

            // Re-runs the split handler so SetZhanPinParams receives the new iDelBkColor and
            // iDelBackgrand; for ZpMode 0 that handler also resends ColorMode and Format to the
            // camera.
            ZhanPingCbBoxChanged(null, null);
            
        }
        /// <summary>
        /// 命名类型
        /// </summary>
        private void NameTypeCbBoxChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!isCanDo)
            {
                return;
            }
            // Only stored; GetCapturePath and returnExportFilePath read the naming type later.
            CfgHandle.BookParmObj.NameType = NameTypeCbBox.SelectedIndex;
        }
        /// <summary>
        /// 扫描方式
        /// </summary>
        private void ScanModeCbBoxChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!isCanDo) 
            {
                return;
            }
            CfgHandle.BookParmObj.ScanMode = ScanModeCbBox.SelectedIndex; //0代表手动、1代表自动

            MainWindow mainWindow = (MainWindow)Window.GetWindow(this);
            // Refreshes the auto-capture button text for the new mode and, if auto capture is
            // running, stops it so that it does not continue under the old mode.
            CfgHandle.UpdateAutoWiseBtText(mainWindow);
            if (CfgHandle.iAutoWiseFlag)
            {
                CfgHandle.StopAutoWise(mainWindow);
            }
        }
        /// <summary>
        /// 语言
        /// </summary>
        private void LanguageCbBoxChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!isCanDo)
            {
                return;
            }
            try
            {
                // SelectedItem is null when nothing is selected; the resulting exception is caught
                // and the stored name is left unchanged.
                CfgHandle.BookParmObj.OcrLangName = LanguageCbBox.SelectedItem.ToString();
            }
            catch (Exception ex)
            { }
        }
        /// <summary>
        /// 占贫模式
        /// </summary>
        private void ZhanPingCbBoxChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!isCanDo)
            {
                return;
            }
            CfgHandle.BookParmObj.ZpMode = ZhanPingCbBox.SelectedIndex;
            // ZpMode 0 turns splitting off and resends the saved color and format, restoring the 0
            // values that ColorModeCbBoxChanged or GetCapturePath may have sent while splitting
            // was on.
            if (CfgHandle.BookParmObj.ZpMode == 0)
            {
                MainWindow mainWindow = (MainWindow)Window.GetWindow(this);
                int iSelected = mainWindow.DevNameCbBox.SelectedIndex;
                CameraHelp.SetColorType(iSelected, CfgHandle.BookParmObj.ColorMode);
                CameraHelp.SetFormatType(iSelected, CfgHandle.BookParmObj.Format);
                CameraHelp.SetZhanPinParams(false, 0, 1, 1, iBinary, iDelBkColor, iDelBackgrand);
            }
            else
            {
                // ZpMode 1 maps to 0 and ZpMode 2 to 1 for the second argument; any other nonzero
                // value also gives 0.
                int makeSidex2 = 0;
                if (CfgHandle.BookParmObj.ZpMode == 1)
                {
                    makeSidex2 = 0;
                }
                else if (CfgHandle.BookParmObj.ZpMode == 2)
                {
                    makeSidex2 = 1;
                }

                CameraHelp.SetZhanPinParams(true, makeSidex2, 1, 1, iBinary, iDelBkColor, iDelBackgrand);
            }
        }

        /// <summary>
        /// 当前模块改变，所有的相关参数都设置到相机中去(像素格式、颜色模式、裁剪方式)
        /// </summary>
        public void ModuleChangeEvent()
        {
            // Each handler reads its box's current index with null sender and args; this has
            // effect only after Loaded has set isCanDo, otherwise every call returns at once.
            CutTypeCbBoxChanged(null, null);
            FormatCbBoxChanged(null, null);
            PageModeCbBoxChanged(null, null);
            // ColorModeCbBoxChanged already ends by calling ZhanPingCbBoxChanged, so the split
            // settings are sent twice in this sequence.
            ColorModeCbBoxChanged(null, null);
            NameTypeCbBoxChanged(null, null);
            ScanModeCbBoxChanged(null, null);
            ZhanPingCbBoxChanged(null, null);
            PrefixTextBox.Text = CfgHandle.BookParmObj.Prefix;
            
            //是否去边框
            CameraHelp.SetDeleteBlackEdge(CfgHandle.BookParmObj.DelBlackEdge);
            //是否需要翻转文字方向
            CameraHelp.SetRecogTxtDirection(false);//图书模式下不需要进行翻转变

            LanguageCbBoxChanged(null, null);
            // Applies the saved reverse-order flag to the static IsCheckReverseorder without
            // changing the checkbox itself.
            if (CfgHandle.BookParmObj.Reverseorder)
            { CheckBox_Checked(null, null); }
            else { CheckBox_Unchecked(null, null);  }
        }
        #endregion

        #region 接口函数
        /// <summary>
        /// Set only on the unsplit path (ZpMode 0) of GetCapturePath; for format 4 with page type 1
        /// it holds the temporary jpg path.
        /// </summary>
        public string currentCapturePath = "";//存放图书模式下“dpf,txt,doc”类型的临时文件全路径
        /// <summary>
        /// 获取拍照图像路径
        /// </summary>
        public string GetCapturePath(ref string tmpPhotoPath, ref string leftPhotoPath, ref string rightPhotoPath)
        {
            // Returns the path for the whole capture and fills the ref arguments for the split
            // halves or the OCR temp image; a ref argument not set on the chosen branch keeps the
            // caller's value.
            IsNeedOCR = false;
            string filePath = "";

            try
            {
                MainWindow mainWindow = (MainWindow)Window.GetWindow(this);
                int iSelected = mainWindow.DevNameCbBox.SelectedIndex;

                // Format index to extension: 0 jpg, 1 bmp, 2 png, 3 tif, 4 and 8 pdf, 5 txt, 6
                // doc, 7 xls; any other index keeps .jpg.
                string iFilterName = ".jpg";
                if (CfgHandle.BookParmObj.Format == 0)
                {
                    iFilterName = ".jpg";
                }
                else if (CfgHandle.BookParmObj.Format == 1)
                {
                    iFilterName = ".bmp";
                }
                else if (CfgHandle.BookParmObj.Format == 2)
                {
                    iFilterName = ".png";
                }
                else if (CfgHandle.BookParmObj.Format == 3)
                {
                    iFilterName = ".tif";
                }
                else if (CfgHandle.BookParmObj.Format == 4)
                {
                    iFilterName = ".pdf";
                }
                else if (CfgHandle.BookParmObj.Format == 5)
                {
                    iFilterName = ".txt";
                }
                else if (CfgHandle.BookParmObj.Format == 6)
                {
                    iFilterName = ".doc";
                }
                else if (CfgHandle.BookParmObj.Format == 7)
                {
                    iFilterName = ".xls";
                }
                else if (CfgHandle.BookParmObj.Format == 8)
                {
                    iFilterName = ".pdf";
                }


                // A millisecond timestamp of 17 digits (4+2+2+2+2+2+3), used for time-based and
                // temporary names.
                string strTmp = System.DateTime.Now.ToString("yyyyMMddHHmmssfff"); //当前时间
                if (CfgHandle.BookParmObj.ZpMode != 0)
                {
                    // While splitting, formats 4 to 8 are captured as jpg: the extension becomes
                    // .jpg and the camera format is set to 0.
                    if (CfgHandle.BookParmObj.Format == 4 || CfgHandle.BookParmObj.Format == 5 || CfgHandle.BookParmObj.Format == 6 || CfgHandle.BookParmObj.Format == 7 || CfgHandle.BookParmObj.Format == 8)
                    {
                        iFilterName = ".jpg";
                        CameraHelp.SetFormatType(iSelected, 0);
                    }
                    string pathStr = CfgHandle.FolderPath;
                    // Page type 1 writes into the temp folder instead of the output folder.
                    if (CfgHandle.BookParmObj.PageType == 1)
                    {
                        pathStr = CfgHandle.TempFolderPath;
                    }
                    if (CfgHandle.BookParmObj.NameType == 0 && CfgHandle.BookParmObj.PageType != 1)
                    {
                        // Read once before the split branches; for ZpMode 2, FileNumber is read
                        // again after NumberToFront to name the right page.
                        string suffixStr = CfgHandle.SuffixSupplyZero(CfgHandle.FileNumber, 4);
                        // filePath is the whole-page image named by timestamp; the numbered names
                        // go only to the halves.
                        filePath = pathStr + @"\" + strTmp + iFilterName;
                        // ZpMode 1 fills only leftPhotoPath, so rightPhotoPath stays as passed;
                        // ZpMode 2 fills both.
                        if (CfgHandle.BookParmObj.ZpMode == 1)//zp左
                        { 
                            //仅分出左页
                            leftPhotoPath = pathStr + @"\" + PrefixTextBox.Text + suffixStr + iFilterName;
                            CfgHandle.NumberToFront(mainWindow);
                        }
                        else if (CfgHandle.BookParmObj.ZpMode == 2)//zp右
                        { 
                            //分出左、右双页【左页序号为单页->连续×2-1，右页序号为单页->连续×2】
                            leftPhotoPath = pathStr + @"\" + PrefixTextBox.Text + suffixStr + iFilterName;
                            CfgHandle.NumberToFront(mainWindow);

                            suffixStr = CfgHandle.SuffixSupplyZero(CfgHandle.FileNumber, 4);
                            rightPhotoPath = pathStr + @"\" + PrefixTextBox.Text + suffixStr + iFilterName;
                            CfgHandle.NumberToFront(mainWindow);
                        }
                    }
                    else if (CfgHandle.BookParmObj.NameType == 0 && CfgHandle.BookParmObj.PageType == 1)//0代表连续命名
                    {
                        //临时文件(左、右临时文件全路径)   如果扫描pdf格式，则页面缓存类型应该为单页->连续的jpg
                        filePath = pathStr + @"\" + strTmp + iFilterName;
                        // Numbered naming with page type 1 does not use the counter: the halves
                        // get the timestamp plus _1 and _2 in the temp folder.
                        if (CfgHandle.BookParmObj.ZpMode == 1)//zp左
                        {
                            //仅分出左页
                            leftPhotoPath = pathStr + @"\" + strTmp + "_1" + iFilterName;
                        }
                        else if (CfgHandle.BookParmObj.ZpMode == 2)//zp右
                        { 
                            //分出左、右双页【左页序号为单页->连续×2-1，右页序号为单页->连续×2】
                            leftPhotoPath = pathStr + @"\" + strTmp + "_1" + iFilterName;
                            rightPhotoPath = pathStr + @"\" + strTmp + "_2" + iFilterName;
                        }
                    }
                    else if (CfgHandle.BookParmObj.NameType == 1)//1按时间命名	
                    {
                        //临时文件(左、右临时文件全路径)   如果扫描pdf格式，则页面缓存类型应该为单页->连续的jpg
                        filePath = pathStr + @"\" + strTmp + iFilterName;
                        // Same names as the branch above, but the folder depends on the page type.
                        if (CfgHandle.BookParmObj.ZpMode == 1)//zp左
                        {
                            //仅分出左页
                            leftPhotoPath = pathStr + @"\" + strTmp + "_1" + iFilterName;
                        }
                        else if (CfgHandle.BookParmObj.ZpMode == 2)//zp右
                        { 
                            //分出左、右双页【左页序号为单页->连续×2-1，右页序号为单页->连续×2】
                            leftPhotoPath = pathStr + @"\" + strTmp + "_1" + iFilterName;
                            rightPhotoPath = pathStr + @"\" + strTmp + "_2" + iFilterName;
                        }
                    }
                }
                else //SDK会分析>txt/doc这些格式为jpg
                {
                    // OCR formats also need a jpg in the temp folder named by the timestamp,
                    // returned through tmpPhotoPath.
                    if (CfgHandle.BookParmObj.Format == 5 || CfgHandle.BookParmObj.Format == 6 || CfgHandle.BookParmObj.Format == 7 || CfgHandle.BookParmObj.Format == 8)
                    {
                        IsNeedOCR = true;
                        tmpPhotoPath = CfgHandle.TempFolderPath + @"\" + strTmp + ".jpg";
                    }


                    // A numbered name is used only for page type 0; numbered naming with page type
                    // 1 sets no path here, so filePath stays "" unless the pdf case below applies.
                    if (CfgHandle.BookParmObj.NameType == 0 && CfgHandle.BookParmObj.PageType == 0)
                    {
                        if (CfgHandle.BookParmObj.Format == 4)//图像文件格式是pdf时，sdk将该类型视为png
                        {
                            CameraHelp.SetFormatType(iSelected, 4);
                        }
                        string strSuffix = CfgHandle.SuffixSupplyZero(CfgHandle.FileNumber, 4);
                        filePath = CfgHandle.FolderPath + @"\" + PrefixTextBox.Text + strSuffix + iFilterName;
                        CfgHandle.NumberToFront(mainWindow);
                    }
                    else if (CfgHandle.BookParmObj.NameType == 1)  // 1按时间命名
                    {
                        filePath = CfgHandle.FolderPath + @"\" + strTmp + iFilterName;
                    }
                    // Repeats the format-4 camera setting for time-based names, since the branch
                    // above covers only numbered names.
                    if (CfgHandle.BookParmObj.Format == 4 && CfgHandle.BookParmObj.PageType == 0)//图像文件格式是pdf时，sdk将该类型视为png
                    {
                        CameraHelp.SetFormatType(iSelected, 4);
                    }
                    // Page type 1 with pdf output captures a temporary jpg instead, replacing any
                    // path set above.
                    if (CfgHandle.BookParmObj.Format == 4 && CfgHandle.BookParmObj.PageType == 1) //图像文件格式是pdf，缓存为jpg图象
                    {
                        CameraHelp.SetFormatType(iSelected, 0);//cmos的sdk将该类型视为jpg
                        filePath = CfgHandle.TempFolderPath + @"\" + strTmp + ".jpg";
                    }
                    currentCapturePath = filePath;
                }
            }
            catch (Exception ex)
            { }
            // Exceptions are swallowed, so a failure before a path was set returns the empty
            // string.
            return filePath;
        }
        /// <summary>
        /// 输出格式文件获取地址
        /// </summary>
        private string returnExportFilePath()
        {
            // Only formats 4 to 8 get an extension, so other formats give a name without one.
            // Numbered naming calls NumberToFront after building the name, as GetCapturePath does.
            // Time naming uses the same 17-digit stamp, and any other NameType returns "".
            MainWindow mainWindow = (MainWindow)Window.GetWindow(this);
            string exportFile = "";
            string iFilterName = "";
            if (CfgHandle.BookParmObj.Format == 4)
            {
                iFilterName = ".pdf";
            }
            else if (CfgHandle.BookParmObj.Format == 5)
            {
                iFilterName = ".txt";
            }
            else if (CfgHandle.BookParmObj.Format == 6)
            {
                iFilterName = ".doc";
            }
            else if (CfgHandle.BookParmObj.Format == 7)
            {
                iFilterName = ".xls";
            }
            else if (CfgHandle.BookParmObj.Format == 8)
            {
                iFilterName = ".pdf";
            }

            if (CfgHandle.BookParmObj.NameType == 0)//按照自定义名称
            {
                string strSuffix = CfgHandle.SuffixSupplyZero(CfgHandle.FileNumber, 4);
                exportFile = CfgHandle.FolderPath + @"\" + PrefixTextBox.Text + strSuffix + iFilterName;
                CfgHandle.NumberToFront(mainWindow);
            }
            else if (CfgHandle.BookParmObj.NameType == 1)//按时间命名
            {
                string strTmp = System.DateTime.Now.ToString("yyyyMMddHHmmssfff"); //当前时间
                exportFile = CfgHandle.FolderPath + @"\" + strTmp + iFilterName;
            }
            return exportFile;
        }
        /// <summary>
        /// 导出函数
        /// </summary>
        public string ExportFile()
        {
            // Returns the export path, or "" when the list is empty, nothing is selected or the
            // format is 0 to 3; an exception shows tip 12 and returns whatever path was chosen by
            // then.
            string exportFile = "";
        //判断是否含有列表项，否则报错
            try
            {
                MainWindow mainWindow = (MainWindow)Window.GetWindow(this);
                // An empty list and a list with nothing selected both show tip 11 and return
                // early.
                if (mainWindow.PhotoList.Items.Count <= 0)
                {
                    MsgDialog msgDlg = new MsgDialog();
                    msgDlg.TipsIndex = 11;
                    msgDlg.ShowDialog();
                    return exportFile;
                }
                else
                {
         //判断是否有选中项，否则报错
                    bool findSel = false; //没有选中报错
                    for (int i = 0; i < mainWindow.PhotoList.Items.Count; i++)
                    {
                        PreviewItem curItem = (PreviewItem)mainWindow.PhotoList.Items[i];
                        if (curItem.IsSelect)
                        {
                            findSel = true;//没有选中报错
                            break;
                        }
                    }
                    if (!findSel)
                    {
                        MsgDialog msgDlg = new MsgDialog();
                        msgDlg.TipsIndex = 11;
                        msgDlg.ShowDialog();
                        return exportFile;
                    }
                    else
                    {
         //输出pdf格式
                        if (CfgHandle.BookParmObj.Format == 4)
                        {
                            exportFile=returnExportFilePath();
                            //启动pdf转换程序
                            byte[] path = System.Text.Encoding.Default.GetBytes(exportFile);
                            int iRet = PdfHelp.pdf_start(path);
                            // A failed start shows tip 11 but does not stop the page loop or the
                            // call to pdf_end.
                            if (iRet != 0)
                            {
                                MsgDialog msgDlg = new MsgDialog();
                                msgDlg.TipsIndex = 11;
                                msgDlg.ShowDialog();
                            }
                            //添加选中页面
                            for (int iIndex = 0; iIndex < mainWindow.PhotoList.Items.Count; iIndex++)
                            {
                                PreviewItem curItem = (PreviewItem)mainWindow.PhotoList.Items[iIndex];
                                if (curItem.IsSelect)
                                {
                                    byte[] filePath = System.Text.Encoding.Default.GetBytes(curItem.FilePath);
                                    PdfHelp.pdf_addPage(filePath);
                                }
                            }
                            //完成pdf转换程序
                            iRet = PdfHelp.pdf_end();
                            if (iRet != 0)
                            {
                                MsgDialog msgDlg = new MsgDialog();
                                msgDlg.TipsIndex = 11;
                                msgDlg.ShowDialog();
                            }
                        }
         //完成输出pdf格式

         //输出文本格式(txt/doc/rtf)
                        else if (CfgHandle.BookParmObj.Format == 5 || CfgHandle.BookParmObj.Format ==6 || CfgHandle.BookParmObj.Format == 7 || CfgHandle.BookParmObj.Format == 8)
                        {
                        //文件输出路径
                            exportFile = returnExportFilePath();
                        //批量转换文件集合
                            List<string> filePathList = new List<string>();
                            // Only selected items whose file still exists are queued, in list
                            // order.
                            for (int iIndex = 0; iIndex < mainWindow.PhotoList.Items.Count; iIndex++)
                            {
                                PreviewItem curItem = (PreviewItem)mainWindow.PhotoList.Items[iIndex];
                                if (curItem.IsSelect && File.Exists(curItem.FilePath))
                                {
                                    filePathList.Add(curItem.FilePath);
                                }
                            }
                        //识别语言获取
                            string language = CfgHandle.GetModule_OcrLanguage(mainWindow);
                        //调用SDK处理，后续操作
                            for (int iIndex = 0; iIndex < filePathList.Count; iIndex++)
                            {
                                CfgHandle.WriteMessage(filePathList[iIndex]);
                                byte[] picPath = System.Text.Encoding.Default.GetBytes(filePathList[iIndex]);
                                CameraHelp.OcrAddImageFile(picPath);
                            }
                            byte[] lang = System.Text.Encoding.Default.GetBytes(language);
                            byte[] filePath1 = System.Text.Encoding.Default.GetBytes(exportFile);
                            CameraHelp.OcrRecogMultiFile(lang, filePath1);

                            // iProDiaFlag is set before the dialog is shown; ShowDialog is modal,
                            // so ExportFile returns only after the dialog closes.
                            mainWindow.iProcessDialogex = new ProcessDlg();
                            OcrModule.iProDiaFlag = true; //读盘需要！
                            mainWindow.iProcessDialogex.ShowDialog();
                        }
         //完成输出文本格式(txt/doc/rtf)
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception in the export shows tip 12.
                MsgDialog msgDlg = new MsgDialog();
                msgDlg.TipsIndex = 12;
                msgDlg.ShowDialog();
            }
            return exportFile;
        }

        /// <summary>
        /// Sets the static flag only; the arguments are unused, so ModuleChangeEvent can pass null.
        /// </summary>
        private void CheckBox_Checked(object sender, RoutedEventArgs e)
        {
            IsCheckReverseorder = true;
        }

        private void CheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            IsCheckReverseorder = false;
        }
        #endregion
    }
}
