/*
 * Binds the barcode/QR settings panel to CfgHandle.BarQrParmObj and sends each choice to the
 * camera through CameraHelp, for the device selected in the main window's DevNameCbBox. Loaded
 * restores the saved selections, then attaches the change handlers and sets isCanDo. When
 * iModuleType is 6, it also replays every handler through ModuleChangeEvent so the camera matches
 * the panel. Each handler stores the combo index first and then calls CameraHelp, so config and
 * device are updated together. GetCapturePath builds the output file path from the format and
 * naming choices, and CheckIsSaveContent numbers repeated decode results.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using JALDEFEN.Msgbox;


namespace JALDEFEN
{
    /// <summary>
    /// Interaction logic for BarQrModule.xaml
    /// </summary>
    public partial class BarQrModule : UserControl
    {
        /// <summary>
        /// Stays false until Loaded has restored the saved selections and attached the handlers.
        /// Every handler returns early while it is false, so nothing is written to config or sent
        /// to the camera before then.
        /// </summary>
        private bool isCanDo = false;
        /// <summary>
        /// Holds the last path built by GetCapturePath. This includes an empty string when no
        /// naming branch matched.
        /// </summary>
        public string currentCapturePath = "";
        //图片命名规则，自动增加后缀
        private string TmpBarQrContent = "";
        /// <summary>
        /// Counts how many times in a row TmpBarQrContent has been seen again. It is reset to 0
        /// whenever the content changes.
        /// </summary>
        private int BarQrCount = 0;

        public BarQrModule()
        {
            InitializeComponent();
        }

        

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            //裁切类型
            CutTypeCbBox.SelectedIndex = CfgHandle.BarQrParmObj.CutType;
            //图片格式
            if ((CfgHandle.BarQrParmObj.Format >= FormatCbBox.Items.Count) || (CfgHandle.BarQrParmObj.Format < 0))
            {
                // A stored Format outside the combo's item range is reset to 0 before it is
                // applied, e.g. a stored 9 on a combo with fewer items becomes 0, so the combo and
                // the config agree on an existing entry.
                CfgHandle.BarQrParmObj.Format = 0;
            }
            FormatCbBox.SelectedIndex = CfgHandle.BarQrParmObj.Format;
            //扫描方式
            ScanModeCbBox.SelectedIndex = CfgHandle.BarQrParmObj.ScanMode;
            //图片色彩
            ColorModeCbBox.SelectedIndex = CfgHandle.BarQrParmObj.ColorMode;
            //文件命名
            NameTypeCbBox.SelectedIndex = CfgHandle.BarQrParmObj.NameType;
            PrefixTextBox.Text = CfgHandle.BarQrParmObj.Prefix;
            // Handlers are attached only after the saved indices are assigned, so restoring those
            // indices fires none of them.
            CutTypeCbBox.SelectionChanged += CutTypeCbBoxChanged;
            FormatCbBox.SelectionChanged += FormatCbBoxChanged;
            ColorModeCbBox.SelectionChanged += ColorModeCbBoxChanged;
            NameTypeCbBox.SelectionChanged += NameTypeCbBoxChanged;
            ScanModeCbBox.SelectionChanged += ScanModeCbBoxChanged;
            isCanDo = true;
            // Only when the current module type is 6 are the settings pushed to the camera during
            // load; otherwise nothing is sent here.
            if (CfgHandle.iModuleType == 6)
            {
                ModuleChangeEvent();
            }
        }

        private void CutTypeCbBoxChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!isCanDo)
            {
                return;
            }
            // The device index, the manual crop marker and the toolbar are all reached through the
            // hosting window cast to MainWindow.
            MainWindow mainWindow = (MainWindow)Window.GetWindow(this);
            CfgHandle.BarQrParmObj.CutType = CutTypeCbBox.SelectedIndex;
            int DeviceIndex = mainWindow.DevNameCbBox.SelectedIndex;
            CameraHelp.SetCutType(DeviceIndex, CfgHandle.BarQrParmObj.CutType);
            // Any cut type other than 2 resets a visible ManualCutMark to an empty Rect and hides
            // it. Cut type 2 instead runs the toolbar's cut button handler directly.
            if (CfgHandle.BarQrParmObj.CutType != 2)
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
                mainWindow.tool_ctl.bt_cut_Click(null,null);
            }
        }

        private void FormatCbBoxChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!isCanDo)
            {
                return;
            }
            CfgHandle.BarQrParmObj.Format = FormatCbBox.SelectedIndex;
            MainWindow mainWindow = (MainWindow)Window.GetWindow(this);
            int DeviceIndex = mainWindow.DevNameCbBox.SelectedIndex;
            // The combo index is not passed straight through. Indices 0, 3 and 4 map to camera
            // format 0, 1 maps to 2, and 2 maps to 4. Any other index also falls back to 0.
            // GetCapturePath uses the same grouping to pick the file suffix.
            if ((CfgHandle.BarQrParmObj.Format == 3) || (CfgHandle.BarQrParmObj.Format == 4) || (CfgHandle.BarQrParmObj.Format == 0))
            {
                CameraHelp.SetFormatType(DeviceIndex, 0);
            }
            else if (CfgHandle.BarQrParmObj.Format == 1)
            {
                CameraHelp.SetFormatType(DeviceIndex, 2);
            }
            else if (CfgHandle.BarQrParmObj.Format == 2)
            {
                CameraHelp.SetFormatType(DeviceIndex, 4);
            }
            else
            {
                CameraHelp.SetFormatType(DeviceIndex, 0);
            }
        }

        private void ColorModeCbBoxChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!isCanDo)
            {
                return;
            }
            CfgHandle.BarQrParmObj.ColorMode = ColorModeCbBox.SelectedIndex;
            MainWindow mainWindow = (MainWindow)Window.GetWindow(this);
            int DeviceIndex = mainWindow.DevNameCbBox.SelectedIndex;
            CameraHelp.SetColorType(DeviceIndex, CfgHandle.BarQrParmObj.ColorMode);

        }

        private void NameTypeCbBoxChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!isCanDo)
            {
                return;
            }
            // Only stored; the naming choice takes effect in GetCapturePath at capture time, and
            // nothing is sent to the camera.
            CfgHandle.BarQrParmObj.NameType = NameTypeCbBox.SelectedIndex;
        }

        private void ScanModeCbBoxChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!isCanDo)
            {
                return;
            }
            CfgHandle.BarQrParmObj.ScanMode = ScanModeCbBox.SelectedIndex;
            MainWindow mainWindow = (MainWindow)Window.GetWindow(this);
            // Changing the scan mode refreshes the auto-capture button text and stops auto capture
            // if it is running, so a running session does not continue under the new mode.
            CfgHandle.UpdateAutoWiseBtText(mainWindow);
            if (CfgHandle.iAutoWiseFlag)
            {
                //关闭自动拍摄
                CfgHandle.StopAutoWise(mainWindow);
            }
        }

        private void BarCodeRd_Checked(object sender, RoutedEventArgs e)
        {
            if (!isCanDo)
            {
                return;
            }
            // BarQrCodeType is 1 for the barcode radio button and 2 for the QR one.
            // ModuleChangeEvent reads the same value to decide which button to check.
            CfgHandle.BarQrCodeType = 1;
            MainWindow mainWindow = (MainWindow)Window.GetWindow(this);
            int DeviceIndex = mainWindow.DevNameCbBox.SelectedIndex;
            CameraHelp.SetRecogBarQrCode(DeviceIndex, CfgHandle.BarQrCodeType);
        }

        private void QrCodeRd_Checked(object sender, RoutedEventArgs e)
        {
            if (!isCanDo)
            {
                return;
            }
            CfgHandle.BarQrCodeType = 2;
            MainWindow mainWindow = (MainWindow)Window.GetWindow(this);
            int DeviceIndex = mainWindow.DevNameCbBox.SelectedIndex;
            CameraHelp.SetRecogBarQrCode(DeviceIndex, CfgHandle.BarQrCodeType);
        }

        /// <summary>
        /// 初始化模式切换时执行
        /// </summary>
        public void ModuleChangeEvent()
        {
            // Calls each handler with null arguments, which they ignore, so the current combo
            // selections are written back to config and resent to the camera. Any exception is
            // swallowed, and every step after the failing one is then skipped.
            try
            {
                //裁切类型
                CutTypeCbBoxChanged(null,null);
                //图片格式
                FormatCbBoxChanged(null,null);
                //图片色彩
                ColorModeCbBoxChanged(null,null);
                //文件命名
                NameTypeCbBoxChanged(null,null);
                //扫描模式
                ScanModeCbBoxChanged(null,null);
                if (CfgHandle.BarQrCodeType == 1)
                {
                    BarCodeRd.IsChecked = true;
                    // The handler is also called directly because assigning true to an already
                    // checked RadioButton raises no Checked event.
                    BarCodeRd_Checked(null,null);
                }
                else
                {
                    QrCodeRd.IsChecked = true;
                    QrCodeRd_Checked(null,null);
                }
                //删除黑边 条码模式中，默认为取消删除黑边
                PrefixTextBox.Text = CfgHandle.BarQrParmObj.Prefix;
                // In this module, black-edge removal and text-direction recognition are always
                // switched off, whatever other modules set.
                CameraHelp.SetDeleteBlackEdge(false);
                //识别方向 条码模式中，默认为取消识别方向
                CameraHelp.SetRecogTxtDirection(false);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 获取拍摄图片路径，格式[路径+前缀+00001+后缀]
        /// </summary>
        /// <returns></returns>
        public string GetCapturePath(ref string tmpPhotoPath, ref string leftPhotoPath, ref string rightPhotoPath)
        {
            MainWindow mainWindow = (MainWindow)Window.GetWindow(this);
            string FilePath = "";
            try
            {
                // The suffix follows the same grouping as FormatCbBoxChanged: 0, 3 and 4 give
                // .jpg, 1 gives .png and 2 gives .pdf. Any other value keeps the .jpg default.
                string suffix = ".jpg";
                if ((CfgHandle.BarQrParmObj.Format == 3) || (CfgHandle.BarQrParmObj.Format == 4)
                    || (CfgHandle.BarQrParmObj.Format == 0))
                {
                    suffix = ".jpg";
                }
                else if (CfgHandle.BarQrParmObj.Format == 1)
                {
                    suffix = ".png";
                }
                else if (CfgHandle.BarQrParmObj.Format == 2)
                {
                    suffix = ".pdf";
                }
                // A 17-digit stamp running from year down to milliseconds, so two captures in the
                // same millisecond get the same name.
                string filename = System.DateTime.Now.ToString("yyyyMMddHHmmssfff");
                // NameType 1 uses the prefix box text plus FileNumber passed through
                // SuffixSupplyZero with width 4, then calls NumberToFront. NameType 0 and 2 both
                // use the timestamp. Any other value leaves FilePath empty.
                if (CfgHandle.BarQrParmObj.NameType == 1)
                {
                    string FileNumber = CfgHandle.SuffixSupplyZero(CfgHandle.FileNumber, 4);
                    FilePath = CfgHandle.FolderPath + "\\" + PrefixTextBox.Text + FileNumber + suffix;
                    CfgHandle.NumberToFront(mainWindow);
                }
                else if (CfgHandle.BarQrParmObj.NameType == 2)
                {
                    FilePath = CfgHandle.FolderPath + "\\" + filename + suffix;
                }
                else if (CfgHandle.BarQrParmObj.NameType == 0)
                {
                    FilePath = CfgHandle.FolderPath + "\\" + filename + suffix;
                }
                currentCapturePath = FilePath;
            }
            catch (Exception)
            {
                // On any exception the path built so far is returned. It is an empty string if the
                // failure came before a branch assigned it.
                return FilePath;
            }
            return FilePath;
        }

        /// <summary>
        /// 进行匹配条码更新处理
        /// </summary>
        /// <param name="content"></param>
        /// <returns></returns>
        public string CheckIsSaveContent(string content)
        {
            //匹配条码更新处理
            string CptContent = content;
            // Only the previous content is remembered. A, A, A returns A, A_1, A_2, while A, B, A
            // returns A, B, A because B resets the count.
            if (TmpBarQrContent != content)
            {
                TmpBarQrContent = content;
                BarQrCount = 0;
            }
            else
            {
                BarQrCount++;
                CptContent = content + "_" + Convert.ToString(BarQrCount);
            }
            return CptContent;
        }
    }
}
