/*
 * Drives the OCR text panel of the main window. It loads saved OCR settings into its combo boxes,
 * writes each later change back to CfgHandle.OcrTextParmObj, and pushes the matching state to the
 * camera and to MainWindow controls. UserControl_Loaded fills the boxes, attaches the change
 * handlers and only then sets isCanDo; ModuleChangeEvent replays every handler to reapply the
 * stored settings when the module is entered. The export methods hand each selected,
 * still-existing PhotoList file to a MainWindow worker on its own STA thread. The image methods
 * share the pImgShow* fields, BmpWidth, BmpHeight and ImgAngle to load, shrink, rotate, fit,
 * centre and zoom one picture in ImgPreview.
 */
using comet.Msgbox;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media;
using comet.Enums;

namespace comet
{
    /// <summary>
    /// OCR文字识别模块类,高拍仪专用模块
    /// </summary>
    public partial class OcrTextModule : UserControl
    {
        /// <summary>
        /// Stays false until UserControl_Loaded has given every combo box its saved index and
        /// attached the handlers. Each handler returns before storing anything while it is false,
        /// so nothing is written back or sent to the camera before loading ends.
        /// </summary>
        private bool isCanDo;//进行操作修正,当修改了各个ComboBox下标的时候,可以用于判断，只有在初始化的情况下才进行判断，当手动修改comboBox的时候表示不进行判断的.
        /// <summary>
        /// Static, so it is shared by every instance. CardBoxChanged sets it only for card types 0
        /// to 14, and ExportOcrTextIDCard reads it to pick the recognition request for each file.
        /// </summary>
        public static int pCardType = 0; //证件类型
        public static bool iProDiaFlag = false;//弹出对话框线程,参数传递标识.
        /// <summary>
        /// GetCapturePath sets this to the path it last built, or to the empty string when the
        /// naming type matched none of its branches.
        /// </summary>
        public string CapturePath = "";//采集图像路径
        /// <summary>
        /// The shown picture is reloaded from this path on each rotation. toOpenImageAndShow may
        /// point it at a reduced temporary copy instead of the file that was asked for.
        /// </summary>
        public string openImgPath = "";//当前打开图像路径
        /// <summary>
        /// Left and top of ImgPreview on CamCanvas. Img_DisplayCenter sets them to centre the
        /// picture, and Img_Zoom moves them so the picture's centre stays where it was.
        /// </summary>
        public double pImgShowStartX = 0.0; // 正常显示位置.
        public double pImgShowStartY = 0.0;
        /// <summary>
        /// Displayed size of ImgPreview. Img_SuitableSize sets it to the best fit, and Img_Zoom
        /// sets it to BmpWidth and BmpHeight times pImgShowScale.
        /// </summary>
        public double pImgShowWidth = 640; // 显示窗体尺寸.
        public double pImgShowHeight = 480;
        /// <summary>
        /// Display units per pixel of the loaded bitmap. Img_ZoomIn and Img_ZoomOut step it by
        /// 0.02, between BestScale and 6.
        /// </summary>
        public double pImgShowScale = 50; // 正常显示比例.
        /// <summary>
        /// Quarter turns clockwise applied to the file on disk, kept in the range 0 to 3;
        /// toOpenImageAndShow resets it to 0.
        /// </summary>
        public int ImgAngle = 0; // 图像旋转角度标识.
        /// <summary>
        /// Pixel size of the bitmap now in ImgPreview, after any shrinking and rotation, not the
        /// size of the file.
        /// </summary>
        private double BmpWidth = 0;
        private double BmpHeight = 0;
        /// <summary>
        /// Scale set by Img_SuitableSize at which the whole bitmap fits CamCanvas. Img_ZoomOut
        /// never goes below it, and Img_BestSize returns to it.
        /// </summary>
        public double BestScale = 1; // 最佳适应比例.
        /// <summary>
        /// Both this and FitScale90 are set by CalculateTheFitScale from the fitted display frame.
        /// </summary>
        private double FactScale = 1; // 除了90度方向实际比例.
        private double FitScale90 = 1; // 90度方向适应比例.
        /// <summary>
        /// Overwritten on each load or rotation with the smaller of canvas width over image width
        /// and canvas height over image height. Below 1, it shrinks the bitmap before display.
        /// </summary>
        public double zoomScale = 0.5; // 最终整体缩放限制在一屏内,缩放比例0.5
        /// <summary>
        /// Set true only after a picture has been put into ImgPreview; every Img_ method returns at
        /// once while it is false.
        /// </summary>
        public bool isOpenImage = false;//显示图像标识.

