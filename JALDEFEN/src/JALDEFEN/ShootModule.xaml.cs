/*
 * Binds the photo capture settings panel to CfgHandle.ShootParmObj and sends each choice to the
 * camera through CameraHelp, for the device selected in the main window. Loaded restores the saved
 * indices, attaches the change handlers and sets isCanDo. It replays all settings through
 * ModuleChangeEvent only when iModuleType is 0. GetCapturePath turns the format and naming choices
 * into the next output file path.
 */
using System;
using System.Windows;
using System.Windows.Controls;


namespace comet
{
    /// <summary>
    /// Interaction logic for ShootModule.xaml
    /// </summary>
    public partial class ShootModule : UserControl
    {
        /// <summary>
        /// False until Loaded has restored the saved selections and attached the handlers; each
        /// handler returns at once while it is false.
        /// </summary>
        private bool isCanDo = false;

        public ShootModule()
        {
            InitializeComponent();
        }

        

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            //裁切类型
            CutTypeCbBox.SelectedIndex = CfgHandle.ShootParmObj.CutType;
            //图片格式
            FormatCbBox.SelectedIndex = CfgHandle.ShootParmObj.Format;
            //扫描方式
            ScanModeCbBox.SelectedIndex = CfgHandle.ShootParmObj.ScanMode;
            //图片色彩
            ColorModeCbBox.SelectedIndex = CfgHandle.ShootParmObj.ColorMode;
            //文件命名
            NameTypeCbBox.SelectedIndex = CfgHandle.ShootParmObj.NameType;
            
            PrefixTextBox.Text = CfgHandle.ShootParmObj.Prefix;
            // Handlers are attached after the saved indices are assigned, so restoring them fires
            // no handler. Format is assigned as stored, with no range check.
            CutTypeCbBox.SelectionChanged += CutTypeCbBoxChanged;
            FormatCbBox.SelectionChanged += FormatCbBoxChanged;
            ScanModeCbBox.SelectionChanged += ScanModeCbBoxChanged;
            ColorModeCbBox.SelectionChanged += ColorModeCbBoxChanged;
            NameTypeCbBox.SelectionChanged += NameTypeCbBoxChanged;
            isCanDo = true;
            if (CfgHandle.iModuleType == 0)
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
            MainWindow mainWindow = (MainWindow)Window.GetWindow(this);
            CfgHandle.ShootParmObj.CutType = CutTypeCbBox.SelectedIndex;
            int DeviceIndex = mainWindow.DevNameCbBox.SelectedIndex;
            CameraHelp.SetCutType(DeviceIndex, CfgHandle.ShootParmObj.CutType);
            // Every cut type except 2 resets a visible ManualCutMark to an empty Rect and hides
            // it. Type 2 runs the toolbar's cut handler directly instead.
            if (CfgHandle.ShootParmObj.CutType != 2)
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
            CfgHandle.ShootParmObj.Format = FormatCbBox.SelectedIndex;
            MainWindow mainWindow = (MainWindow)Window.GetWindow(this);
            int DeviceIndex = mainWindow.DevNameCbBox.SelectedIndex;
            // Unlike the barcode panel, the combo index goes to the camera unchanged as the format
            // type.
            CameraHelp.SetFormatType(DeviceIndex, CfgHandle.ShootParmObj.Format);
        }

        private void ScanModeCbBoxChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!isCanDo)
            {
                return;
            }
            CfgHandle.ShootParmObj.ScanMode = ScanModeCbBox.SelectedIndex;
            MainWindow mainWindow = (MainWindow)Window.GetWindow(this);
            // Refreshes the auto-capture button text, then stops auto capture if it is running, so
            // capture does not keep going under a changed scan mode.
            CfgHandle.UpdateAutoWiseBtText(mainWindow);
            //窗口使能控件处理
            if (CfgHandle.iAutoWiseFlag)
            {
                //关闭自动拍摄
                CfgHandle.StopAutoWise(mainWindow);
            }
        }

        private void ColorModeCbBoxChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!isCanDo)
            {
                return;
            }
            CfgHandle.ShootParmObj.ColorMode = ColorModeCbBox.SelectedIndex;
            MainWindow mainWindow = (MainWindow)Window.GetWindow(this);
            int DeviceIndex = mainWindow.DevNameCbBox.SelectedIndex;
            CameraHelp.SetColorType(DeviceIndex, CfgHandle.ShootParmObj.ColorMode);
        }

        private void NameTypeCbBoxChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!isCanDo)
            {
                return;
            }
            // Stored only; it takes effect the next time GetCapturePath runs.
            CfgHandle.ShootParmObj.NameType = NameTypeCbBox.SelectedIndex;
        }

        /// <summary>
        /// 初始化模式切换时执行
        /// </summary>
        public void ModuleChangeEvent()
        {
            // Each handler is called with null arguments, which none of them read, so the current
            // combo selections are rewritten to config and resent to the camera. There is no
            // try/catch here, so an exception from any step reaches the caller.
            CutTypeCbBoxChanged(null,null);
            FormatCbBoxChanged(null, null);
            ScanModeCbBoxChanged(null, null);
            ColorModeCbBoxChanged(null, null);
            NameTypeCbBoxChanged(null, null);
            PrefixTextBox.Text = CfgHandle.ShootParmObj.Prefix;
            // Black-edge removal follows the saved DelBlackEdge setting, while text-direction
            // recognition is always switched off.
            CameraHelp.SetDeleteBlackEdge(CfgHandle.ShootParmObj.DelBlackEdge);
            CameraHelp.SetRecogTxtDirection(false);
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
                //文件类型
                string suffix = ".jpg";
                // Format 0 gives .jpg, 1 gives .bmp, 2 gives .png and 3 gives .tif. Any other
                // value keeps the .jpg default.
                if (CfgHandle.ShootParmObj.Format == 0)
                {
                    suffix = ".jpg";
                }
                else if (CfgHandle.ShootParmObj.Format == 1)
                {
                    suffix = ".bmp";
                }
                else if (CfgHandle.ShootParmObj.Format == 2)
                {
                    suffix = ".png";
                }
                else if (CfgHandle.ShootParmObj.Format == 3)
                {
                    suffix = ".tif";
                }
                //文件命名方式
                if (CfgHandle.ShootParmObj.NameType == 0)
                {
                    // NameType 0 uses the prefix box text plus FileNumber passed through
                    // SuffixSupplyZero with width 4, followed by NumberToFront. This numbered
                    // naming is index 1 in BarQrModule. A NameType other than 0 or 1 leaves the
                    // path empty.
                    string FileNumber = CfgHandle.SuffixSupplyZero(CfgHandle.FileNumber, 4);
                    FilePath = CfgHandle.FolderPath + "\\" + PrefixTextBox.Text + FileNumber + suffix;
                    CfgHandle.NumberToFront(mainWindow);
                }
                else if (CfgHandle.ShootParmObj.NameType == 1)
                {
                    // A year-to-millisecond stamp, so captures within the same millisecond get the
                    // same file name.
                    string filename = System.DateTime.Now.ToString("yyyyMMddHHmmssfff");
                    FilePath = CfgHandle.FolderPath + "\\" + filename + suffix;
                }
            }
            catch (Exception)
            {
                // Returns the path built so far, which is empty if the exception came before any
                // assignment.
                return FilePath;
            }
            return FilePath;
        }

        /// <summary>
        /// Prefix edits are not stored in ShootParmObj here; GetCapturePath reads
        /// PrefixTextBox.Text directly at capture time.
        /// </summary>
        private void PrefixTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (!isCanDo)
            {
                return;
            }
        }
    }
}
