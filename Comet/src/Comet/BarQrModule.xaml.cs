/*
 * Binds the barcode/QR capture panel's combo boxes and radio buttons to the shared
 * CfgHandle.BarQrParmObj settings, and pushes each choice to the camera selected in the main
 * window through CameraHelp. Loaded restores the saved indices first, then subscribes the
 * SelectionChanged handlers and sets isCanDo, so restoring does not run the handlers; every
 * handler returns early while isCanDo is false. ModuleChangeEvent calls all handlers directly with
 * null arguments to re-apply the whole configuration when this mode becomes active. GetCapturePath
 * builds the output file path from the format and naming settings, and CheckIsSaveContent numbers
 * consecutive repeats of the same decoded content.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using comet.Enums;

namespace comet
{
    /// <summary>
    /// BarQrModule.xaml 的交互逻辑
    /// </summary>
    public partial class BarQrModule : UserControl
    {
        public BarQrModule()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Gate for every handler: false until Loaded has restored the controls, so SelectedIndex
        /// assignments during the restore and ModuleChangeEvent calls made before load do nothing.
        /// </summary>
        private bool isCanDo = false;
        /// <summary>
        /// Set by GetCapturePath to the path it built, including an empty path when no naming
        /// branch matched.
        /// </summary>
        public string currentCapturePath = "";
        /// <summary>
        /// BarQrCount and TmpBarQrContent are the state of CheckIsSaveContent: the last content
        /// seen and how many times in a row it has repeated.
        /// </summary>
        private int BarQrCount = 0;
        private string TmpBarQrContent = "";

        #region -- 初始化 UserControl_Loaded(object sender, RoutedEventArgs e)
        /// <summary>
        /// UserControl_Loaded 初始化函数
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {


            // Format is the only restored index checked against the item range; an out-of-range
            // value is reset to 0 and written back to the config, so a saved 7 with five items
            // becomes 0.
            CutTypeCbBox.SelectedIndex = CfgHandle.BarQrParmObj.CutType;

            if (CfgHandle.BarQrParmObj.Format >= FormatCbBox.Items.Count ||
                CfgHandle.BarQrParmObj.Format < 0)
            {
                CfgHandle.BarQrParmObj.Format = 0;
            }
            FormatCbBox.SelectedIndex = CfgHandle.BarQrParmObj.Format;


            ScanModeCbBox.SelectedIndex = CfgHandle.BarQrParmObj.ScanMode;

            ColorModeCbBox.SelectedIndex = CfgHandle.BarQrParmObj.ColorMode;
            NameTypeCbBox.SelectedIndex = CfgHandle.BarQrParmObj.NameType;
            PrefixTextBox.Text = CfgHandle.BarQrParmObj.Prefix;

            // Handlers are attached only after the restoring assignments above, so those
            // assignments raise SelectionChanged with no handler attached yet.
            CutTypeCbBox.SelectionChanged += CutTypeCbBoxChanged;
            FormatCbBox.SelectionChanged += FormatCbBoxChanged;
            ColorModeCbBox.SelectionChanged += ColorModeCbBoxChanged;
            NameTypeCbBox.SelectionChanged += NameTypeCbBoxChanged;
            ScanModeCbBox.SelectionChanged += ScanModeCbBoxChanged;

            isCanDo = true;

            // When the barcode module is already the active one at load time, the restored
            // settings are pushed to the camera at once.
            if (CfgHandle.iModuleType == (int)ModuleType.Barcode)
            {
                ModuleChangeEvent();
            }
        }

        #endregion


        #region -- 剪切模式方法CutTypeCbBoxChanged
        /// <summary>
        /// CutTypeCbBoxChanged
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CutTypeCbBoxChanged(object sender, SelectionChangedEventArgs e)
        {
            if (isCanDo == false)
            {
                return;
            }

            // The cast assumes this control is hosted in MainWindow; the selected index of its
            // device combo box is used as the camera number.
            var mw = (MainWindow)Window.GetWindow(this);
            CfgHandle.BarQrParmObj.CutType = CutTypeCbBox.SelectedIndex;

            int CamNo = mw.DevNameCbBox.SelectedIndex;
            CameraHelp.SetCutType(CamNo, CfgHandle.BarQrParmObj.CutType);

            // Cut type 2 starts manual cutting through the toolbar's cut button handler; any other
            // type clears a visible manual cut mark with an empty rect and hides it.
            if (CfgHandle.BarQrParmObj.CutType != 2)
            {
                if (mw.ManualCutMark.Visibility == Visibility.Visible)
                {
                    var no_cut_rect = new Rect(0, 0, 0, 0);
                    mw.ManualCutMark.UpdateMarkAndRegion(no_cut_rect);
                    mw.ManualCutMark.Visibility = Visibility.Hidden;
                }
            }
            else
            {
                mw.tool_ctl.bt_cut_Click(null, null);
            }
        }
        #endregion

        #region -- 图片格式方法FormatCbBoxChanged
        /// <summary>
        /// FormatCbBoxChanged
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FormatCbBoxChanged(object sender, SelectionChangedEventArgs e)
        {
            if (isCanDo == false)
            {
                return;
            }
            CfgHandle.BarQrParmObj.Format = FormatCbBox.SelectedIndex;

            var mw = (MainWindow)Window.GetWindow(this);

            int CamNo = mw.DevNameCbBox.SelectedIndex;
            // Maps the format index to the camera format code: 0, 3, 4 and any unlisted value give
            // 0, 1 gives 2, and 2 gives 4. GetCapturePath groups the indices the same way to pick
            // .jpg, .png or .pdf.
            if (CfgHandle.BarQrParmObj.Format == 3 || CfgHandle.BarQrParmObj.Format == 4 || CfgHandle.BarQrParmObj.Format == 0)
            {
                CameraHelp.SetFormatType(CamNo, 0);
            }
            else if (CfgHandle.BarQrParmObj.Format == 1)
            {
                CameraHelp.SetFormatType(CamNo, 2);
            }
            else if (CfgHandle.BarQrParmObj.Format == 2)
            {
                CameraHelp.SetFormatType(CamNo, 4);
            }
            else
            {
                CameraHelp.SetFormatType(CamNo, 0);
            }
        }
        #endregion

        #region -- 色彩模式方法ColorModeCbBoxChanged
        /// <summary>
        /// ColorModeCbBoxChanged
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ColorModeCbBoxChanged(object sender, SelectionChangedEventArgs e)
        {
            if (isCanDo == false)
            {
                return;
            }

            CfgHandle.BarQrParmObj.ColorMode = ColorModeCbBox.SelectedIndex;

            var mw = (MainWindow)Window.GetWindow(this);

            int CamNo = mw.DevNameCbBox.SelectedIndex;

            CameraHelp.SetColorType(CamNo, CfgHandle.BarQrParmObj.ColorMode);
        }
        #endregion

        #region -- 命名类型方法NameTypeCbBoxChanged
        /// <summary>
        /// NameTypeCbBoxChanged
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void NameTypeCbBoxChanged(object sender, SelectionChangedEventArgs e)
        {
            if (isCanDo == false)
            {
                return;
            }

            CfgHandle.BarQrParmObj.NameType = NameTypeCbBox.SelectedIndex;
        }
        #endregion



        #region -- 扫描方式方法ScanModeCbBoxChanged
        /// <summary>
        /// ScanModeCbBoxChanged
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ScanModeCbBoxChanged(object sender, SelectionChangedEventArgs e)
        {
            if (isCanDo == false)
            {
                return;
            }

            // A scan mode change refreshes the auto button text and stops an automatic run that is
            // in progress.
            CfgHandle.BarQrParmObj.ScanMode = ScanModeCbBox.SelectedIndex;

            var mw = (MainWindow)Window.GetWindow(this);
            CfgHandle.UpdateAutoWiseBtText(mw);

            if (CfgHandle.iAutoWiseFlag == true)
            {
                CfgHandle.StopAutoWise(mw);
            }
        }
        #endregion

        #region -- 条码方法BarCodeRd_Checked
        /// <summary>
        /// BarCodeRd_Checked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BarCodeRd_Checked(object sender, RoutedEventArgs e)
        {
            if (isCanDo == false)
            {
                return;
            }

            // 1 is stored for the bar code radio button and 2 for the QR one; ModuleChangeEvent
            // reads this value back to check the matching button.
            CfgHandle.BarQrCodeType = 1;
            var mw = (MainWindow)Window.GetWindow(this);
            int CamNo = mw.DevNameCbBox.SelectedIndex;
            CameraHelp.SetRecogBarQrCode(CamNo, CfgHandle.BarQrCodeType);
        }
        #endregion

        #region -- 二维码方法QrCodeRd_Checked
        /// <summary>
        /// QrCodeRd_Checked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void QrCodeRd_Checked(object sender, RoutedEventArgs e)
        {
            if (isCanDo == false)
            {
                return;
            }
            CfgHandle.BarQrCodeType = 2;
            var mw = (MainWindow)Window.GetWindow(this);
            int CamNo = mw.DevNameCbBox.SelectedIndex;
            CameraHelp.SetRecogBarQrCode(CamNo, CfgHandle.BarQrCodeType);
        }
        #endregion

        #region -- ModuleChangeEvent模式改变事件
        /// <summary>
        /// Re-applies every stored setting to the current camera by calling each handler with null
        /// sender and args, which the handlers never read. Any exception is swallowed, so a failure
        /// partway leaves the later settings unapplied.
        /// </summary>
        public void ModuleChangeEvent()
        {
            try
            {

                CutTypeCbBoxChanged(null, null);

                FormatCbBoxChanged(null, null);

                ColorModeCbBoxChanged(null, null);

                NameTypeCbBoxChanged(null, null);

                ScanModeCbBoxChanged(null, null);



                // The explicit handler call after IsChecked makes sure the camera is updated even
                // when the button was already checked and no Checked event fires.
                if (CfgHandle.BarQrCodeType == 1)
                {
                    BarCodeRd.IsChecked = true;
                    BarCodeRd_Checked(null, null);
                }
                else
                {
                    QrCodeRd.IsChecked = true;
                    QrCodeRd_Checked(null, null);
                }

                // After this, the prefix box shows BarQrParmObj.Prefix, as restored in Loaded.
                // GetCapturePath uses the box text.
                PrefixTextBox.Text = CfgHandle.BarQrParmObj.Prefix;

                // Both camera options are set to false every time this mode is activated.
                CameraHelp.SetDeleteBlackEdge(false);
                CameraHelp.SetRecogTxtDirection(false);

            }
            catch (Exception)
            {

            }
        }
        #endregion

        #region -- GetCapturePath 获取拍照路径
        /// <summary>
        /// The three ref parameters are neither read nor assigned here. With NameType 1 the path is
        /// FolderPath, a backslash, the prefix box text, the file counter passed to
        /// SuffixSupplyZero with width 4, and the suffix; with NameType 0 or 2 the name is the
        /// current time to the millisecond in yyyyMMddHHmmssfff form. Any exception returns
        /// whatever path was built so far.
        /// </summary>
        public string GetCapturePath(ref string tmpPhotoPath, ref string leftPhotoPath, ref string rightPhotoPath)
        {
            var mw = (MainWindow)Window.GetWindow(this);
            string path = "";
            try
            {
                //图片格式	
                string suffix = ".jpg";
                // A Format outside 0 to 4 keeps the default .jpg.
                if (CfgHandle.BarQrParmObj.Format == 3 || CfgHandle.BarQrParmObj.Format == 4 || CfgHandle.BarQrParmObj.Format == 0)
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

                //命名类型
                var timeStr = DateTime.Now.ToString("yyyyMMddHHmmssfff");

                // Only NameType 1 calls NumberToFront after using the counter; a NameType outside
                // 0 to 2 leaves the path empty.
                if (CfgHandle.BarQrParmObj.NameType == 1)
                {
                    var supply_zero = CfgHandle.SuffixSupplyZero(CfgHandle.FileNumber, 4);
                    path = CfgHandle.FolderPath + "\\" + PrefixTextBox.Text + supply_zero + suffix;

                    CfgHandle.NumberToFront(mw);
                }
                else if (CfgHandle.BarQrParmObj.NameType == 2 ||
                    CfgHandle.BarQrParmObj.NameType == 0)
                {
                    path = CfgHandle.FolderPath + "\\" + timeStr + suffix;
                }
                currentCapturePath = path;
            }
            catch (Exception)
            {
                return path;
            }
            return path;
        }
        #endregion

        #region -- 检查重复保存CheckIsSaveContent
        /// <summary>
        /// Returns the content unchanged the first time and with _1, _2 and so on for consecutive
        /// repeats: "ABC", "ABC", "ABC", "XYZ" give "ABC", "ABC_1", "ABC_2", "XYZ". A different
        /// value resets the counter, so only back-to-back duplicates are numbered.
        /// </summary>
        public string CheckIsSaveContent(string content)
        {
            var tmp = content;
            if (TmpBarQrContent != content)
            {
                TmpBarQrContent = content;
                BarQrCount = 0;
            }
            else
            {
                BarQrCount++;
                tmp = content + "_" + Convert.ToString(BarQrCount);
            }

            return tmp;
        }



        #endregion
    }
}
