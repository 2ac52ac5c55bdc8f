/*
 * Keeps the document-capture settings in CfgHandle.DocumentParmObj in step with this control's
 * combo boxes and check boxes. It pushes those settings to the camera through CameraHelp and
 * updates parts of the main window. It also builds output paths for main-camera and device-1
 * captures, and exports the preview photos marked as selected into a TIFF, a PDF or an OCR result.
 * On load, saved values are copied into the controls first, and only then are handlers attached
 * and isCanDo set. Every handler returns early until isCanDo is set. ModuleChangeEvent replays all
 * handlers so the stored settings reach the device and the window again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Media;
using Spire.Pdf;
using Spire.Pdf.Exporting.XPS.Schema;
using JALDEFEN.CusDevice.View.DeviceSetting;
using JALDEFEN.ProcessDialog;
using JALDEFEN.ManulCut;
using JALDEFEN.CusDevice.ViewModel;
using Aliyun.OSS;
using JALDEFEN.Msgbox;
using JALDEFEN.DeviceAssist;
namespace JALDEFEN
{
    /// <summary>
    /// DocumentModule.xaml 的交互逻辑
    /// </summary>
    public partial class DocumentModule : UserControl
    {
        /// <summary>
        /// Set by GetCapturePath: true when Format is 5 to 8, in which case the capture is also
        /// given a timestamped jpg path in TempFolderPath through tmpPhotoPath.
        /// </summary>
        public bool IsNeedOCR = false;
        /// <summary>
        /// Stays false until UserControl_Loaded has filled the controls from the config; each
        /// change handler returns at once while it is false, so load-time selection changes neither
        /// write back to the config nor call the camera.
        /// </summary>
        private bool isCanDo = false;
        public DocumentModule()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Last path produced by GetCapturePath; it is assigned only when that method completes
        /// without an exception.
        /// </summary>
        public string currentCapturePath = "";


        /// <summary>
        /// Refills the language combo and selects the saved OcrLangName; if no item matches, it
        /// selects "English" and writes that name back to the config; if neither is found, the
        /// selection is left as the fill left it; any exception is swallowed.
        /// </summary>
        public void LoadOcrLanguage()
        {
            try
            {
                OcrHelp.fillLanguageComboBox(LanguageCbBox);
                bool hashLangName = false;
                // First pass compares each item's ToString text exactly with the saved name and
                // stops at the first match.
                for (int i = 0; i < LanguageCbBox.Items.Count; ++i)
                {
                    if (LanguageCbBox.Items[i].ToString() == CfgHandle.DocumentParmObj.OcrLangName)
                    {
                        hashLangName = true;
                        LanguageCbBox.SelectedIndex = i;
                        break;
                    }
                }
                // Fallback runs only when the saved name was not among the items.
                if (!hashLangName)
                {
                    for (int i = 0; i < LanguageCbBox.Items.Count; ++i)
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
            catch (Exception)
            {
            }        
        }

        /// <summary>
        /// Copies the saved settings into the controls before any handler is attached, so these
        /// assignments cause no device calls even where SelectedIndex changes.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            CutTypeCbBox.SelectedIndex = CfgHandle.DocumentParmObj.CutType;
            // Out-of-range formats are reset to 0 and the reset is stored; for example, a saved
            // Format of 12 with nine items becomes 0 (.jpg).
            if (CfgHandle.DocumentParmObj.Format >= FormatCbBox.Items.Count || CfgHandle.DocumentParmObj.Format < 0)
            {
                CfgHandle.DocumentParmObj.Format = 0;
            }
            FormatCbBox.SelectedIndex = CfgHandle.DocumentParmObj.Format;
            // PageType gets the same two-sided range check as Format.
            if (CfgHandle.DocumentParmObj.PageType >= PageModeCbBox.Items.Count || CfgHandle.DocumentParmObj.PageType < 0)
            {
                CfgHandle.DocumentParmObj.PageType = 0;
            }
            PageModeCbBox.SelectedIndex = CfgHandle.DocumentParmObj.PageType;
            // ScanMode is converted with Convert.ToInt32; CutType and ColorMode are assigned
            // without a range check.
            ScanModeCbBox.SelectedIndex = Convert.ToInt32(CfgHandle.DocumentParmObj.ScanMode);
            ColorModeCbBox.SelectedIndex = CfgHandle.DocumentParmObj.ColorMode;
            // NameType is checked only against the upper bound.
            if (CfgHandle.DocumentParmObj.NameType >= NameTypeCbBox.Items.Count)
            {
                CfgHandle.DocumentParmObj.NameType = 0;
            }
            NameTypeCbBox.SelectedIndex = CfgHandle.DocumentParmObj.NameType;

            PrefixTextBox.Text = CfgHandle.DocumentParmObj.Prefix;
            try
            {
                // Same language selection as LoadOcrLanguage, done inline; here no handler is
                // attached yet, so the selection does not reach LanguageCbBoxChanged.
                OcrHelp.fillLanguageComboBox(LanguageCbBox);
                bool hashLangName = false;
                for (int i = 0; i < LanguageCbBox.Items.Count; ++i)
                {
                    if (LanguageCbBox.Items[i].ToString() == CfgHandle.DocumentParmObj.OcrLangName)
                    {
                        hashLangName = true;
                        LanguageCbBox.SelectedIndex = i;
                        break;
                    }
                }
                if (!hashLangName)
                {
                    for (int i = 0; i < LanguageCbBox.Items.Count; ++i)
                    {
                        if (LanguageCbBox.Items[i].ToString() == "English")
                        {
                            CfgHandle.DocumentParmObj.OcrLangName = "English";
                            LanguageCbBox.SelectedIndex = i;
                            break;
                        }
                    }
                }
            }catch(Exception)
            { }
            
            // Handlers are attached only after all initial selections are made.
            CutTypeCbBox.SelectionChanged+=new SelectionChangedEventHandler(CutTypeCbBoxChanged);
            FormatCbBox.SelectionChanged += new SelectionChangedEventHandler(FormatCbBoxChanged);
            PageModeCbBox.SelectionChanged+=new SelectionChangedEventHandler(PageModeCbBoxChanged);
            ColorModeCbBox.SelectionChanged += new SelectionChangedEventHandler(ColorModeCbBoxChanged);
            NameTypeCbBox.SelectionChanged+=new SelectionChangedEventHandler(NameTypeCbBoxChanged);
            ScanModeCbBox.SelectionChanged += new SelectionChangedEventHandler(ScanModeCbBoxChanged);
            LanguageCbBox.SelectionChanged+=new SelectionChangedEventHandler(LanguageCbBoxChanged);

            // From here on, user changes are written to the config and sent to the device.
            isCanDo = true;
            // When the active module type is 1, every setting is replayed at once so the device
            // and main window match this panel.
            if (CfgHandle.iModuleType == 1)
            {
                ModuleChangeEvent();
            }
        }

        /// <summary>
        /// Stores the cut type and sends it to the device selected in the main window's
        /// DevNameCbBox. Type 2 starts a manual cut through the toolbar's bt_cut_Click; any other
        /// type removes a visible manual cut mark.
        /// </summary>
        private void CutTypeCbBoxChanged(object sender, SelectionChangedEventArgs e)
        {
            if(!isCanDo)
            {
                return;
            }
            MainWindow win = (MainWindow)Window.GetWindow(this);
            CfgHandle.DocumentParmObj.CutType = CutTypeCbBox.SelectedIndex;
            int index = win.DevNameCbBox.SelectedIndex;
            CameraHelp.SetCutType(index,CfgHandle.DocumentParmObj.CutType);

            if (CfgHandle.DocumentParmObj.CutType != 2)
            {
                if (win.ManualCutMark.Visibility == Visibility.Visible)
                {
                    // An empty rectangle clears the mark's region before the mark is hidden, so no
                    // old region stays behind it.
                    Rect rect = new Rect(0, 0, 0, 0);
                    win.ManualCutMark.UpdateMarkAndRegion(rect);
                    win.ManualCutMark.Visibility = Visibility.Hidden;
                }
            }
            else
            {
                win.tool_ctl.bt_cut_Click(null,null);
            }
        }

        /// <summary>
        /// Shows or hides item 1 of the given combo; who == 0 collapses it and any other value
        /// makes it visible. Exceptions, such as fewer than two items or an item that is not a
        /// ComboBoxItem, are swallowed.
        /// </summary>
        private void HideOrShowPageCbBoxItem(ComboBox pComboBox,int who)
        {
            try
            {
                if (who == 0)
                {
                    ComboBoxItem tmpComboItem = (ComboBoxItem)pComboBox.Items[1];
                    tmpComboItem.SetValue(ComboBoxItem.VisibilityProperty, Visibility.Collapsed);
                }
                else
                {
                    ComboBoxItem tmpComboItem = (ComboBoxItem)pComboBox.Items[1];
                    tmpComboItem.SetValue(ComboBoxItem.VisibilityProperty, Visibility.Visible);
                }
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Stores the format and sends it to both the selected device and device index 1, then
        /// adjusts the page-mode combo. Setting PageModeCbBox.SelectedIndex here raises
        /// PageModeCbBoxChanged when the index changes, so the photo panel follows.
        /// </summary>
        private void FormatCbBoxChanged(object sender, SelectionChangedEventArgs e)
        {//只能输出分图时隐藏
            if (!isCanDo)
            {
                return;
            }
            CfgHandle.DocumentParmObj.Format = FormatCbBox.SelectedIndex;
            MainWindow win = (MainWindow)Window.GetWindow(this);
            int index = win.DevNameCbBox.SelectedIndex;
            CameraHelp.SetFormatType(index,CfgHandle.DocumentParmObj.Format);
            // Index 1 is the same fixed device index that GetAssistCameCapturePath configures.
            CameraHelp.SetFormatType(1, CfgHandle.DocumentParmObj.Format);
            // For formats 5 to 8 (.txt, .doc, .xls, .pdf by GetCapturePath's table), both devices
            // are set back to format 0 and the page-mode item 1 stays available.
            if (CfgHandle.DocumentParmObj.Format == 5 || CfgHandle.DocumentParmObj.Format == 6
                || CfgHandle.DocumentParmObj.Format == 7 || CfgHandle.DocumentParmObj.Format == 8)
            {
                CameraHelp.SetFormatType(index, 0);
                CameraHelp.SetFormatType(1, 0);
                HideOrShowPageCbBoxItem(PageModeCbBox, 1);
            }
            else if (CfgHandle.DocumentParmObj.Format != 4 && CfgHandle.DocumentParmObj.Format != 3)
            {//桌面模式下的处理时 不是pdf或tiff时，隐藏只能输出分图选项,并设置为普通模式
                HideOrShowPageCbBoxItem(PageModeCbBox, 0);
                PageModeCbBox.SelectedIndex = 0;
            }
            else
            {//桌面模式下的处理时 当格式为pdf或tiff时，方便用户选择，显示只能输出分图选项     
                HideOrShowPageCbBoxItem(PageModeCbBox, 1);
            }
            // For example, choosing Format 4 takes the else branch, which shows item 1, and is
            // then switched to page mode 1 here.
            if (CfgHandle.DocumentParmObj.Format == 4)
            {
                PageModeCbBox.SelectedIndex = 1;
            }

        }

        /// <summary>
        /// Stores the page mode. Mode 0 collapses the photo panel. Any other mode shows it; formats
        /// 3 to 8 then show the export button and hide the merge area, while formats 0 to 2 do the
        /// reverse. Exceptions, including a null window when the control is not hosted, are
        /// swallowed.
        /// </summary>
        private void PageModeCbBoxChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (!isCanDo)
                {
                    return;
                }
                MainWindow win = ((MainWindow)Window.GetWindow(this)) as MainWindow;
                CfgHandle.DocumentParmObj.PageType = PageModeCbBox.SelectedIndex;
                if (CfgHandle.DocumentParmObj.PageType == 0)//普通模式                            
                {//隐藏图片列表
                    win.PhotoPanel.Visibility = Visibility.Collapsed;
                }
                else
                {//回顾模式||只能输出分图
                    win.PhotoPanel.Visibility = Visibility.Visible;
                    if (CfgHandle.DocumentParmObj.Format == 3 ||
                        CfgHandle.DocumentParmObj.Format == 4 ||
                        CfgHandle.DocumentParmObj.Format == 5 ||
                        CfgHandle.DocumentParmObj.Format == 6 ||
                        CfgHandle.DocumentParmObj.Format == 7 ||
                        CfgHandle.DocumentParmObj.Format == 8
                        )
                    {
                        win.bt_export.Visibility = Visibility.Visible;
                        win.MergeSelectArea.Visibility = Visibility.Collapsed;
                    }
                    else
                    {//其他格式照旧（显示合并和张数）
                        win.bt_export.Visibility = Visibility.Collapsed;
                        win.MergeSelectArea.Visibility = Visibility.Visible;
                    }
                    // Entering a non-zero mode discards earlier preview items and restarts
                    // photoOrder at 0; an empty list is left as it is.
                    if (win.PhotoList.Items.Count > 0)
                    {
                        win.PhotoList.Items.Clear();
                        CfgHandle.photoOrder = 0;
                    }
                }
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Stores the colour mode and sends it to the selected device only, unlike Format, which
        /// also goes to index 1.
        /// </summary>
        private void ColorModeCbBoxChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!isCanDo)
            {
                return;
            }
            CfgHandle.DocumentParmObj.ColorMode = ColorModeCbBox.SelectedIndex;
            MainWindow win = (MainWindow)Window.GetWindow(this);
            int index = win.DevNameCbBox.SelectedIndex;
            CameraHelp.SetColorType(index,CfgHandle.DocumentParmObj.ColorMode);
        }

        /// <summary>
        /// Only stored; GetCapturePath, GetAssistCameCapturePath and returnExportFilePath read it
        /// when naming files.
        /// </summary>
        private void NameTypeCbBoxChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!isCanDo)
            {
                return;
            }
            CfgHandle.DocumentParmObj.NameType = NameTypeCbBox.SelectedIndex;
        }

        /// <summary>
        /// Stores the scan mode, refreshes the auto-capture button text, and stops auto capture if
        /// CfgHandle.iAutoWiseFlag shows it is running.
        /// </summary>
        private void ScanModeCbBoxChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!isCanDo)
            {
                return;
            }
            CfgHandle.DocumentParmObj.ScanMode = ScanModeCbBox.SelectedIndex;
            MainWindow win = (MainWindow)Window.GetWindow(this);
            CfgHandle.UpdateAutoWiseBtText(win);
            if (CfgHandle.iAutoWiseFlag)
            {
                CfgHandle.StopAutoWise(win);
            }
        }

        /// <summary>
        /// Reads SelectedItem.ToString(), so an item must be selected; when called from
        /// ModuleChangeEvent, it runs inside that method's try block.
        /// </summary>
        private void LanguageCbBoxChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!isCanDo)
            {
                return;
            }
            CfgHandle.DocumentParmObj.OcrLangName = LanguageCbBox.SelectedItem.ToString();
        }

        /// <summary>
        /// The black-edge flag is stored and sent to the camera without a device index, unlike the
        /// combo settings.
        /// </summary>
        private void CheckBox_Checked(object sender, RoutedEventArgs e)
        {
            if (!isCanDo)
            {
                return;
            }
            CfgHandle.DocumentParmObj.DelBlackEdge = true;
            CameraHelp.SetDeleteBlackEdge(true);
        }

        private void CheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            if (!isCanDo)
            {
                return;
            }
            CfgHandle.DocumentParmObj.DelBlackEdge = false;
            CameraHelp.SetDeleteBlackEdge(false);
        }

        /// <summary>
        /// Text-direction recognition follows the same store-then-send pattern as the black-edge
        /// pair.
        /// </summary>
        private void TextDirCheckBox_Checked(object sender, RoutedEventArgs e)
        {
            if (!isCanDo)
            {
                return;
            }
            CfgHandle.DocumentParmObj.RgTxtDirect = true;
            CameraHelp.SetRecogTxtDirection(true);
        }

        private void TextDirCheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            if (!isCanDo)
            {
                return;
            }
            CfgHandle.DocumentParmObj.RgTxtDirect = false;
            CameraHelp.SetRecogTxtDirection(false);
        }

        /// <summary>
        /// Replays each handler with null arguments; this works because the handlers read the
        /// controls and the config, never sender or e. Format runs before page mode, so the
        /// page-mode step sees the updated Format. Any exception stops the remaining steps
        /// silently.
        /// </summary>
        public void ModuleChangeEvent()
        {
            try
            {
                // With CutType 2, this replay also starts a manual cut.
                CutTypeCbBoxChanged(null, null);
                FormatCbBoxChanged(null, null);
                PageModeCbBoxChanged(null, null);
                ColorModeCbBoxChanged(null, null);
                NameTypeCbBoxChanged(null, null);
                ScanModeCbBoxChanged(null, null);
                // Check boxes are set from the config and then their handlers are called directly,
                // because WPF raises Checked or Unchecked only when IsChecked actually changes.
                DelEgCheckBox.IsChecked = CfgHandle.DocumentParmObj.DelBlackEdge;
                TextDirCheckBox.IsChecked = CfgHandle.DocumentParmObj.RgTxtDirect;
                if (CfgHandle.DocumentParmObj.DelBlackEdge)
                {
                    CheckBox_Checked(null, null);
                }
                else
                {
                    CheckBox_Unchecked(null, null);
                }
                if (CfgHandle.DocumentParmObj.RgTxtDirect)
                {
                    TextDirCheckBox_Checked(null, null);
                }
                else
                {
                    TextDirCheckBox_Unchecked(null, null);
                }
                PrefixTextBox.Text = CfgHandle.DocumentParmObj.Prefix;
                LanguageCbBoxChanged(null, null);
            }catch (Exception)
            {}
        }
        /// <summary>
        /// Builds the main camera's capture path from Format, NameType and PageType and may change
        /// the device format. leftPhotoPath and rightPhotoPath are not assigned here. On an
        /// exception, the path built so far is returned and currentCapturePath is left unchanged.
        /// </summary>
        public string GetCapturePath(ref string tmpPhotoPath,ref string leftPhotoPath, ref string rightPhotoPath)
        {
            MainWindow win = (MainWindow)Window.GetWindow(this);
            IsNeedOCR = false;

            string photoPath = "";
            try
            {
            // Suffix table: 0 .jpg, 1 .bmp, 2 .png, 3 .tif, 4 .pdf, 5 .txt, 6 .doc, 7 .xls, 8
            // .pdf; any other value keeps .jpg.
            string strSuf = ".jpg";
            if(CfgHandle.DocumentParmObj.Format == 0)
            {
                strSuf = ".jpg";
            }
            else if(CfgHandle.DocumentParmObj.Format == 1)
            {
                strSuf = ".bmp";
            }
            else if(CfgHandle.DocumentParmObj.Format == 2)
            {
                strSuf = ".png";
            }
            else if(CfgHandle.DocumentParmObj.Format == 3)
            {
                strSuf = ".tif";
            }
            else if(CfgHandle.DocumentParmObj.Format == 4)
            {
                strSuf = ".pdf";
            }else if (CfgHandle.DocumentParmObj.Format == 5)
            {
                strSuf = ".txt";
            }else if (CfgHandle.DocumentParmObj.Format == 6)
            {
                strSuf = ".doc";
            }else if (CfgHandle.DocumentParmObj.Format == 7)
            {
                strSuf = ".xls";
            }else if (CfgHandle.DocumentParmObj.Format == 8)
            {
                strSuf = ".pdf";
            }
            // Timestamp with 17 digits, from year down to milliseconds, used for timestamp names
            // and temp names.
            string strDateTime = DateTime.Now.ToString("yyyyMMddHHmmssfff");
            
            // OCR formats get a temp jpg for the image, while photoPath below still takes the OCR
            // suffix, such as .txt for 5.
            if (CfgHandle.DocumentParmObj.Format == 5 || CfgHandle.DocumentParmObj.Format == 6
                || CfgHandle.DocumentParmObj.Format == 7 || CfgHandle.DocumentParmObj.Format == 8)
            {
                IsNeedOCR = true;
                tmpPhotoPath = CfgHandle.TempFolderPath + "\\" + strDateTime + ".jpg";
            }

            // Numbered names apply only with NameType 0 in page mode 0: folder, prefix text, the
            // string from SuffixSupplyZero(FileNumber, 4), then the suffix.
            if (CfgHandle.DocumentParmObj.NameType == 0 && CfgHandle.DocumentParmObj.PageType ==0)
            {
                // For PDF, both devices are set to format 4 again, since the page-mode-1 branch
                // below and FormatCbBoxChanged can leave them at 0.
                if (CfgHandle.DocumentParmObj.Format == 4)
                {
                    int index = win.DevNameCbBox.SelectedIndex;
                    CameraHelp.SetFormatType(index, 4);
                    CameraHelp.SetFormatType(1, 4);
                }

                string strNumber = CfgHandle.SuffixSupplyZero(CfgHandle.FileNumber, 4);

                photoPath = CfgHandle.FolderPath + "\\" + PrefixTextBox.Text + strNumber + strSuf;
                // NumberToFront is called only after the current FileNumber has been placed in the
                // name.
                CfgHandle.NumberToFront(win);
            }
            else if (CfgHandle.DocumentParmObj.NameType == 1)
            {
                photoPath = CfgHandle.FolderPath + "\\" + strDateTime + strSuf;
            }
            else if (CfgHandle.DocumentParmObj.NameType == 2 )
            {
                // NameType 2 uses the prefix alone, so repeated captures with the same prefix
                // produce the same path; an empty prefix falls back to the timestamp.
                if (PrefixTextBox.Text == "")
                {
                    photoPath = CfgHandle.FolderPath + "\\" + strDateTime + strSuf;
                }
                else
                {
                    photoPath = CfgHandle.FolderPath + "\\" + PrefixTextBox.Text + strSuf;
                }
            }
            // PDF in page mode 0 sets the selected device to format 4 whatever the NameType.
            if (CfgHandle.DocumentParmObj.Format == 4 && CfgHandle.DocumentParmObj.PageType == 0)
            {
                int index = win.DevNameCbBox.SelectedIndex;
                CameraHelp.SetFormatType(index, 4);
            }
            // PDF in page mode 1 switches the selected device to format 0 and sends the capture to
            // a timestamped jpg in TempFolderPath instead of the output folder.
            if (CfgHandle.DocumentParmObj.Format == 4 && CfgHandle.DocumentParmObj.PageType ==1)
            {
                int index = win.DevNameCbBox.SelectedIndex;
                CameraHelp.SetFormatType(index, 0);

                photoPath = CfgHandle.TempFolderPath + "\\" + strDateTime + ".jpg";
            }
            // TIFF in page mode 1 likewise goes to a temp .tif named by timestamp.
            if (CfgHandle.DocumentParmObj.Format == 3 && CfgHandle.DocumentParmObj.PageType == 1)
            {
                photoPath = CfgHandle.TempFolderPath + "\\" + strDateTime + ".tif";
            }
            // Formats 0 to 2 in any non-zero page mode go to TempFolderPath with their own suffix.
            // If no branch sets a path, for example NameType 0, page mode 1 and Format 5, the
            // result stays empty.
            if (CfgHandle.DocumentParmObj.Format == 0 || CfgHandle.DocumentParmObj.Format == 1 || CfgHandle.DocumentParmObj.Format == 2)
            {
                if (CfgHandle.DocumentParmObj.PageType != 0)
                {
                    photoPath = CfgHandle.TempFolderPath + "\\" + strDateTime + strSuf;
                }
            }
            currentCapturePath = photoPath;
            }catch(Exception)
            {
                return photoPath;
            }
            return photoPath;
        }
        /// <summary>
        /// Builds the capture path for device index 1, which is the only device index configured
        /// here. tmpPhotoPath is not assigned and there is no try block, so exceptions reach the
        /// caller.
        /// </summary>
        public string GetAssistCameCapturePath(ref string tmpPhotoPath)
        {
            MainWindow win = (MainWindow)Window.GetWindow(this);

            string photoPath = "";
            string strSuf = ".jpg";
            if (CfgHandle.DocumentParmObj.Format == 0)
            {
                strSuf = ".jpg";
            }
            else if (CfgHandle.DocumentParmObj.Format == 1)
            {
                strSuf = ".bmp";
            }
            else if (CfgHandle.DocumentParmObj.Format == 2)
            {
                strSuf = ".png";
            }
            else if (CfgHandle.DocumentParmObj.Format == 3)
            {
                strSuf = ".tif";
            }
            else if (CfgHandle.DocumentParmObj.Format == 4)
            {
                strSuf = ".pdf";
            }
            else if (CfgHandle.DocumentParmObj.Format == 5 || CfgHandle.DocumentParmObj.Format == 6
                || CfgHandle.DocumentParmObj.Format == 7 || CfgHandle.DocumentParmObj.Format == 8)
            {//txt,word,excel
                strSuf = ".jpg";
            }
            string strDateTime = DateTime.Now.ToString("yyyyMMddHHmmssfff");
            // Default is a timestamped name in FolderPath; NameType 1 and 2 both end here, and the
            // prefix is used only by the numbered branch.
            photoPath = CfgHandle.FolderPath + "\\" + strDateTime + strSuf;

            // Numbered names also require pJoinCameraImg to be false.
            if (CfgHandle.DocumentParmObj.NameType == 0 && CfgHandle.DocumentParmObj.PageType == 0 &&
                !CfgHandle.pJoinCameraImg)
            {
                string strNumber = CfgHandle.SuffixSupplyZero(CfgHandle.FileNumber, 4);

                photoPath = CfgHandle.FolderPath + "\\" + PrefixTextBox.Text + strNumber + strSuf;
                CfgHandle.NumberToFront(win);
            }
            // OCR formats override any name with a temp jpg, matching the .jpg suffix chosen
            // above.
            if (CfgHandle.DocumentParmObj.Format == 5 || CfgHandle.DocumentParmObj.Format == 6
                || CfgHandle.DocumentParmObj.Format == 7 || CfgHandle.DocumentParmObj.Format == 8)
            {
                photoPath = CfgHandle.TempFolderPath + "\\" + strDateTime + ".jpg";
            }
            // PDF in page mode 1 sets device 1 to format 0 and captures a temp jpg.
            if (CfgHandle.DocumentParmObj.Format == 4 && CfgHandle.DocumentParmObj.PageType == 1)
            {
                CameraHelp.SetFormatType(1, 0);

                photoPath = CfgHandle.TempFolderPath + "\\" + strDateTime + ".jpg";
            }
            // PDF with pJoinCameraImg also sets device 1 to format 0 but writes a timestamped .pdf
            // name into FolderPath; this check runs last, so it overrides the page-mode-1 temp
            // path.
            if (CfgHandle.DocumentParmObj.Format == 4 && CfgHandle.pJoinCameraImg)
            {
                CameraHelp.SetFormatType(1, 0);

                photoPath = CfgHandle.FolderPath + "\\" + strDateTime + strSuf;
            }
            return photoPath;
        }

        /// <summary>
        /// Builds the export output path. Only formats 3 to 8 have suffixes, so other formats get a
        /// name without an extension. NameType 0 uses a file number here just as a numbered capture
        /// does.
        /// </summary>
        private string returnExportFilePath()
        {
            MainWindow win = (MainWindow)Window.GetWindow(this);
            string filePath = "";

            string strSuf = "";
            if (CfgHandle.DocumentParmObj.Format == 4)
            {
                strSuf = ".pdf";
            }
            else if (CfgHandle.DocumentParmObj.Format == 3)
            {
                strSuf = ".tif";
            }
            else if (CfgHandle.DocumentParmObj.Format == 5)
            {
                strSuf = ".txt";
            }
            else if (CfgHandle.DocumentParmObj.Format == 6)
            {
                strSuf = ".doc";
            }
            else if (CfgHandle.DocumentParmObj.Format == 7)
            {
                strSuf = ".xls";
            }
            else if (CfgHandle.DocumentParmObj.Format == 8)
            {
                strSuf = ".pdf";
            }

            if (CfgHandle.DocumentParmObj.NameType == 0)//前缀模式
            {
                string strNumber = CfgHandle.SuffixSupplyZero(CfgHandle.FileNumber, 4);

                filePath = CfgHandle.FolderPath + "\\" + PrefixTextBox.Text + strNumber + strSuf;
                CfgHandle.NumberToFront(win);
            }
            else if (CfgHandle.DocumentParmObj.NameType == 1)
            {
                DateTime dt = DateTime.Now;
                string strDateTime = dt.ToString("yyyyMMddHHmmssfff");
                filePath = CfgHandle.FolderPath + "\\" + strDateTime + strSuf;
            }
            else if (CfgHandle.DocumentParmObj.NameType == 2)
            {
                if (PrefixTextBox.Text == "")
                {
                    string strDateTime = DateTime.Now.ToString("yyyyMMddHHmmssfff");
                    filePath = CfgHandle.FolderPath + "\\" + strDateTime + strSuf;
                }
                else
                {
                    filePath = CfgHandle.FolderPath + "\\" + PrefixTextBox.Text + strSuf;
                }
            }
            return filePath;
        }
        //商务项目pdf导出
        public string ExportFile()
        {
            string filePath = "";
            try
            {
            MainWindow win = (MainWindow)Window.GetWindow(this);
            // An empty list and a list with nothing selected both show tip 11 and return an empty
            // path before any file is named or numbered.
            if (win.PhotoList.Items.Count <= 0)
            {
                MsgDialog dialog = new MsgDialog();
                dialog.TipsIndex = 11;
                dialog.ShowDialog();
                return filePath;
            }

            bool isSelected = false;
            for (int i = 0; i < win.PhotoList.Items.Count; ++i)
            {
                PreviewItem pItem = (PreviewItem)win.PhotoList.Items[i];
                if (pItem.IsSelect)
                {
                    isSelected = true;
                    break;
                }
            }
            if (!isSelected)
            {
                MsgDialog dialog = new MsgDialog();
                dialog.TipsIndex = 11;
                dialog.ShowDialog();
                return filePath;
            }
            // TIFF: selected file paths, in list order, are joined into one LZW-compressed
            // multipage TIFF.
            if (CfgHandle.DocumentParmObj.Format == 3)//tiff
            {
                filePath = returnExportFilePath();
                ArrayList arrayList = new ArrayList();
                for (int i = 0; i < win.PhotoList.Items.Count; ++i)
                {
                    PreviewItem pItem = (PreviewItem)win.PhotoList.Items[i];
                    if (pItem.IsSelect)
                    {
                        arrayList.Add(pItem.FilePath);
                    }                    
                }
                if (arrayList.Count > 0)
                {
                    TiffHelp.JoinTiffImages(arrayList, filePath, System.Drawing.Imaging.EncoderValue.CompressionLZW);
                }
            }
            if (CfgHandle.DocumentParmObj.Format == 4)//pdf 
            {
                filePath = returnExportFilePath();
                // The native PDF helper receives paths as bytes in the system default encoding.
                byte[] filePathAscii = System.Text.Encoding.Default.GetBytes(filePath);
                int ret = PdfHelp.pdf_start(filePathAscii);
                // A failed start shows tip 11, but pages are still added and pdf_end is still
                // called.
                if (ret != 0)
                {
                    MsgDialog dialog = new MsgDialog();
                    dialog.TipsIndex = 11;
                    dialog.ShowDialog();
                }
                for (int i = 0; i < win.PhotoList.Items.Count; ++i)
                {
                    PreviewItem pItem = (PreviewItem)win.PhotoList.Items[i];
                    if (pItem.IsSelect)
                    {
                        byte[] imgPathAscii = System.Text.Encoding.Default.GetBytes(pItem.FilePath);
                        PdfHelp.pdf_addPage(imgPathAscii);
                    }
                }
                ret = PdfHelp.pdf_end();
                if(ret != 0)
                {
                    MsgDialog dialog = new MsgDialog();
                    dialog.TipsIndex = 11;
                    dialog.ShowDialog();
                }
            }
            // OCR formats: only selected files that still exist on disk are queued, one call each,
            // then recognised together into filePath using the module's OCR language string.
            if (CfgHandle.DocumentParmObj.Format == 5 || CfgHandle.DocumentParmObj.Format == 6
                || CfgHandle.DocumentParmObj.Format == 7 || CfgHandle.DocumentParmObj.Format == 8)
            {
                filePath = returnExportFilePath();
                List<string> selectPhotoList = new List<string>();
                for (int i = 0; i < win.PhotoList.Items.Count; ++i)
                {
                    PreviewItem pItem = (PreviewItem)win.PhotoList.Items[i];
                    if (pItem.IsSelect)
                    {
                        if (File.Exists(pItem.FilePath))
                        {
                            selectPhotoList.Add(pItem.FilePath);
                        }
                    }
                }
                string langStr = CfgHandle.GetModule_OcrLanguage(win);
                for (int i = 0; i < selectPhotoList.Count; ++i)
                {
                    byte[] imgPathAscii = System.Text.Encoding.Default.GetBytes(selectPhotoList[i]);
                    CameraHelp.OcrAddImageFile(imgPathAscii);

                }
                byte[] langStrAscii = System.Text.Encoding.Default.GetBytes(langStr);
                byte[] filePathAscii = System.Text.Encoding.Default.GetBytes(filePath);
                CameraHelp.OcrRecogMultiFile(langStrAscii, filePathAscii);
                // The flag is set before the modal progress dialog opens; ShowDialog blocks until
                // that dialog closes.
                OcrModule.iProDiaFlag = true;
                win.iProcessDialogex = new ProcessDlg();
                win.iProcessDialogex.ShowDialog();
            }
            }
            catch (Exception)
            {
                MsgDialog dialog = new MsgDialog();
                dialog.TipsIndex = 12;
                dialog.ShowDialog();
                return filePath;
            }
            return filePath;
        }

        /// <summary>
        /// Left empty; the path builders read PrefixTextBox.Text directly, and the prefix is
        /// written into the controls from DocumentParmObj.Prefix only on load and in
        /// ModuleChangeEvent.
        /// </summary>
        private void PrefixTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
        }

       
    }
}