        /// <summary>
        /// 构造加载事件
        /// </summary>
        public OcrTextModule()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// 加载OCR语言
        /// </summary>
        public void LoadOcrLanguage()
        {
            // Fills the list and selects the entry equal to DocumentParmObj.OcrLangName. If none
            // matches, it selects English and writes that name back into the settings. If English
            // is missing too, the selection stays as fillLanguageComboBox left it. Any exception
            // is swallowed, so a failure leaves the box as far as it got.
            try
            {
                OcrHelp.fillLanguageComboBox(LanguageCbBox);
                bool isFind = false;
                for (int i = 0; i < LanguageCbBox.Items.Count; i++)
                {
                    if (LanguageCbBox.Items[i].ToString() == CfgHandle.DocumentParmObj.OcrLangName)
                    {
                        isFind = true;
                        LanguageCbBox.SelectedIndex = i;
                        break;
                    }
                }
                if (isFind == false)
                {
                    for (int i = 0; i < LanguageCbBox.Items.Count; i++)
                    {
                        if (LanguageCbBox.Items[i].ToString() == "English")
                        {
                            CfgHandle.DocumentParmObj.OcrLangName = "English";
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
        /// 模块加载初始化
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // CardType and BillType are reset to 0 when they are not smaller than the item count,
            // so a saved index cannot select past the end of the list; for example, CardType 20
            // with 15 items becomes 0.
            if (CfgHandle.OcrTextParmObj.CardType >= CardBox.Items.Count)
            {
                CfgHandle.OcrTextParmObj.CardType = 0;
            }
            CardBox.SelectedIndex = CfgHandle.OcrTextParmObj.CardType;
            if (CfgHandle.OcrTextParmObj.BillType >= BillBox.Items.Count)
            {
                CfgHandle.OcrTextParmObj.BillType = 0;
            }
            BillBox.SelectedIndex = CfgHandle.OcrTextParmObj.BillType;
            // These four indices are used as stored, without a range check.
            ImageSourceCbBox.SelectedIndex = CfgHandle.OcrTextParmObj.ImageSource;
            CutTypeCbBox.SelectedIndex = CfgHandle.OcrTextParmObj.CutType;
            PageModeCbBox.SelectedIndex = CfgHandle.OcrTextParmObj.PageType;
            ScanModeCbBox.SelectedIndex = CfgHandle.OcrTextParmObj.ScanMode;
            // Format is checked at both ends, so a negative or too large value is reset to 0
            // before it is used.
            if (CfgHandle.OcrTextParmObj.Format >= FormatCbBox.Items.Count || CfgHandle.OcrTextParmObj.Format < 0)
            {
                CfgHandle.OcrTextParmObj.Format = 0;
            }
            FormatCbBox.SelectedIndex = CfgHandle.OcrTextParmObj.Format;
            NameTypeCbBox.SelectedIndex = CfgHandle.OcrTextParmObj.NameType;
            PrefixTextBox.Text = CfgHandle.OcrTextParmObj.Prefix;
            try
            {
                // Same choose-or-fall-back-to-English steps as LoadOcrLanguage, but matched
                // against CfgHandle.OcrParmObj.OcrLangName.
                OcrHelp.fillLanguageComboBox(LanguageCbBox);
                bool isFind = false;
                for (int i = 0; i < LanguageCbBox.Items.Count; i++)
                {
                    if (LanguageCbBox.Items[i].ToString() == CfgHandle.OcrParmObj.OcrLangName)
                    {
                        isFind = true;
                        LanguageCbBox.SelectedIndex = i;
                        break;
                    }
                }
                if (isFind == false)
                {
                    for (int i = 0; i < LanguageCbBox.Items.Count; i++)
                    {
                        if (LanguageCbBox.Items[i].ToString() == "English")
                        {
                            CfgHandle.OcrParmObj.OcrLangName = "English";
                            LanguageCbBox.SelectedIndex = i;
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            { }

            // Handlers are attached only after every box has its starting index, so the
            // assignments above raise no change handling here; isCanDo is set after them as a
            // second guard.
            LanguageCbBox.SelectionChanged += new SelectionChangedEventHandler(LanguageCbBoxChanged);
            CardBox.SelectionChanged += new SelectionChangedEventHandler(CardBoxChanged);
            BillBox.SelectionChanged += new SelectionChangedEventHandler(BillBoxChanged);
            NameTypeCbBox.SelectionChanged += new SelectionChangedEventHandler(NameTypeCbBoxChanged);
            ImageSourceCbBox.SelectionChanged += new SelectionChangedEventHandler(ImageSourceCbBoxChanged);
            ScanModeCbBox.SelectionChanged += new SelectionChangedEventHandler(ScanModeCbBoxChanged);
            CutTypeCbBox.SelectionChanged += new SelectionChangedEventHandler(CutTypeCbBoxChanged);
            PageModeCbBox.SelectionChanged += new SelectionChangedEventHandler(PageModeCbBoxChanged);
            FormatCbBox.SelectionChanged += new SelectionChangedEventHandler(FormatCbBoxChanged);
            isCanDo = true;
            // When the panel loads while the OCR text module is already current, the stored
            // settings are pushed out at once through ModuleChangeEvent.
            if (CfgHandle.iModuleType == (int)ModuleType.OCRText)
            {
                ModuleChangeEvent();
            }
        }

        /// <summary>
        /// 文件命名方法修改
        /// </summary>
        private void NameTypeCbBoxChanged(object sender, SelectionChangedEventArgs e)
        {
            if (isCanDo == false)
                return;
            // Stores the index only; it later picks the naming branch in GetCapturePath and
            // GetOcrTextExportPath.
            CfgHandle.OcrTextParmObj.NameType = NameTypeCbBox.SelectedIndex;
        }

        /// <summary>
        /// 图像来源修改
        /// </summary>
        private void ImageSourceCbBoxChanged(object sender, SelectionChangedEventArgs e)
        {
            // The main window is looked up before the isCanDo check; the changes below act on its
            // controls and on its other modules.
            var WIN = (MainWindow)Window.GetWindow(this);
            if (isCanDo == false)
                return;
            CfgHandle.OcrTextParmObj.ImageSource = ImageSourceCbBox.SelectedIndex;
            // Source 1 switches the main window to an opened picture: camera preview hidden;
            // device, video format and resolution boxes disabled; multi-page disabled; no-cut
            // selected. Source 0 restores the camera view and clears ImgPreview.Source. Any other
            // value changes nothing beyond storing the index.
            if (CfgHandle.OcrTextParmObj.ImageSource == 1)
            {
                WIN.bt_shoot.Visibility = Visibility.Collapsed;
                WIN.PhotoPanel.Visibility = Visibility.Visible;
                WIN.tool_ctl.Visibility = Visibility.Collapsed;
                WIN.OcrTextMod.Multi.IsEnabled = false; // 不可多页.
                WIN.OcrTextMod.NoCut.IsEnabled = true; // 可以不裁剪.
                WIN.OcrTextMod.NoCut.IsSelected = true;
                // 不可选择.
                WIN.PhotoMenu_InsertImg.Visibility = Visibility.Collapsed; // 插入暂时不可用.
                WIN.CameraPreview.Visibility = Visibility.Hidden; // 摄像头预览控件.
                WIN.ImgPreview.Visibility = Visibility.Visible; // 图像预览控件.
                // 不可选择.
                WIN.DevNameCbBox.IsEnabled = false; // 设备名称.
                WIN.VideoFormatCbBox.IsEnabled = false; // 视频来源格式.
                WIN.ResolutionCbBox.IsEnabled = false;
            }
            else if (CfgHandle.OcrTextParmObj.ImageSource == 0)
            {
                WIN.bt_shoot.Visibility = Visibility.Visible;
                WIN.PhotoPanel.Visibility = Visibility.Collapsed;
                WIN.OcrTextMod.Multi.IsEnabled = true; // 可多页.
                WIN.DevNameCbBox.IsEnabled = true; // 设备名称.
                WIN.VideoFormatCbBox.IsEnabled = true; // 视频来源格式.
                WIN.ResolutionCbBox.IsEnabled = true;
                WIN.OcrTextMod.NoCut.IsEnabled = true;
                WIN.tool_ctl.bt_set.Visibility = Visibility.Visible;
                WIN.tool_ctl.bt_focus.Visibility = Visibility.Visible;
                WIN.tool_ctl.Visibility = Visibility.Visible;
                WIN.PhotoMenu_InsertImg.Visibility = Visibility.Visible;
                WIN.CameraPreview.Visibility = Visibility.Visible; // 摄像头预览控件.
                WIN.ImgPreview.Source = null;//打开图像的时候，设置null，然后原来打开的图像还在那里.
                WIN.ImgPreview.Visibility = Visibility.Hidden; // 图像预览控件.
                // This clears the flag on MainWindow.OcrMod, not on this panel's own isOpenImage.
                WIN.OcrMod.isOpenImage = false;
                WIN.OcrTextMod.Diy.IsEnabled = true;

            }
        }

        /// <summary>
        /// 文件输出格式选择
        /// </summary>
        private void FormatCbBoxChanged(object sender, SelectionChangedEventArgs e)
        {
            if (isCanDo == false)
                return;
            // Format is stored first because PageModeCbBoxChanged and the export methods read it
            // from the settings object rather than from this box.
            CfgHandle.OcrTextParmObj.Format = FormatCbBox.SelectedIndex;

            var WIN = (MainWindow)Window.GetWindow(this);
            int index = WIN.DevNameCbBox.SelectedIndex;
            //更改模式为自动选择模式
            CameraHelp.SetFormatType(index, 0);

            // && binds tighter than ||, so this means Format 1 together with card or ticket
            // recognition set to 1. Both branches select naming index 1, and a changed
            // SelectedIndex raises SelectionChanged, so NameTypeCbBoxChanged then stores 1 in
            // NameType. Only the enabled state of the naming box and the prefix box differs
            // between the branches.
            if (CfgHandle.OcrTextParmObj.Format == 1 && WIN.IsCardRecog == 1 || (CfgHandle.OcrTextParmObj.Format == 1 && WIN.ISTicketRecog == 1))
            {
                WIN.OcrTextMod.NameTypeCbBox.SelectedIndex = 1;
                WIN.OcrTextMod.NameTypeCbBox.IsEnabled = false;
                WIN.OcrTextMod.PrefixTextBox.IsEnabled = false;
            }
            else
            {
                WIN.OcrTextMod.NameTypeCbBox.SelectedIndex = 1;
                WIN.OcrTextMod.NameTypeCbBox.IsEnabled = true;
                WIN.OcrTextMod.PrefixTextBox.IsEnabled = true;
            }
        }

        /// <summary>
        /// 检边类型.
        /// </summary>
        private void CutTypeCbBoxChanged(object sender, SelectionChangedEventArgs e)
        {
            if (isCanDo == false)
                return;
            MainWindow WIN = (MainWindow)Window.GetWindow(this);
            // The new index is stored and sent to the camera of the selected device before the
            // manual-cut overlay is handled.
            CfgHandle.OcrTextParmObj.CutType = CutTypeCbBox.SelectedIndex;
            int deviceIndex = WIN.DevNameCbBox.SelectedIndex;
            CameraHelp.SetCutType(deviceIndex, CfgHandle.OcrTextParmObj.CutType);//模块0与模块3使用该属性.
            // Leaving manual cut (index 2) sets the marker region to an empty rectangle before
            // hiding it, so no old region stays on the overlay.
            if (CfgHandle.OcrTextParmObj.CutType != 2)
            {
                if (WIN.ManualCutMark.Visibility == Visibility.Visible)//手动裁剪标线.
                {
                    Rect tmpRect = new Rect(0, 0, 0, 0); // 如果不是手动需要关闭非常重要.
                    WIN.ManualCutMark.UpdateMarkAndRegion(tmpRect);
                    WIN.ManualCutMark.Visibility = Visibility.Hidden;
                }
            }

            // Choosing manual cut runs the toolbar's cut click handler directly, with null sender
            // and arguments.
            if (CfgHandle.OcrTextParmObj.CutType == 2) // 手动裁剪
            {
                WIN.tool_ctl.bt_cut_Click(null, null); // 会造成识别2次.
            }
        }

        /// <summary>
        /// 单页或多页模式变化
        /// </summary>
        private void PageModeCbBoxChanged(object sender, SelectionChangedEventArgs e)
        {
            // The try ends quietly on any exception, leaving whatever visibility changes were
            // already made in place.
            try
            {
                if (isCanDo == false)
                    return;
                MainWindow WIN = (MainWindow)Window.GetWindow(this);
                CfgHandle.OcrTextParmObj.PageType = PageModeCbBox.SelectedIndex;
                // Page type 0 is single-page: the photo panel is hidden and Upload is enabled. Any
                // other value shows the photo panel and disables Upload.
                if (CfgHandle.OcrTextParmObj.PageType == 0)
                {
                    WIN.PhotoPanel.Visibility = Visibility.Collapsed;
                    WIN.OcrTextMod.Upload.IsEnabled = true;
                }
                else
                {
                    WIN.PhotoPanel.Visibility = Visibility.Visible;
                    WIN.OcrTextMod.Upload.IsEnabled = false;
                    //多页模式下不同文件类型支不同.
                    if (CfgHandle.OcrTextParmObj.Format == 0 || CfgHandle.OcrTextParmObj.Format == 1 || CfgHandle.OcrTextParmObj.Format == 2 || CfgHandle.OcrTextParmObj.Format == 3)
                    {
                        WIN.bt_export.Visibility = Visibility.Visible;
                        WIN.MergeSelectArea.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        WIN.bt_export.Visibility = Visibility.Collapsed;
                        WIN.MergeSelectArea.Visibility = Visibility.Visible;
                    }
                    // Entering multi-page mode drops any listed photos and restarts
                    // CfgHandle.photoOrder at 0, so numbering begins again.
                    if (WIN.PhotoList.Items.Count > 0)
                    {
                        WIN.PhotoList.Items.Clear();
                        CfgHandle.photoOrder = 0;
                    }
                }
            }
            catch (Exception ex)
            { }
        }

        /// <summary>
        /// 扫描模式修改
        /// </summary>
        private void ScanModeCbBoxChanged(object sender, SelectionChangedEventArgs e)
        {
            if (isCanDo == false)
                return;
            // After storing the mode, the auto-scan button text is refreshed, and a running auto
            // scan (iAutoWiseFlag true) is stopped.
            CfgHandle.OcrTextParmObj.ScanMode = ScanModeCbBox.SelectedIndex;

            MainWindow WIN = (MainWindow)Window.GetWindow(this);

            CfgHandle.UpdateAutoWiseBtText(WIN);

            if (CfgHandle.iAutoWiseFlag == true)
            {
                CfgHandle.StopAutoWise(WIN);
            }
        }

        /// <summary>
        /// 设置OCR识别语言
        /// </summary>
        private void LanguageCbBoxChanged(object sender, SelectionChangedEventArgs e)
        {
            if (isCanDo == false)
                return;
            // Saves the selected language name into OcrTextParmObj, while UserControl_Loaded reads
            // its starting value from OcrParmObj.
            CfgHandle.OcrTextParmObj.OcrLangName = LanguageCbBox.SelectedItem.ToString();
        }

        /// <summary>
        /// 类型识别变化,修改倾斜角度值.
        /// </summary>
        private void CardBoxChanged(object sender, SelectionChangedEventArgs e)
        {
            if (isCanDo == false) return;
            // Stores the index, then mirrors it into the static pCardType read by
            // ExportOcrTextIDCard.
            CfgHandle.OcrTextParmObj.CardType = CardBox.SelectedIndex;
            // Each branch copies one value from 0 to 14. An index outside that range, such as -1
            // when nothing is selected, leaves pCardType at its previous value.
            if (CfgHandle.OcrTextParmObj.CardType == 0)
            {
                pCardType = 0;
            }
            if (CfgHandle.OcrTextParmObj.CardType == 1)
            {
                pCardType = 1;
            }
            if (CfgHandle.OcrTextParmObj.CardType == 2)
            {
                pCardType = 2;
            }
            if (CfgHandle.OcrTextParmObj.CardType == 3)
            {
                pCardType = 3;
            }
            if (CfgHandle.OcrTextParmObj.CardType == 4)
            {
                pCardType = 4;
            }
            if (CfgHandle.OcrTextParmObj.CardType == 5)
            {
                pCardType = 5;
            }
            if (CfgHandle.OcrTextParmObj.CardType == 6)
            {
                pCardType = 6;
            }
            if (CfgHandle.OcrTextParmObj.CardType == 7)
            {
                pCardType = 7;
            }
            if (CfgHandle.OcrTextParmObj.CardType == 8)
            {
                pCardType = 8;
            }
            if (CfgHandle.OcrTextParmObj.CardType == 9)
            {
                pCardType = 9;
            }
            if (CfgHandle.OcrTextParmObj.CardType == 10)
            {
                pCardType = 10;
            }
            if (CfgHandle.OcrTextParmObj.CardType == 11)
            {
                pCardType = 11;
            }
            if (CfgHandle.OcrTextParmObj.CardType == 12)
            {
                pCardType = 12;
            }
            if (CfgHandle.OcrTextParmObj.CardType == 13)
            {
                pCardType = 13;
            }
            if (CfgHandle.OcrTextParmObj.CardType == 14)
            {
                pCardType = 14;
            }
            //在二次开发调用时没有选择证件类型.
            if (this.CardBox.Visibility == Visibility.Visible)
            {
                this.UpdateTiltFromCardType(CfgHandle.OcrTextParmObj.CardType);
            }
        }

        /// <summary>
        /// 从卡类型界面选择改变倾斜角度设置
        /// </summary>
        /// <param name="cardType"></param>
        private void UpdateTiltFromCardType(int cardType)
        {
            // Starts from 1.41 and picks 1.58 for types 0, 1, 11 and 12, 1.62 for type 4, and 1.41
            // for the other listed types; an unlisted type keeps 1.41.
            float radio = 1.41f;
            if (cardType == 0)
            {
                radio = 1.58f;
            }
            else if (cardType == 1)
            {
                radio = 1.58f;
            }
            else if (cardType == 2)
            {
                radio = 1.41f;
            }
            else if (cardType == 3)
            {
                radio = 1.41f;
            }
            else if (cardType == 4)
            {
                radio = 1.62f;
            }
            else if (cardType == 5)
            {
                radio = 1.41f;
            }
            else if (cardType == 6)
            {
                radio = 1.41f;
            }
            else if (cardType == 7)
            {
                radio = 1.41f;
            }
            else if (cardType == 8)
            {
                radio = 1.41f;
            }
            else if (cardType == 9)
            {
                radio = 1.41f;
            }
            else if (cardType == 10)
            {
                radio = 1.41f;
            }
            else if (cardType == 11)
            {
                radio = 1.58f;
            }
            else if (cardType == 12)
            {
                radio = 1.58f;
            }
            else if (cardType == 13)
            {
                radio = 1.41f;
            }
            else if (cardType == 14)
            {
                radio = 1.41f;
            }
            // Saved as text with two decimals, so 1.58f is stored as 1.58. The format uses the
            // current culture, so the decimal separator follows the system settings.
            CfgHandle.OcrTextParmObj.Tilt = radio.ToString("F2");
        }

        /// <summary>
        /// 从票据卡片界面变化选择改变倾斜角度设置
        /// </summary>
        /// <param name="billType"></param>
        private void UpdateTiltFromBillType(int billType)
        {
            // Every bill type yields 1.71, whether it is 0 or not; the value is stored the same
            // way as in UpdateTiltFromCardType.
            float radio = 1.71f;
            if (billType == 0)
            {
                radio = 1.71f;
            }
            CfgHandle.OcrTextParmObj.Tilt = radio.ToString("F2");
        }

        /// <summary>
        /// 类型识别变化,修改倾斜角度值.
        /// </summary>
        private void BillBoxChanged(object sender, SelectionChangedEventArgs e)
        {
            if (isCanDo == false) return;
            // As in CardBoxChanged, the tilt is changed only while the bill box is visible.
            CfgHandle.OcrTextParmObj.BillType = BillBox.SelectedIndex;
            if (this.BillBox.Visibility == Visibility.Visible)
            {
                this.UpdateTiltFromBillType(CfgHandle.OcrTextParmObj.BillType);
            }
        }

        /// <summary>
        /// 进入模块重置功能
        /// </summary>
        public void ModuleChangeEvent()
        {
            try
            {
                // Camera state for the module is reset first, all on the selected device: cut type
                // from the settings, colour type 0, and black-edge removal off.
                MainWindow WIN = (MainWindow)Window.GetWindow(this);
                int deviceIndex = WIN.DevNameCbBox.SelectedIndex;

                //切换模块后复位过滤黑边情况.
                CameraHelp.SetCutType(deviceIndex, CfgHandle.OcrTextParmObj.CutType);//模块0与模块3使用该属性.
                CameraHelp.SetColorType(deviceIndex, 0);
                CameraHelp.SetDeleteBlackEdge(false);
                // Replays every change handler with null arguments so the stored settings reach
                // the settings object, the camera and the main window; the handlers read the
                // boxes, not the arguments. They act only once isCanDo is true. Because they share
                // one try, an exception in any call skips the calls after it.
                LanguageCbBoxChanged(null, null);
                CardBoxChanged(null, null);
                BillBoxChanged(null, null);
                NameTypeCbBoxChanged(null, null);
                ImageSourceCbBoxChanged(null, null);
                ScanModeCbBoxChanged(null, null);
                FormatCbBoxChanged(null, null);

                // 被赋值后还不触发
                CutTypeCbBoxChanged(null, null);
                // Page mode runs after format, so its export-or-merge choice sees the Format just
                // stored; the cut-type replay just before it runs the toolbar cut handler when
                // manual cut is stored.
                PageModeCbBoxChanged(null, null);
                // The prefix box is refilled from CfgHandle.AiPicParmObj.Prefix, replacing the
                // value UserControl_Loaded took from OcrTextParmObj.
                PrefixTextBox.Text = CfgHandle.AiPicParmObj.Prefix;
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// 采集图像保存路径.
        /// </summary>
        public string GetCapturePath(ref string tmpPhotoPath, ref string leftPhotoPath, ref string rightPhotoPath)
        {
            // Builds FolderPath, then a 17-digit local time stamp from year down to milliseconds,
            // then .jpg. Naming types 0, 1 and 2 all produce this same form, and any other type
            // returns the empty string. Two calls within the same millisecond yield the same path.
            MainWindow WIN = (MainWindow)Window.GetWindow(this);
            string uploadImgPath = "";
            try
            {
                string extension = ".jpg";
                if (CfgHandle.OcrTextParmObj.NameType == 0)
                {
                    DateTime dateTime = System.DateTime.Now;
                    string newNumber = dateTime.ToString("yyyyMMddHHmmssfff");
                    uploadImgPath = CfgHandle.FolderPath + "\\" + newNumber + extension;
                }
                else if (CfgHandle.OcrTextParmObj.NameType == 1)
                {
                    DateTime dateTime = System.DateTime.Now;
                    string newNumber = dateTime.ToString("yyyyMMddHHmmssfff");
                    uploadImgPath = CfgHandle.FolderPath + "\\" + newNumber + extension;
                }
                else if (CfgHandle.OcrTextParmObj.NameType == 2)
                {
                    string newNumber = System.DateTime.Now.ToString("yyyyMMddHHmmssfff");
                    uploadImgPath = CfgHandle.FolderPath + "\\" + newNumber + extension;
                }
                // The result is also kept in CapturePath for later reads.
                CapturePath = uploadImgPath;
            }
            catch (Exception ex)
            {
            }
            return uploadImgPath;
        }

        /// <summary>
        /// 导出路径
        /// </summary>
        public string GetOcrTextExportPath(MainWindow WIN)
        {
            // The extension comes from Format and stays empty for formats other than 0 to 3. The
            // name under CfgHandle.FolderPath is then built according to NameType, and an
            // unmatched NameType returns the empty string.
            string exportPath = "";
            string extension = "";

            if (CfgHandle.OcrTextParmObj.Format == 0)
            {
                extension = ".docx";
            }
            else if (CfgHandle.OcrTextParmObj.Format == 1)
            {
                extension = ".xlsx";
            }
            else if (CfgHandle.OcrTextParmObj.Format == 2)
            {
                extension = ".txt";
            }
            else if (CfgHandle.OcrTextParmObj.Format == 3)
            {
                extension = ".pdf";
            }
            if (CfgHandle.OcrTextParmObj.NameType == 0) // 正态文件命名.
            {
                // Sequential naming joins the prefix box text with FileNumber as formatted by
                // SuffixSupplyZero with width 4. CfgHandle.NumberToFront runs only after the path
                // is built, so this path uses the counter value from before that call.
                string newNumber = CfgHandle.SuffixSupplyZero(CfgHandle.FileNumber, 4);
                exportPath = CfgHandle.FolderPath + "\\" + PrefixTextBox.Text + newNumber + extension;
                CfgHandle.NumberToFront(WIN);
            }
            else if (CfgHandle.OcrTextParmObj.NameType == 1) // 时间文件命名.
            {
                // Time naming ignores the prefix box.
                DateTime dateTime = System.DateTime.Now;
                string newNumber = dateTime.ToString("yyyyMMddHHmmssfff");
                exportPath = CfgHandle.FolderPath + "\\" + newNumber + extension;
            }
            else if (CfgHandle.OcrTextParmObj.NameType == 2) // 自定义命名.
            {
                // Custom naming uses the prefix alone as the file name, so two exports with the
                // same prefix and format give the same path; an empty prefix falls back to the
                // time stamp.
                if (PrefixTextBox.Text == "")
                {
                    string newNumber = System.DateTime.Now.ToString("yyyyMMddHHmmssfff");
                    exportPath = CfgHandle.FolderPath + "\\" + newNumber + extension;
                }
                else
                {
                    exportPath = CfgHandle.FolderPath + "\\" + PrefixTextBox.Text + extension;
                }
            }
            return exportPath;
        }

        /// <summary>
        /// 导出文件扩展名
        /// </summary>
        public string GetOcrTextExtension()
        {
            // Returns .docx for any Format outside 0 to 3, where GetOcrTextExportPath would use no
            // extension at all.
            string extension = ".docx";
            if (CfgHandle.OcrTextParmObj.Format == 0)
            {
                extension = ".docx";
            }
            else if (CfgHandle.OcrTextParmObj.Format == 1)
            {
                extension = ".xlsx";
            }
            else if (CfgHandle.OcrTextParmObj.Format == 2)
            {
                extension = ".txt";
            }
            else if (CfgHandle.OcrTextParmObj.Format == 3)
            {
                extension = ".pdf";
            }
            return extension;
        }

        /// <summary>
        /// 转换身份证
        /// </summary>
        public void ExportOcrTextIDCard(MainWindow WIN)
        {
            try
            {
                // Collects the PhotoList entries that are both ticked and still on disk, in list
                // order; files that no longer exist are skipped without notice.
                string fileName = string.Empty;
                string url = string.Empty;
                List<string> srcPaths = new List<string>();
                int i;
                for (i = 0; i < WIN.PhotoList.Items.Count; i++)
                {
                    PreviewItem imgFile = (PreviewItem)WIN.PhotoList.Items[i];
                    if (imgFile.IsSelect == true && File.Exists(imgFile.FilePath))
                    {
                        srcPaths.Add(imgFile.FilePath);
                    }
                }
                // Each collected file gets its own STA thread, chosen by pCardType, which is read
                // again for every file. The wait dialog is started on the calling thread after
                // each start. Nothing here joins the threads, so completion is left to the
                // MainWindow workers and the dialog.
                if (srcPaths.Count > 0)
                {
                    for (i = 0; i < srcPaths.Count; i++)
                    {
                        ThreadStart ts = null;
                        ThreadStart ts2 = null;
                        ThreadStart ts3 = null;
                        ThreadStart ts4 = null;
                        ThreadStart ts5 = null;
                        ThreadStart ts6 = null;
                        ThreadStart ts7 = null;
                        ThreadStart ts8 = null;
                        ThreadStart ts9 = null;
                        ThreadStart ts10 = null;
                        ThreadStart ts11 = null;
                        ThreadStart ts12 = null;
                        ThreadStart ts13 = null;
                        ThreadStart ts14 = null;
                        ThreadStart ts15 = null;
                        // srcPath is declared inside the loop, so each delegate captures its own
                        // file rather than a shared variable.
                        string srcPath = srcPaths[i];
                        int type = OcrTextModule.pCardType;
                        // Types 0, 1 and 4 go to ExportImageInfoPro, and the others go to
                        // ExportInfoPro, each with a collection name and a recognition address. A
                        // type outside 0 to 14 starts no thread and shows no wait dialog for that
                        // file.
                        switch (type)
                        {
                            case 0:
                                fileName = "身份证集合";
                                url = "https://api.textin.com/robot/v1.0/api/id_card";
                                if (ts == null)
                                {
                                    ts = delegate
                                    {
                                        WIN.ExportImageInfoPro(srcPath, fileName, url);
                                    };
                                }
                                Thread th = new Thread(ts);
                                // The apartment state has to be set before Start, since a started
                                // thread cannot change it.
                                th.SetApartmentState(ApartmentState.STA);
                                th.Start();
                                //等待扫描
                                WIN.StartWaitDialog(4, true);
                                break;
                            case 1:
                                fileName = "银行卡集合";
                                url = "https://api.textin.com/robot/v1.0/api/bank_card";
                                if (ts2 == null)
                                {
                                    ts2 = delegate
                                    {
                                        WIN.ExportImageInfoPro(srcPath, fileName, url);
                                    };
                                }
                                Thread th2 = new Thread(ts2);
                                th2.SetApartmentState(ApartmentState.STA);
                                th2.Start();
                                //等待扫描
                                WIN.StartWaitDialog(4, true);
                                break;
                            case 2:
                                fileName = "营业执照集合";
                                url = "https://api.textin.com/robot/v1.0/api/business_license";
                                if (ts3 == null)
                                {
                                    ts3 = delegate
                                    {
                                        WIN.ExportInfoPro(srcPath, fileName, url);
                                    };
                                }
                                Thread th3 = new Thread(ts3);
                                th3.SetApartmentState(ApartmentState.STA);
                                th3.Start();
                                //等待扫描
                                WIN.StartWaitDialog(4, true);
                                break;
                            case 3:
                                fileName = "开户许可证集合";
                                url = "https://api.textin.com/robot/v1.0/api/account_opening_permit";
                                if (ts4 == null)
                                {
                                    ts4 = delegate
                                    {
                                        WIN.ExportInfoPro(srcPath, fileName, url);
                                    };
                                }
                                Thread th4 = new Thread(ts4);
                                th4.SetApartmentState(ApartmentState.STA);
                                th4.Start();
                                //等待扫描
                                WIN.StartWaitDialog(4, true);
                                break;
                            case 4:
                                fileName = "名片集合";
                                url = "https://api.textin.com/robot/v1.0/api/business_card";
                                if (ts5 == null)
                                {
                                    ts5 = delegate
                                    {
                                        WIN.ExportImageInfoPro(srcPath, fileName, url);
                                    };
                                }
                                Thread th5 = new Thread(ts5);
                                th5.SetApartmentState(ApartmentState.STA);
                                th5.Start();
                                //等待扫描
                                WIN.StartWaitDialog(4, true);
                                break;
                            case 5:
                                fileName = "毕业证集合";
                                url = "https://api.textin.com/ai/service/v1/graduation_certificate";
                                if (ts6 == null)
                                {
                                    ts6 = delegate
                                    {
                                        WIN.ExportInfoPro(srcPath, fileName, url);
                                    };
                                }
                                Thread th6 = new Thread(ts6);
                                th6.SetApartmentState(ApartmentState.STA);
                                th6.Start();
                                //等待扫描
                                WIN.StartWaitDialog(4, true);
                                break;
                            case 6:
                                fileName = "学位证集合";
                                url = "https://api.textin.com/ai/service/v1/degree_certificate";
                                if (ts7 == null)
                                {
                                    ts7 = delegate
                                    {
                                        WIN.ExportInfoPro(srcPath, fileName, url);
                                    };
                                }
                                Thread th7 = new Thread(ts7);
                                th7.SetApartmentState(ApartmentState.STA);
                                th7.Start();
                                //等待扫描
                                WIN.StartWaitDialog(4, true);
                                break;
                            case 7:
                                fileName = "出生证明证集合";
                                url = "https://api.textin.com/robot/v1.0/api/birth_certificate";
                                if (ts8 == null)
                                {
                                    ts8 = delegate
                                    {
                                        WIN.ExportInfoPro(srcPath, fileName, url);
                                    };
                                }
                                Thread th8 = new Thread(ts8);
                                th8.SetApartmentState(ApartmentState.STA);
                                th8.Start();
                                //等待扫描
                                WIN.StartWaitDialog(4, true);
                                break;
                            case 8:
                                fileName = "房产证集合";
                                url = "https://api.textin.com/robot/v1.0/api/property_certificate";
                                if (ts9 == null)
                                {
                                    ts9 = delegate
                                    {
                                        WIN.ExportInfoPro(srcPath, fileName, url);
                                    };
                                }
                                Thread th9 = new Thread(ts9);
                                th9.SetApartmentState(ApartmentState.STA);
                                th9.Start();
                                //等待扫描
                                WIN.StartWaitDialog(4, true);
                                break;
                            case 9:
                                fileName = "不动产权证集合";
                                url = "https://api.textin.com/robot/v1.0/api/real_estate_certificate";
                                if (ts10 == null)
                                {
                                    ts10 = delegate
                                    {
                                        WIN.ExportInfoPro(srcPath, fileName, url);
                                    };
                                }
                                Thread th10 = new Thread(ts10);
                                th10.SetApartmentState(ApartmentState.STA);
                                th10.Start();
                                //等待扫描
                                WIN.StartWaitDialog(4, true);
                                break;
                            case 10:
                                fileName = "车辆VIN码集合";
                                url = "https://api.textin.com/robot/v1.0/api/vehicle_vin_code";
                                if (ts11 == null)
                                {
                                    ts11 = delegate
                                    {
                                        WIN.ExportInfoPro(srcPath, fileName, url);
                                    };
                                }
                                Thread th11 = new Thread(ts11);
                                th11.SetApartmentState(ApartmentState.STA);
                                th11.Start();
                                //等待扫描
                                WIN.StartWaitDialog(4, true);
                                break;
                            case 11:
                                fileName = "行驶证集合";
                                url = "https://api.textin.com/robot/v1.0/api/vehicle_license";
                                if (ts12 == null)
                                {
                                    ts12 = delegate
                                    {
                                        WIN.ExportInfoPro(srcPath, fileName, url);
                                    };
                                }
                                Thread th12 = new Thread(ts12);
                                th12.SetApartmentState(ApartmentState.STA);
                                th12.Start();
                                //等待扫描
                                WIN.StartWaitDialog(4, true);
                                break;
                            case 12:
                                fileName = "驾驶证集合";
                                url = "https://api.textin.com/robot/v1.0/api/driver_license";
                                if (ts13 == null)
                                {
                                    ts13 = delegate
                                    {
                                        WIN.ExportInfoPro(srcPath, fileName, url);
                                    };
                                }
                                Thread th13 = new Thread(ts13);
                                th13.SetApartmentState(ApartmentState.STA);
                                th13.Start();
                                //等待扫描
                                WIN.StartWaitDialog(4, true);
                                break;
                            case 13:
                                fileName = "车辆登记证集合";
                                url = "https://api.textin.com/ai/service/v1/vehicle_registration_certificate";
                                if (ts14 == null)
                                {
                                    ts14 = delegate
                                    {
                                        WIN.ExportInfoPro(srcPath, fileName, url);
                                    };
                                }
                                Thread th14 = new Thread(ts14);
                                th14.SetApartmentState(ApartmentState.STA);
                                th14.Start();
                                //等待扫描
                                WIN.StartWaitDialog(4, true);
                                break;
                            case 14:
                                fileName = "车辆合格证集合";
                                url = "https://api.textin.com/robot/v1.0/api/vehicle_inspection_certificate";
                                if (ts15 == null)
                                {
                                    ts15 = delegate
                                    {
                                        WIN.ExportInfoPro(srcPath, fileName, url);
                                    };
                                }
                                Thread th15 = new Thread(ts15);
                                th15.SetApartmentState(ApartmentState.STA);
                                th15.Start();
                                //等待扫描
                                WIN.StartWaitDialog(4, true);
                                break;
                            default:
                                break;
                        }

                    }
                }
                else
                {
                    // With no ticked file that still exists, the user gets message 31 and no
                    // thread is started.
                    MsgDialog msgDialog = new MsgDialog(null);
                    msgDialog.TipsIndex = 31;
                    msgDialog.ShowDialog();
                }
                // The available count is refreshed through UserManager, for the last used user
                // name, right after the threads are started, not after they finish.
                WIN.AvailableCountText.Text = UserManager.GetAvailableCount(UserManager.GetUserId(Properties.Settings.Default.LastUsedUsername)).ToString();
            }
            catch (Exception ex)
            {
                // Any exception during setup, including a list item that is not a PreviewItem,
                // shows message 17. Exceptions thrown inside the worker threads are not caught by
                // this try.
                MsgDialog msgDialog = new MsgDialog(null);
                msgDialog.TipsIndex = 17;
                msgDialog.ShowDialog();
            }
        }

        /// <summary>
        /// 转换发票
        /// </summary>
        public void ExportOcrTextInvoice(MainWindow WIN)
        {
            try
            {
                // Same selection and threading steps as ExportOcrTextIDCard, but every ticked
                // existing file goes to MainWindow.ExportImgInvoicePro with no type switch.
                List<string> srcPaths = new List<string>();
                int i;
                for (i = 0; i < WIN.PhotoList.Items.Count; i++)
                {
                    PreviewItem imgFile = (PreviewItem)WIN.PhotoList.Items[i];
                    if (imgFile.IsSelect == true && File.Exists(imgFile.FilePath))
                    {
                        srcPaths.Add(imgFile.FilePath);
                    }
                }
                if (srcPaths.Count > 0)
                {
                    for (i = 0; i < srcPaths.Count; i++)
                    {
                        ThreadStart ts = null;
                        string srcPath = srcPaths[i];
                        if (ts == null)
                        {
                            ts = delegate
                            {
                                WIN.ExportImgInvoicePro(srcPath);
                            };
                        }
                        // One STA thread per file, followed by a wait dialog started on the
                        // calling thread.
                        Thread th = new Thread(ts);
                        th.SetApartmentState(ApartmentState.STA);
                        th.Start();
                        //等待扫描
                        WIN.StartWaitDialog(4, true);
                    }
                }
                else
                {
                    // An empty selection shows message 31; the count below is refreshed either
                    // way.
                    MsgDialog msgDialog = new MsgDialog(null);
                    msgDialog.TipsIndex = 31;
                    msgDialog.ShowDialog();
                }
                WIN.AvailableCountText.Text = UserManager.GetAvailableCount(UserManager.GetUserId(Properties.Settings.Default.LastUsedUsername)).ToString();
            }
            catch (Exception ex)
            {
                // Message 17 covers failures while listing files or starting threads, not failures
                // inside ExportImgInvoicePro on its own thread.
                MsgDialog msgDialog = new MsgDialog(null);
                msgDialog.TipsIndex = 17;
                msgDialog.ShowDialog();
            }
        }
        /// <summary>
        /// 转换文档
        /// </summary>
        public void ExportOcrTextDocument(MainWindow WIN)
        {
            try
            {
                // Same steps again, with each ticked existing file passed to
                // MainWindow.ExportImgDocumentPro.
                List<string> srcPaths = new List<string>();
                int i;
                for (i = 0; i < WIN.PhotoList.Items.Count; i++)
                {
                    PreviewItem imgFile = (PreviewItem)WIN.PhotoList.Items[i];
                    if (imgFile.IsSelect == true && File.Exists(imgFile.FilePath))
                    {
                        srcPaths.Add(imgFile.FilePath);
                    }
                }
                if (srcPaths.Count > 0)
                {
                    for (i = 0; i < srcPaths.Count; i++)
                    {
                        ThreadStart ts = null;
                        // A new local on each pass keeps every thread bound to its own file.
                        string srcPath = srcPaths[i];
                        if (ts == null)
                        {
                            ts = delegate
                            {
                                WIN.ExportImgDocumentPro(srcPath);
                            };
                        }
                        Thread th = new Thread(ts);
                        th.SetApartmentState(ApartmentState.STA);
                        th.Start();
                        //等待扫描
                        WIN.StartWaitDialog(4, true);
                    }
                }
                else
                {
                    MsgDialog msgDialog = new MsgDialog(null);
                    msgDialog.TipsIndex = 31;
                    msgDialog.ShowDialog();
                }
                WIN.AvailableCountText.Text = UserManager.GetAvailableCount(UserManager.GetUserId(Properties.Settings.Default.LastUsedUsername)).ToString();
            }
            catch (Exception ex)
            {
                MsgDialog msgDialog = new MsgDialog(null);
                msgDialog.TipsIndex = 17;
                msgDialog.ShowDialog();
            }
        }

        /// <summary>
        /// 转换表格
        /// </summary>
        public void ExportOcrTextExcel(MainWindow WIN)
        {
            try
            {
                // Same steps, with each ticked existing file passed to
                // MainWindow.ExportImgExcelPro.
                List<string> srcPaths = new List<string>();
                int i;
                for (i = 0; i < WIN.PhotoList.Items.Count; i++)
                {
                    PreviewItem imgFile = (PreviewItem)WIN.PhotoList.Items[i];
                    if (imgFile.IsSelect == true && File.Exists(imgFile.FilePath))
                    {
                        srcPaths.Add(imgFile.FilePath);
                    }
                }
                if (srcPaths.Count > 0)
                {
                    for (i = 0; i < srcPaths.Count; i++)
                    {
                        ThreadStart ts = null;
                        string srcPath = srcPaths[i];
                        if (ts == null)
                        {
                            ts = delegate
                            {
                                WIN.ExportImgExcelPro(srcPath);
                            };
                        }
                        // The STA thread is started before the wait dialog, once per file.
                        Thread th = new Thread(ts);
                        th.SetApartmentState(ApartmentState.STA);
                        th.Start();
                        //等待扫描
                        WIN.StartWaitDialog(4, true);
                    }
                }
                else
                {
                    MsgDialog msgDialog = new MsgDialog(null);
                    msgDialog.TipsIndex = 31;
                    msgDialog.ShowDialog();
                }
                WIN.AvailableCountText.Text = UserManager.GetAvailableCount(UserManager.GetUserId(Properties.Settings.Default.LastUsedUsername)).ToString();
            }
            catch (Exception ex)
            {
                MsgDialog msgDialog = new MsgDialog(null);
                msgDialog.TipsIndex = 17;
                msgDialog.ShowDialog();
            }
        }

        /// <summary>
        /// 预览图像列表显示在编辑图像列表最后,并更新序号.
        /// </summary>
        public void PreviewListImgToPhotoList(MainWindow WIN)
        {
            string imgPath;
            string suffix;
            try
            {
                // PhotoList is rebuilt from scratch: photoOrder returns to 0 and the list is
                // emptied before anything else, so even the early return below leaves an empty
                // list.
                CfgHandle.photoOrder = 0;
                WIN.PhotoList.Items.Clear();
                if (WIN.PreviewImgList.Items.Count <= 0 && OcrHelp.ocrFileList.Count <= 0)
                {
                    return;
                }

                int i;
                int j;
                int num = 0;
                // First pass: entries already in OcrHelp.ocrFileList keep their place. Only those
                // whose file still exists are shown, numbered 1, 2, 3 without gaps. Missing files
                // stay in ocrFileList but are not shown.
                for (i = 0; i < OcrHelp.ocrFileList.Count; i++)
                {
                    imgPath = OcrHelp.ocrFileList[i].FilePath;
                    if (File.Exists(imgPath))
                    {
                        num++;
                        OcrHelp.ocrFileList[i].Order = Convert.ToString(num);
                        WIN.PhotoList.Items.Add(OcrHelp.ocrFileList[i]);
                        WIN.PhotoList.ScrollIntoView(WIN.PhotoList.Items[WIN.PhotoList.Items.Count - 1]);
                    }
                }
                // Second pass: preview images not yet in ocrFileList are appended unticked,
                // numbered after the first pass, and added to ocrFileList too, so a later call
                // does not add them twice. For example, with x.jpg and c.jpg listed and previews
                // a.jpg, b.pdf and c.jpg, the orders are x 1, c 2, a 3.
                for (i = 0; i < WIN.PreviewImgList.Items.Count; i++)
                {
                    PreviewItem previewItemx = (PreviewItem)WIN.PreviewImgList.Items[i];
                    imgPath = previewItemx.FilePath;//图像完整路径,图像名称:repalce+number.

                    if (File.Exists(imgPath))
                    {
                        suffix = Path.GetExtension(imgPath).ToLower();//图像路径后缀.
                        // Document outputs (.doc, .docx, .xls, .xlsx, .txt, .pdf) are left out;
                        // the extension is lower-cased first, so this holds for any case.
                        if (suffix != ".doc" && suffix != ".docx" && suffix != ".xls" && suffix != ".xlsx" && suffix != ".txt" && suffix != ".pdf")
                        {
                            bool isFind = false;
                            for (j = 0; j < OcrHelp.ocrFileList.Count; j++)
                            {
                                // Matching is by exact path string, so the same file written with
                                // a different letter case or separator counts as new.
                                if (OcrHelp.ocrFileList[j].FilePath == imgPath)
                                {
                                    isFind = true;
                                    break;
                                }
                            }
                            if (isFind == false)
                            {
                                num++;
                                previewItemx.Order = Convert.ToString(num);
                                previewItemx.IsSelect = false;
                                WIN.PhotoList.Items.Add(previewItemx);
                                WIN.PhotoList.ScrollIntoView(WIN.PhotoList.Items[WIN.PhotoList.Items.Count - 1]);

                                OcrHelp.ocrFileList.Add(previewItemx);
                            }
                        }
                    }
                }

                // In the OCR text module, the first listed file is opened in the preview; an
                // exception from opening it is swallowed by the catch below.
                if (WIN.PhotoList.Items.Count > 0 && CfgHandle.iModuleType == (int)ModuleType.OCRText) // OCR扫描.
                {
                    PreviewItem valueItemx = (PreviewItem)WIN.PhotoList.Items[0];
                    string fileString = valueItemx.FilePath;
                    if (File.Exists(fileString))
                    {
                        toOpenImageAndShow(fileString,WIN);
                    }
                }

            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// // 图像显示位置转换上报显示范围.
        /// </summary>
        public void Img_SetPosition(MainWindow WIN)
        {
            if (isOpenImage == false)
                return;
            // Writes the stored position and size to ImgPreview as canvas properties, without
            // recomputing them.
            WIN.ImgPreview.SetValue(Canvas.LeftProperty, pImgShowStartX);
            WIN.ImgPreview.SetValue(Canvas.TopProperty, pImgShowStartY);
            WIN.ImgPreview.SetValue(Canvas.WidthProperty, pImgShowWidth);
            WIN.ImgPreview.SetValue(Canvas.HeightProperty, pImgShowHeight);
        }

        /// <summary>
        /// // 图像合适尺寸大小(这里的比例是缩小的比例,小于原始比例1)
        /// </summary>
        public void Img_SuitableSize(MainWindow WIN)
        {
            if (isOpenImage == false)
                return;
            // Fits the whole bitmap inside CamCanvas, keeping its aspect ratio: a canvas
            // relatively wider than the image fills the height, otherwise the width. For an 800 by
            // 600 canvas and a 400 by 400 bitmap, 1.33 is greater than 1.0, which gives height
            // 600, width 600 and scale 1.5, so small pictures are enlarged as well.
            double ctrWidth = WIN.CamCanvas.ActualWidth; // 控件宽度.
            double ctrHeight = WIN.CamCanvas.ActualHeight; // 控件高度.
            double ctrRadio = ctrWidth / ctrHeight; // 控件宽高比.
            double bmpRadio = BmpWidth / BmpHeight; // 图像宽高比.
            if (ctrRadio > bmpRadio)
            {
                pImgShowHeight = ctrHeight;
                pImgShowWidth = ctrHeight * BmpWidth / BmpHeight;
                pImgShowScale = ctrHeight / BmpHeight;
            }
            else
            {
                pImgShowWidth = ctrWidth;
                pImgShowHeight = ctrWidth * BmpHeight / BmpWidth;
                pImgShowScale = ctrWidth / BmpWidth;
            }
            // The fit scale becomes the zoom-out floor. The position is not changed here, so
            // callers follow with Img_DisplayCenter.
            BestScale = pImgShowScale;
        }

        /// <summary>
        /// 图像居中
        /// </summary>
        public void Img_DisplayCenter(MainWindow WIN)
        {
            if (isOpenImage == false)
                return;
            double ctrWidth = WIN.CamCanvas.ActualWidth;
            double ctrHeight = WIN.CamCanvas.ActualHeight;
            // Half the free space goes on each side: a 600-wide picture on an 800-wide canvas
            // starts at x 100. A picture larger than the canvas gets a negative start and
            // overhangs both edges evenly.
            pImgShowStartX = (ctrWidth - pImgShowWidth) / 2; // 左上角x坐标
            pImgShowStartY = (ctrHeight - pImgShowHeight) / 2; // 左上角y坐标
            WIN.ImgPreview.SetValue(Canvas.LeftProperty, pImgShowStartX);
            WIN.ImgPreview.SetValue(Canvas.TopProperty, pImgShowStartY);
            WIN.ImgPreview.SetValue(Canvas.WidthProperty, pImgShowWidth);
            WIN.ImgPreview.SetValue(Canvas.HeightProperty, pImgShowHeight);
        }

        /// <summary>
        /// 图像左旋
        /// </summary>
        public void Img_RotateLeft(MainWindow WIN)
        {
            try
            {
                if (isOpenImage == false)
                    return;
                // Reloads the file at openImgPath every time and applies the total angle, so turns
                // are never applied to an already resampled bitmap.
                if (!System.IO.File.Exists(openImgPath))
                    return;
                // The old source is released and collected before the file is opened again.
                WIN.ImgPreview.Source = null;
                GC.Collect();
                using (Stream fs = System.IO.File.Open(openImgPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    System.Drawing.Image sourceImg = CfgHandle.CopyImageFromStream(fs);
                    fs.Close();
                    // Turning left lowers ImgAngle, wrapping from 0 to 3. Angle 3 is
                    // Rotate270FlipNone, 270 degrees clockwise, which is 90 degrees
                    // counter-clockwise.
                    ImgAngle--;
                    if (ImgAngle < 0)
                    {
                        ImgAngle = 3;
                    }
                    if (ImgAngle == 1)
                    {
                        sourceImg.RotateFlip(RotateFlipType.Rotate90FlipNone);
                    }
                    else if (ImgAngle == 2)
                    {
                        sourceImg.RotateFlip(RotateFlipType.Rotate180FlipNone);
                    }
                    else if (ImgAngle == 3)
                    {
                        sourceImg.RotateFlip(RotateFlipType.Rotate270FlipNone);
                    }
                    double ctrWidth = WIN.CamCanvas.ActualWidth;
                    double ctrHeight = WIN.CamCanvas.ActualHeight;
                    // After rotation, width and height may have swapped, so the shrink factor is
                    // taken from the turned size. For an 800 by 600 canvas and a 4000 by 3000
                    // picture turned once, 800/3000 and 600/4000 give 0.15 and a 450 by 600
                    // bitmap.
                    double xScale = ctrWidth / sourceImg.Width;
                    double yScale = ctrHeight / sourceImg.Height;
                    zoomScale = Math.Min(xScale, yScale);

                    int tmpWidth = sourceImg.Width;
                    int tmpHeight = sourceImg.Height;
                    // Pictures already smaller than the canvas keep their pixel size; only larger
                    // ones are shrunk.
                    if (zoomScale < 1)
                    {
                        tmpWidth = (int)(Math.Round(sourceImg.Width * zoomScale));
                        tmpHeight = (int)Math.Round(sourceImg.Height * zoomScale);
                    }
                    Bitmap bmp = new Bitmap(sourceImg, tmpWidth, tmpHeight);
                    // The GDI handle from GetHbitmap belongs to the caller and is released with
                    // DeleteObject once the WPF source exists. Freeze makes the source read-only
                    // and usable from other threads.
                    IntPtr intPtr = bmp.GetHbitmap();
                    System.Windows.Media.Imaging.BitmapSource source = Imaging.CreateBitmapSourceFromHBitmap(intPtr, IntPtr.Zero, System.Windows.Int32Rect.Empty, System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                    source.Freeze();
                    CfgHandle.DeleteObject(intPtr); // 这里的删除好像不起作用,需要在临时目录中删除,否则会删除图片就会缓存.
                    sourceImg.Dispose();
                    bmp.Dispose();
                    WIN.ImgPreview.Source = source;
                    GC.Collect();
                    // BmpWidth and BmpHeight take the shrunk size, so later fit and zoom math
                    // works on the displayed bitmap. The fit is then recomputed because a turn can
                    // change the aspect ratio, which also resets any zoom to best fit.
                    BmpWidth = tmpWidth;
                    BmpHeight = tmpHeight;
                    isOpenImage = true;
                    Img_SuitableSize(WIN);
                    Img_DisplayCenter(WIN);
                    CalculateTheFitScale((int)(BmpWidth), (int)(BmpHeight));
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// 图像右旋
        /// </summary>
        public void Img_RotateRight(MainWindow WIN)
        {
            try
            {
                if (isOpenImage == false)
                    return;
                if (!System.IO.File.Exists(openImgPath))
                    return;
                WIN.ImgPreview.Source = null;
                GC.Collect();
                using (Stream fs = System.IO.File.Open(openImgPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    System.Drawing.Image sourceImg = CfgHandle.CopyImageFromStream(fs);
                    fs.Close();
                    // Turning right raises ImgAngle, wrapping from 3 to 0; the remaining steps
                    // match Img_RotateLeft.
                    ImgAngle++;
                    if (ImgAngle > 3)
                    {
                        ImgAngle = 0;
                    }
                    if (ImgAngle == 1)
                    {
                        sourceImg.RotateFlip(RotateFlipType.Rotate90FlipNone);
                    }
                    else if (ImgAngle == 2)
                    {
                        sourceImg.RotateFlip(RotateFlipType.Rotate180FlipNone);
                    }
                    else if (ImgAngle == 3)
                    {
                        sourceImg.RotateFlip(RotateFlipType.Rotate270FlipNone);
                    }
                    double ctrWidth = WIN.CamCanvas.ActualWidth;
                    double ctrHeight = WIN.CamCanvas.ActualHeight;
                    double xScale = ctrWidth / sourceImg.Width;
                    double yScale = ctrHeight / sourceImg.Height;
                    zoomScale = Math.Min(xScale, yScale);
                    int tmpWidth = sourceImg.Width;
                    int tmpHeight = sourceImg.Height;
                    if (zoomScale < 1)
                    {
                        tmpWidth = (int)(Math.Round(sourceImg.Width * zoomScale));
                        tmpHeight = (int)Math.Round(sourceImg.Height * zoomScale);
                    }
                    Bitmap bmp = new Bitmap(sourceImg, tmpWidth, tmpHeight);
                    IntPtr intPtr = bmp.GetHbitmap();
                    System.Windows.Media.Imaging.BitmapSource source = Imaging.CreateBitmapSourceFromHBitmap(intPtr, IntPtr.Zero, System.Windows.Int32Rect.Empty, System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                    source.Freeze();
                    // Same handle release as in Img_RotateLeft, after the frozen source has been
                    // created.
                    CfgHandle.DeleteObject(intPtr);
                    sourceImg.Dispose();
                    bmp.Dispose();
                    WIN.ImgPreview.Source = source;
                    GC.Collect();
                    BmpWidth = tmpWidth;
                    BmpHeight = tmpHeight;
                    isOpenImage = true;
                    Img_SuitableSize(WIN);
                    Img_DisplayCenter(WIN);
                    CalculateTheFitScale((int)(BmpWidth), (int)(BmpHeight));
                }
            }
            catch (Exception ex)
            {
            }

        }

        /// <summary>
        /// 图像缩放
        /// </summary>
        public void Img_Zoom(MainWindow WIN)
        {
            if (isOpenImage == false)
                return;
            // Centre of the current display rectangle in canvas units, read before the size
            // changes.
            double midX = pImgShowStartX + pImgShowWidth / 2;
            double midY = pImgShowStartY + pImgShowHeight / 2;
            double tmpWidth = BmpWidth; // 宽度
            double tmpHeight = BmpHeight; // 高度
            // For angles 1 and 3 BmpWidth and BmpHeight already hold the turned size. Zooming keeps
            // the centre fixed: with a 400-wide image at x=200 and scale going from 1 to 1.5, the
            // centre 400 stays and the new x is 400-300 = 100.
            pImgShowWidth = tmpWidth * pImgShowScale;
            pImgShowHeight = tmpHeight * pImgShowScale;
            pImgShowStartX = midX - pImgShowWidth / 2;
            pImgShowStartY = midY - pImgShowHeight / 2;
            // Only the position and size of ImgPreview change; the bitmap itself is not resampled.
            Img_SetPosition(WIN);
        }

        /// <summary>
        /// 图像放大
        /// </summary>
        public void Img_ZoomIn(MainWindow WIN)
        {
            if (isOpenImage == false)
                return;
            // Steps by 0.02 per call, capped at 6: from 5.99 the next step gives 6.01, which is
            // cut back to 6.
            pImgShowScale += 0.02;
            if (pImgShowScale > 6)
            {
                pImgShowScale = 6;
            }
            Img_Zoom(WIN);
        }

        /// <summary>
        /// 图像缩小
        /// </summary>
        public void Img_ZoomOut(MainWindow WIN)
        {
            if (isOpenImage == false)
                return;
            // Stops at BestScale, so the picture cannot get smaller than the whole-canvas fit;
            // from BestScale plus 0.01, one step lands exactly on BestScale.
            pImgShowScale -= 0.02;
            if (pImgShowScale < BestScale)
            {
                pImgShowScale = BestScale;
            }
            Img_Zoom(WIN);
        }

        /// <summary>
        /// 图像适合窗口大小显示
        /// </summary>
        public void Img_BestSize(MainWindow WIN)
        {
            if (isOpenImage == false)
                return;
            // Img_Zoom keeps the old centre, so Img_DisplayCenter runs afterwards to put the
            // fitted picture back in the middle.
            pImgShowScale = BestScale;
            Img_Zoom(WIN);
            Img_DisplayCenter(WIN);
        }

        /// <summary>
        /// 原始尺寸显示
        /// </summary>
        public void Img_TrueSize(MainWindow WIN)
        {
            if (isOpenImage == false)
                return;
            // Scale 1 means one display unit per pixel of the bitmap in ImgPreview, which after
            // shrinking on load can be smaller than the file; the current centre is kept.
            pImgShowScale = 1;
            Img_Zoom(WIN);
        }

        /// <summary>
        /// 除90度外其它应该的比例
        /// </summary>
        public void CalculateTheFitScale(int pw, int ph)
        {
            // Must run after Img_SuitableSize, because it reads pImgShowWidth and pImgShowHeight
            // as the fitted frame.
            double winWidth = 640;
            double winHeight = 640;
            double tmpWid = this.pImgShowWidth;
            double tmpHei = this.pImgShowHeight;
            // Example, a 450 by 600 bitmap fitted to 450 by 600: 0.75 is not below 0.75, so
            // winWidth is 450 and FactScale is 1. Then 1.33 is not below 0.75, so winHeight is 450
            // times 600 over 450, which is 600, and FitScale90 is 600/450, about 1.33.
            double sourceRadio = (double)pw / (double)ph;
            double tmpRadio = tmpWid / tmpHei;
            if (sourceRadio < tmpRadio)
            {
                winWidth = (double)tmpHei * pw / ph;
            }
            else
            {
                winWidth = tmpWid;
            }
            FactScale = pw / winWidth;
            sourceRadio = (double)ph / (double)pw;
            tmpRadio = tmpWid / tmpHei;
            if (sourceRadio < tmpRadio)
            {
                winHeight = tmpHei;
            }
            else
            {
                winHeight = (double)tmpWid * ph / pw;
            }
            FitScale90 = (double)winHeight / winWidth;
        }
        /// <summary>
        /// BitMap转成BitmapImage
        /// </summary>
        /// <param name="bitmap"></param>
        /// <returns></returns>
        private static System.Windows.Media.Imaging.BitmapImage BitmapToBitmapImage(System.Drawing.Bitmap bitmap)
        {
            var bitmapImage = new System.Windows.Media.Imaging.BitmapImage();
            using (MemoryStream ms = new MemoryStream())
            {
                // Encodes the bitmap as PNG into memory. CacheOption OnLoad makes EndInit read the
                // whole stream, so the image stays valid after the using block disposes it, and
                // Freeze lets other threads use it.
                bitmap.Save(ms, ImageFormat.Png);
                bitmapImage.BeginInit();
                bitmapImage.StreamSource = ms;
                bitmapImage.CacheOption = System.Windows.Media.Imaging.BitmapCacheOption.OnLoad;
                bitmapImage.EndInit();
                bitmapImage.Freeze();
            }
            return bitmapImage;
        }

        /// <summary>
        ///  打开要显示的图像
        /// </summary>
        public void toOpenImageAndShow(string ImgPath, MainWindow WIN)
        {
            // Works only in the OCR text module; in any other module the call returns before
            // touching the path or the preview.
            if (CfgHandle.iModuleType != (int)ModuleType.OCRText)
                return;
            openImgPath = ImgPath;
            // The type check looks only at the last three characters and skips files ending in pdf
            // or PDF. A path shorter than three characters throws, and this method has no catch of
            // its own, so exceptions reach the caller.
            string suffix = ImgPath.Substring(ImgPath.Length - 3, 3);//图像扩展名.
            if (suffix == "pdf" || suffix == "PDF")
                return;
            // State is reset before loading: image flag off, angle 0 and preview cleared, so
            // rotations start again from the file as stored.
            isOpenImage = false;
            ImgAngle = 0;
            WIN.ImgPreview.Source = null;
            GC.Collect();
            using (Stream fs = System.IO.File.Open(ImgPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                System.Drawing.Image sourceImg = CfgHandle.CopyImageFromStream(fs);
                fs.Close();
                bool isModify = false;
                // Pictures whose two sides both exceed 3672 and 2756, in either orientation, are
                // resampled first: landscape to width 3672, portrait to 2756, height keeping the
                // ratio, both rounded down to a multiple of 4. For example, 4000 by 3000 becomes
                // 3672 by 2754, then 3672 by 2752.
                if (sourceImg.Width > 3672 && sourceImg.Height > 2756 ||
               sourceImg.Width > 2756 && sourceImg.Height > 3672)
                {
                    int newWidth = 3672;
                    if (sourceImg.Width < sourceImg.Height)
                    {
                        newWidth = 2756;
                    }
                    int newHeight = newWidth * sourceImg.Height / sourceImg.Width;
                    // 调整图像成4的整数倍:保证数据的稳定显示.
                    newWidth = newWidth / 4 * 4;
                    newHeight = newHeight / 4 * 4;
                    Bitmap newBmp = new Bitmap(newWidth, newHeight);
                    Graphics g = Graphics.FromImage(newBmp);
                    g.DrawImage(sourceImg, 0, 0, newWidth, newHeight);
                    g.Dispose();
                    // The reduced copy is written to a fixed name in CfgHandle.TempFolderPath,
                    // replacing any earlier one, and openImgPath now points there, so rotations
                    // reload the smaller copy.
                    string newFileString = CfgHandle.TempFolderPath + "\\tempseal.jpg";
                    if (File.Exists(newFileString))
                    {
                        File.Delete(newFileString);
                    }
                    newBmp.Save(newFileString, ImageFormat.Jpeg);
                    openImgPath = newFileString;
                    newBmp.Dispose();
                    sourceImg.Dispose();
                    isModify = true;
                }
                // The first image was disposed above, so the reduced file is read back in to
                // continue with.
                if (isModify == true)
                {
                    Stream newFs = System.IO.File.Open(openImgPath, FileMode.Open);
                    sourceImg = CfgHandle.CopyImageFromStream(newFs);
                    newFs.Close();
                }
                // From here the steps match the rotation methods: shrink to the canvas, hand the
                // bitmap to WPF, then fit, centre and compute the fit scales.
                double ctrWidth = WIN.CamCanvas.ActualWidth;
                double ctrHeight = WIN.CamCanvas.ActualHeight;
                double xScale = ctrWidth / sourceImg.Width;
                double yScale = ctrHeight / sourceImg.Height;
                zoomScale = Math.Min(xScale, yScale);

                int tmpWidth = sourceImg.Width;
                int tmpHeight = sourceImg.Height;
                if (zoomScale < 1)
                {
                    tmpWidth = (int)(Math.Round(sourceImg.Width * zoomScale));
                    tmpHeight = (int)Math.Round(sourceImg.Height * zoomScale);
                }
                Bitmap bmp = new Bitmap(sourceImg, tmpWidth, tmpHeight);
                IntPtr intPtr = bmp.GetHbitmap();
                System.Windows.Media.Imaging.BitmapSource source = Imaging.CreateBitmapSourceFromHBitmap(intPtr, IntPtr.Zero, System.Windows.Int32Rect.Empty, System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                source.Freeze();
                CfgHandle.DeleteObject(intPtr); // 这里的删除好像不起作用,需要在临时目录中删除,否则会删除图片就会缓存.
                sourceImg.Dispose();
                bmp.Dispose();
                WIN.ImgPreview.Source = source;
                GC.Collect(); // 清除垃圾.
                BmpWidth = tmpWidth;
                BmpHeight = tmpHeight;
                isOpenImage = true;
                Img_SuitableSize(WIN);
                Img_DisplayCenter(WIN);
                CalculateTheFitScale((int)(BmpWidth), (int)(BmpHeight));
                // 合同相关.

                if (CfgHandle.iModuleType == (int)ModuleType.Contract)
                {
                    WIN.ContractMod.CutTypeCbBox.IsEnabled = false; // 不可用.
                }
            }

        }

        /// <summary>
        /// 图像来源切换事件.
        /// </summary>
        public void OcrImageSizeChange(MainWindow WIN)
        {
            // When a picture is shown, recomputes the whole-canvas fit and centres it again; this
            // replaces any zoom, since pImgShowScale is reset to the new BestScale.
            if (isOpenImage == true)
            {
                Img_SuitableSize(WIN);
                Img_DisplayCenter(WIN);
            }
        }
    }
}
