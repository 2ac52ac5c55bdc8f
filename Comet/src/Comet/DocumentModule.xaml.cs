/*
 * A WPF user control that keeps the document-capture settings in CfgHandle.DocumentParmObj in step
 * with its combo boxes, check boxes and text boxes, passes each change to the camera through
 * CameraHelp, and builds the file paths that captures and exports are written to.
 * UserControl_Loaded checks the stored indices against the item counts and selects them, then
 * attaches the SelectionChanged handlers and sets isCanDo. Until isCanDo is set, those handlers
 * return at once. ModuleChangeEvent runs every handler again to send the stored settings to the
 * device. GetCapturePath and GetAssistCameCapturePath name single captures, and ExportFile merges
 * the selected PhotoList items into one TIFF, PDF or OCR output.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using comet.Enums;

namespace comet
{
    /// <summary>
    /// DocumentModule.xaml 的交互逻辑
    /// </summary>
    public partial class DocumentModule : UserControl
    {
        /// <summary>
        /// Format codes are positions in FormatCbBox, because Format is stored as its
        /// SelectedIndex. The four OCR codes must stay last, since UserControl_Loaded removes the
        /// last four items when OCR is not loaded.
        /// </summary>
        private const int FmtJpg = 0;
        private const int FmtBmp = 1;
        private const int FmtPng = 2;
        private const int FmtTiff = 3;
        private const int FmtPdfReal = 4;
        private const int FmtPdfImage = 5;
        private const int FmtOcrTxt = 6;
        private const int FmtOcrWord = 7;
        private const int FmtOcrXls = 8;
        private const int FmtOcrPdf = 9;

        /// <summary>
        /// Naming-scheme codes are positions in NameTypeCbBox, because NameType is stored as its
        /// SelectedIndex.
        /// </summary>
        private const int NameTypeByYourName = 0;
        private const int NameTypeByDatetime = 1;
        private const int NameTypeByPrefixChangeNumber = 2;
        private const int NameTypeByClassifyFolder = 3;

        /// <summary>
        /// Holds the last path built by GetCapturePath and is "" before its first call.
        /// GetAssistCameCapturePath does not update it.
        /// </summary>
        public string currentCapturePath = "";
        /// <summary>
        /// GetCapturePath resets this to false on every call and sets it to true only for the four
        /// OCR formats.
        /// </summary>
        public bool IsNeedOCR;
        /// <summary>
        /// Stays false until UserControl_Loaded has restored every selection, so the gated handlers
        /// neither write settings back nor call the camera while the controls are being set up.
        /// </summary>
        private bool isCanDo = false;
        private ProcessDialog.ProcessDlg iProcessDialogex;

        public DocumentModule()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Refills LanguageCbBox and selects the item whose text equals the stored OcrLangName. If
        /// no item matches, it selects "English" and stores that name. If neither exists, the
        /// selection is left as it is. Any exception is swallowed.
        /// </summary>
        public void LoadOcrLanguage()
        {
            try
            {
                OcrHelp.fillLanguageComboBox(LanguageCbBox);
                bool status = false;
                for (int i = 0; i < LanguageCbBox.Items.Count; i++)
                {
                    if (LanguageCbBox.Items[i].ToString() == CfgHandle.DocumentParmObj.OcrLangName)
                    {
                        status = true; LanguageCbBox.SelectedIndex = i; break;
                    }
                }
                if (!status)
                {
                    for (int i = 0; i < LanguageCbBox.Items.Count; i++)
                    {
                        if (LanguageCbBox.Items[i].ToString() == "English")
                        {
                            CfgHandle.DocumentParmObj.OcrLangName = "English";
                            LanguageCbBox.SelectedIndex = i; break;
                        }
                    }
                }
            }
            catch (Exception)
            { }
        }

        /// <summary>
        /// Restores the stored settings into the controls. Format, PageType and ColorMode are reset
        /// to 0 when they fall outside the item range. NameType is reset only when it is too large,
        /// and CutType and ScanMode are assigned as stored.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            CutTypeCbBox.SelectedIndex = CfgHandle.DocumentParmObj.CutType;
            if (CfgHandle.DocumentParmObj.Format >= FormatCbBox.Items.Count || CfgHandle.DocumentParmObj.Format < 0)
            {
                CfgHandle.DocumentParmObj.Format = 0;
            }
            FormatCbBox.SelectedIndex = CfgHandle.DocumentParmObj.Format;
            if (CfgHandle.DocumentParmObj.PageType >= PageModeCbBox.Items.Count || CfgHandle.DocumentParmObj.PageType < 0)
            {
                CfgHandle.DocumentParmObj.PageType = 0;
            }
            PageModeCbBox.SelectedIndex = CfgHandle.DocumentParmObj.PageType;
            ScanModeCbBox.SelectedIndex = CfgHandle.DocumentParmObj.ScanMode;
            if (CfgHandle.DocumentParmObj.ColorMode >= ColorModeCbBox.Items.Count || CfgHandle.DocumentParmObj.ColorMode < 0)
            {
                CfgHandle.DocumentParmObj.ColorMode = 0;
            }
            ColorModeCbBox.SelectedIndex = CfgHandle.DocumentParmObj.ColorMode;
            if (CfgHandle.DocumentParmObj.NameType >= NameTypeCbBox.Items.Count)
            {
                CfgHandle.DocumentParmObj.NameType = 0;
            }
            NameTypeCbBox.SelectedIndex = CfgHandle.DocumentParmObj.NameType;
            PrefixTextBox.Text = CfgHandle.DocumentParmObj.Prefix;
            try
            {
                // Without OCR, the language controls are hidden and the last four format items,
                // the OCR formats, are removed. For example, if the list held ten items, six
                // remain, and a stored Format of 8 no longer fits, so it falls back to 0.
                if (!WelComeWindow.loadOcr)
                {
                    LabelLang.Visibility = Visibility.Collapsed;
                    LanguageCbBox.Visibility = Visibility.Collapsed;
                    for (int i = 0; i < 4; i++)
                    {
                        FormatCbBox.Items.RemoveAt(FormatCbBox.Items.Count - 1);
                    }
                    if (CfgHandle.DocumentParmObj.Format >= FormatCbBox.Items.Count)
                    {
                        CfgHandle.DocumentParmObj.Format = 0;
                        FormatCbBox.SelectedIndex = 0;
                    }
                }
                // The language list is filled even when the OCR controls have just been hidden.
                OcrHelp.fillLanguageComboBox(LanguageCbBox);

                bool status = false;
                for (int i = 0; i < LanguageCbBox.Items.Count; i++)
                {
                    if (LanguageCbBox.Items[i].ToString() == CfgHandle.DocumentParmObj.OcrLangName)
                    {
                        status = true; LanguageCbBox.SelectedIndex = i; break;
                    }
                }
                if (!status)
                {
                    for (int i = 0; i < LanguageCbBox.Items.Count; i++)
                    {
                        if (LanguageCbBox.Items[i].ToString() == "English")
                        {
                            CfgHandle.DocumentParmObj.OcrLangName = "English";
                            LanguageCbBox.SelectedIndex = i; break;
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            // Handlers are attached only after all SelectedIndex assignments above, so restoring
            // the selections does not fire them. When the document module is the active one,
            // ModuleChangeEvent then sends the restored settings to the device.
            CutTypeCbBox.SelectionChanged += CutTypeCbBoxChanged;
            FormatCbBox.SelectionChanged += FormatCbBoxChanged;
            PageModeCbBox.SelectionChanged += PageModeCbBoxChanged;
            ColorModeCbBox.SelectionChanged += ColorModeCbBoxChanged;
            NameTypeCbBox.SelectionChanged += NameTypeCbBoxChanged;
            ScanModeCbBox.SelectionChanged += ScanModeCbBoxChanged;
            LanguageCbBox.SelectionChanged += LanguageCbBoxChanged;
            isCanDo = true;
            if (CfgHandle.iModuleType == (int)ModuleType.Document)
            {
                ModuleChangeEvent();
            }
        }

        /// <summary>
        /// Stores the cut type and sends it to the device selected in the main window's
        /// DevNameCbBox. Any value other than 2 clears a visible manual-cut mark to an empty
        /// rectangle and hides it. The value 2 calls the toolbar's cut click handler with null
        /// arguments.
        /// </summary>
        private void CutTypeCbBoxChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!isCanDo) { return; }
            var mw = (MainWindow)Window.GetWindow(this);
            CfgHandle.DocumentParmObj.CutType = CutTypeCbBox.SelectedIndex;
            var dev_name_index = mw.DevNameCbBox.SelectedIndex;
            CameraHelp.SetCutType(dev_name_index, CfgHandle.DocumentParmObj.CutType);
            if (CfgHandle.DocumentParmObj.CutType != 2)
            {
                if (mw.ManualCutMark.Visibility == Visibility.Visible)
                {
                    var mark_rt = new Rect(0, 0, 0, 0);
                    mw.ManualCutMark.UpdateMarkAndRegion(mark_rt);
                    mw.ManualCutMark.Visibility = Visibility.Hidden;
                }
            }
            else
            {
                mw.tool_ctl.bt_cut_Click(null, null);
            }
        }

        /// <summary>
        /// Collapses item 1 of the combo box when who is 0 and shows it for any other value.
        /// Exceptions, for example from a list with fewer than two items or an item that is not a
        /// ComboBoxItem, are swallowed. Here it is used on PageModeCbBox, where item 1 is the
        /// selection that makes PageType 1.
        /// </summary>
        private void HideOrShowPageCbBoxItem(ComboBox pComboBox, int who)
        {
            try
            {
                if (who == 0)
                {
                    var cbi = (ComboBoxItem)pComboBox.Items[1];
                    cbi.SetValue(VisibilityProperty, Visibility.Collapsed);
                }
                else
                {
                    var cbi = (ComboBoxItem)pComboBox.Items[1];
                    cbi.SetValue(VisibilityProperty, Visibility.Visible);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Stores the format and sends it to the selected device, with PdfImage sent as PdfReal.
        /// Device 1 always receives the raw code first. For example, with FmtOcrWord (7), both
        /// devices first get 7 and then get Jpg, because OCR works from JPEG captures. Page item 1
        /// is offered only for the OCR, TIFF and PdfReal formats. For the other formats it is
        /// hidden and PageType is forced to 0, and PdfReal forces PageType to 1. Changing
        /// PageModeCbBox.SelectedIndex here fires PageModeCbBoxChanged when the value actually
        /// changes.
        /// </summary>
        private void FormatCbBoxChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!isCanDo) { return; }
            CfgHandle.DocumentParmObj.Format = FormatCbBox.SelectedIndex;
            var mw = (MainWindow)Window.GetWindow(this);
            var dev_name_index = mw.DevNameCbBox.SelectedIndex;
            if (CfgHandle.DocumentParmObj.Format == FmtPdfImage)
            {
                CameraHelp.SetFormatType(dev_name_index, FmtPdfReal);
            }
            else
            {
                CameraHelp.SetFormatType(dev_name_index, CfgHandle.DocumentParmObj.Format);
            }
            CameraHelp.SetFormatType(1, CfgHandle.DocumentParmObj.Format);
            if (CfgHandle.DocumentParmObj.Format == FmtOcrTxt || CfgHandle.DocumentParmObj.Format == FmtOcrWord || CfgHandle.DocumentParmObj.Format == FmtOcrXls || CfgHandle.DocumentParmObj.Format == FmtOcrPdf)
            {
                CameraHelp.SetFormatType(dev_name_index, FmtJpg);
                CameraHelp.SetFormatType(1, FmtJpg);
                HideOrShowPageCbBoxItem(PageModeCbBox, 1);
            }
            else if (CfgHandle.DocumentParmObj.Format != FmtPdfReal && CfgHandle.DocumentParmObj.Format != FmtTiff)
            {
                HideOrShowPageCbBoxItem(PageModeCbBox, 0);
                PageModeCbBox.SelectedIndex = 0;
            }
            else
            {
                HideOrShowPageCbBoxItem(PageModeCbBox, 1);
            }
            if (CfgHandle.DocumentParmObj.Format == FmtPdfReal)
            {
                PageModeCbBox.SelectedIndex = 1;
            }
        }

        /// <summary>
        /// PageType 0 hides the main window's photo panel. Any other value shows it, together with
        /// either the export button, for the formats merged into one file (TIFF, PdfReal, OCR), or
        /// the merge selection area for the rest. A non-empty photo list is cleared and photoOrder
        /// reset, so each switch starts a new batch. The isCanDo check sits inside the try, so any
        /// exception is swallowed.
        /// </summary>
        private void PageModeCbBoxChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (!isCanDo) { return; }
                var mw = (MainWindow)Window.GetWindow(this);
                CfgHandle.DocumentParmObj.PageType = PageModeCbBox.SelectedIndex;
                if (CfgHandle.DocumentParmObj.PageType == 0)
                {
                    mw.PhotoPanel.Visibility = Visibility.Collapsed;
                }
                else
                {
                    mw.PhotoPanel.Visibility = Visibility.Visible;
                    if (CfgHandle.DocumentParmObj.Format == FmtTiff || CfgHandle.DocumentParmObj.Format == FmtPdfReal ||
                        CfgHandle.DocumentParmObj.Format == FmtOcrTxt || CfgHandle.DocumentParmObj.Format == FmtOcrWord ||
                        CfgHandle.DocumentParmObj.Format == FmtOcrXls || CfgHandle.DocumentParmObj.Format == FmtOcrPdf)
                    {
                        mw.bt_export.Visibility = Visibility.Visible;
                        mw.MergeSelectArea.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        mw.bt_export.Visibility = Visibility.Collapsed;
                        mw.MergeSelectArea.Visibility = Visibility.Visible;
                    }
                    if (mw.PhotoList.Items.Count > 0)
                    {
                        mw.PhotoList.Items.Clear();
                        CfgHandle.photoOrder = 0;
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Combo index 3 is sent to the device as 4, and every other index is passed through
        /// unchanged. The stored ColorMode keeps the combo index.
        /// </summary>
        private void ColorModeCbBoxChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!isCanDo) { return; }
            CfgHandle.DocumentParmObj.ColorMode = ColorModeCbBox.SelectedIndex;
            var mw = (MainWindow)Window.GetWindow(this);
            var dev_name_index = mw.DevNameCbBox.SelectedIndex;
            int color_mode = CfgHandle.DocumentParmObj.ColorMode;
            if (color_mode == 3) { color_mode = 4; }
            CameraHelp.SetColorType(dev_name_index, color_mode);
        }

        /// <summary>
        /// Only stores the choice. It is read when capture and export paths are built.
        /// </summary>
        private void NameTypeCbBoxChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!isCanDo) { return; }
            CfgHandle.DocumentParmObj.NameType = NameTypeCbBox.SelectedIndex;
        }

        /// <summary>
        /// The auto-button text is updated from the new ScanMode before a running auto mode is
        /// stopped.
        /// </summary>
        private void ScanModeCbBoxChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!isCanDo) { return; }
            CfgHandle.DocumentParmObj.ScanMode = ScanModeCbBox.SelectedIndex;
            var mw = (MainWindow)Window.GetWindow(this);
            CfgHandle.UpdateAutoWiseBtText(mw);
            if (CfgHandle.iAutoWiseFlag)
            {
                CfgHandle.StopAutoWise(mw);
            }
        }

        /// <summary>
        /// Stores the selected item's text. With no selection, calling ToString on null throws. The
        /// call from ModuleChangeEvent sits inside that method's try.
        /// </summary>
        private void LanguageCbBoxChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!isCanDo) { return; }
            CfgHandle.DocumentParmObj.OcrLangName = LanguageCbBox.SelectedItem.ToString();
        }

        /// <summary>
        /// The black-edge and text-direction handlers below store the flag and then set it on the
        /// camera without a device index.
        /// </summary>
        private void CheckBox_Checked(object sender, RoutedEventArgs e)
        {
            if (!isCanDo) { return; }
            CfgHandle.DocumentParmObj.DelBlackEdge = true;
            CameraHelp.SetDeleteBlackEdge(true);
        }

        private void CheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            if (!isCanDo) { return; }
            CfgHandle.DocumentParmObj.DelBlackEdge = false;
            CameraHelp.SetDeleteBlackEdge(false);
        }

        private void TextDirCheckBox_Checked(object sender, RoutedEventArgs e)
        {
            if (!isCanDo) { return; }
            CfgHandle.DocumentParmObj.RgTxtDirect = true;
            CameraHelp.SetRecogTxtDirection(true);
        }

        private void TextDirCheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            if (!isCanDo) { return; }
            CfgHandle.DocumentParmObj.RgTxtDirect = false;
            CameraHelp.SetRecogTxtDirection(false);
        }

        /// <summary>
        /// Runs every handler again with null arguments to send the stored settings to the device.
        /// FormatCbBoxChanged must run before PageModeCbBoxChanged, because it can change
        /// PageModeCbBox.SelectedIndex, and the page handler reads Format. Setting IsChecked raises
        /// no event when the value is unchanged, so the explicit Checked or Unchecked calls make
        /// sure the camera still receives both flags. The first exception skips every later step.
        /// If isCanDo is still false, the handlers do nothing and only the check boxes and text
        /// boxes are set.
        /// </summary>
        public void ModuleChangeEvent()
        {
            try
            {
                CutTypeCbBoxChanged(null, null);
                FormatCbBoxChanged(null, null);
                PageModeCbBoxChanged(null, null);
                ColorModeCbBoxChanged(null, null);
                NameTypeCbBoxChanged(null, null);
                ScanModeCbBoxChanged(null, null);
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
                TiltTextBox.Text = CfgHandle.DocumentParmObj.Tilt;
                LanguageCbBoxChanged(null, null);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Returns the output path for the next main-camera capture and also stores it in
        /// currentCapturePath. For OCR formats, tmpPhotoPath is set to a JPEG in the temp folder.
        /// leftPhotoPath and rightPhotoPath are never assigned here.
        /// </summary>
        public string GetCapturePath(ref string tmpPhotoPath, ref string leftPhotoPath, ref string rightPhotoPath)
        {
            var mw = (MainWindow)Window.GetWindow(this);
            IsNeedOCR = false;
            var save_path = "";
            try
            {
                // PdfReal produces a JPEG while a watermark run is active. Any unlisted format
                // keeps ".jpg".
                string suffix = ".jpg";
                if (CfgHandle.DocumentParmObj.Format == FmtJpg) suffix = ".jpg";
                else if (CfgHandle.DocumentParmObj.Format == FmtBmp) suffix = ".bmp";
                else if (CfgHandle.DocumentParmObj.Format == FmtPng) suffix = ".png";
                else if (CfgHandle.DocumentParmObj.Format == FmtTiff) suffix = ".tif";
                else if (CfgHandle.DocumentParmObj.Format == FmtPdfReal)
                {
                    suffix = ".pdf";
                    if (CfgHandle.IsWaterMakeRun) { suffix = ".jpg"; }
                }
                else if (CfgHandle.DocumentParmObj.Format == FmtOcrTxt) suffix = ".txt";
                else if (CfgHandle.DocumentParmObj.Format == FmtOcrWord) suffix = ".doc";
                else if (CfgHandle.DocumentParmObj.Format == FmtOcrXls) suffix = ".xls";
                else if (CfgHandle.DocumentParmObj.Format == FmtOcrPdf) suffix = ".pdf";
                else if (CfgHandle.DocumentParmObj.Format == FmtPdfImage) suffix = ".pdf";
                // A year-to-millisecond timestamp of 17 digits, used as the file name and as the
                // temp-file name.
                var list_sn = DateTime.Now.ToString("yyyyMMddHHmmssfff");
                if (CfgHandle.DocumentParmObj.Format == FmtOcrTxt || CfgHandle.DocumentParmObj.Format == FmtOcrWord || CfgHandle.DocumentParmObj.Format == FmtOcrXls || CfgHandle.DocumentParmObj.Format == FmtOcrPdf)
                {
                    IsNeedOCR = true;
                    tmpPhotoPath = CfgHandle.TempFolderPath + @"\" + list_sn + ".jpg";
                }
                // A numbered name applies only to single-page mode. It is the prefix followed by
                // what SuffixSupplyZero returns for FileNumber and width 4, and NumberToFront then
                // advances the counter. With NameType 0 and PageType not 0, no branch matches and
                // the path stays "" unless one of the temp overrides below applies.
                if (CfgHandle.DocumentParmObj.NameType == NameTypeByYourName && CfgHandle.DocumentParmObj.PageType == 0)
                {
                    if (CfgHandle.DocumentParmObj.Format == FmtPdfReal)
                    {
                        var idx = mw.DevNameCbBox.SelectedIndex;
                        CameraHelp.SetFormatType(idx, FmtPdfReal);
                        CameraHelp.SetFormatType(1, FmtPdfReal);
                    }
                    var tmpName = CfgHandle.SuffixSupplyZero(CfgHandle.FileNumber, 4);
                    save_path = CfgHandle.FolderPath + @"\" + PrefixTextBox.Text + tmpName + suffix;
                    CfgHandle.NumberToFront(mw);
                }
                else if (CfgHandle.DocumentParmObj.NameType == NameTypeByDatetime)
                {
                    save_path = CfgHandle.FolderPath + @"\" + list_sn + suffix;
                }
                else if (CfgHandle.DocumentParmObj.NameType == NameTypeByPrefixChangeNumber)
                {
                    if (PrefixTextBox.Text == "")
                    {
                        save_path = CfgHandle.FolderPath + @"\" + list_sn + suffix;
                    }
                    else
                    {
                        save_path = CfgHandle.FolderPath + @"\" + PrefixTextBox.Text + suffix;
                    }
                }
                else if (CfgHandle.DocumentParmObj.NameType == NameTypeByClassifyFolder)
                {
                    if (PrefixTextBox.Text == "")
                    {
                        save_path = CfgHandle.FolderPath + @"\" + list_sn + suffix;
                    }
                    else
                    {
                        var folder_path = CfgHandle.FolderPath + @"\" + PrefixTextBox.Text;
                        try
                        {
                            if (!Directory.Exists(folder_path))
                            {
                                Directory.CreateDirectory(folder_path);
                            }
                        }
                        catch (IOException)
                        {
                            folder_path = CfgHandle.FolderPath;
                        }
                        save_path = folder_path + @"\" + list_sn + suffix;
                    }
                }
                // Single-page PdfReal puts the device in PDF mode, or in JPEG mode during a
                // watermark run, to match the ".jpg" suffix chosen above.
                if (CfgHandle.DocumentParmObj.Format == FmtPdfReal && CfgHandle.DocumentParmObj.PageType == 0)
                {
                    var idx = mw.DevNameCbBox.SelectedIndex;
                    CameraHelp.SetFormatType(idx, FmtPdfReal);
                    if (CfgHandle.IsWaterMakeRun)
                    {
                        CameraHelp.SetFormatType(idx, FmtJpg);
                    }
                }
                // In multi-page mode, each PdfReal, TIFF, JPG, BMP or PNG capture goes to the temp
                // folder instead of the output folder. For PdfReal the device is also switched to
                // JPEG and the path ends in ".jpg".
                if (CfgHandle.DocumentParmObj.Format == FmtPdfReal && CfgHandle.DocumentParmObj.PageType == 1)
                {
                    var idx = mw.DevNameCbBox.SelectedIndex;
                    CameraHelp.SetFormatType(idx, FmtJpg);
                    save_path = CfgHandle.TempFolderPath + @"\" + list_sn + ".jpg";
                }
                if (CfgHandle.DocumentParmObj.Format == FmtTiff && CfgHandle.DocumentParmObj.PageType == 1)
                {
                    save_path = CfgHandle.TempFolderPath + @"\" + list_sn + ".tif";
                }
                if (CfgHandle.DocumentParmObj.Format == FmtJpg || CfgHandle.DocumentParmObj.Format == FmtBmp || CfgHandle.DocumentParmObj.Format == FmtPng)
                {
                    if (CfgHandle.DocumentParmObj.PageType != 0)
                    {
                        save_path = CfgHandle.TempFolderPath + @"\" + list_sn + suffix;
                    }
                }
                // Reached only when no exception was thrown. On an exception, the catch returns
                // whatever path had been built and currentCapturePath keeps its old value.
                currentCapturePath = save_path;
            }
            catch (Exception)
            {
                return save_path;
            }
            return save_path;
        }

        /// <summary>
        /// Builds the output path for a capture from device 1. By default it is a timestamp name in
        /// FolderPath. A numbered name, which advances the counter, is used only for NameType 0 in
        /// single-page mode when pJoinCameraImg is false. tmpPhotoPath and IsNeedOCR are never
        /// touched. PdfImage is not listed, so it keeps ".jpg".
        /// </summary>
        public string GetAssistCameCapturePath(ref string tmpPhotoPath)
        {
            var mw = (MainWindow)Window.GetWindow(this);
            var save_path = "";
            var suffix = ".jpg";
            if (CfgHandle.DocumentParmObj.Format == FmtJpg) suffix = ".jpg";
            else if (CfgHandle.DocumentParmObj.Format == FmtBmp) suffix = ".bmp";
            else if (CfgHandle.DocumentParmObj.Format == FmtPng) suffix = ".png";
            else if (CfgHandle.DocumentParmObj.Format == FmtTiff) suffix = ".tif";
            else if (CfgHandle.DocumentParmObj.Format == FmtPdfReal) suffix = ".pdf";
            else if (CfgHandle.DocumentParmObj.Format == FmtOcrTxt || CfgHandle.DocumentParmObj.Format == FmtOcrWord || CfgHandle.DocumentParmObj.Format == FmtOcrXls || CfgHandle.DocumentParmObj.Format == FmtOcrPdf) suffix = ".jpg";
            var list_sn = DateTime.Now.ToString("yyyyMMddHHmmssfff");
            save_path = CfgHandle.FolderPath + @"\" + list_sn + suffix;
            if (CfgHandle.DocumentParmObj.NameType == 0 && CfgHandle.DocumentParmObj.PageType == 0 && !CfgHandle.pJoinCameraImg)
            {
                var name = CfgHandle.SuffixSupplyZero(CfgHandle.FileNumber, 4);
                save_path = CfgHandle.FolderPath + @"\" + PrefixTextBox.Text + name + suffix;
                CfgHandle.NumberToFront(mw);
            }
            // OCR formats always capture to a temp JPEG, replacing any name built above.
            if (CfgHandle.DocumentParmObj.Format == FmtOcrTxt ||
                CfgHandle.DocumentParmObj.Format == FmtOcrWord ||
                CfgHandle.DocumentParmObj.Format == FmtOcrXls ||
                CfgHandle.DocumentParmObj.Format == FmtOcrPdf)
            {
                save_path = CfgHandle.TempFolderPath + @"\" + list_sn + ".jpg";
            }
            // When PdfReal is combined with pJoinCameraImg, this later block wins, even in
            // multi-page mode. Device 1 is switched to JPEG and the path goes back to FolderPath
            // with a timestamp name and the ".pdf" suffix.
            if (CfgHandle.DocumentParmObj.Format == FmtPdfReal && CfgHandle.DocumentParmObj.PageType == 1)
            {
                CameraHelp.SetFormatType(1, FmtJpg);
                save_path = CfgHandle.TempFolderPath + @"\" + list_sn + ".jpg";
            }
            if (CfgHandle.DocumentParmObj.Format == FmtPdfReal && CfgHandle.pJoinCameraImg)
            {
                CameraHelp.SetFormatType(1, FmtJpg);
                save_path = CfgHandle.FolderPath + @"\" + list_sn + suffix;
            }
            return save_path;
        }

        /// <summary>
        /// Builds the final path for a merged export. Only TIFF, PdfReal and the OCR formats get a
        /// suffix, and any other format gets none. NameType 0 uses and advances the numbered name
        /// whatever the page mode. An unknown NameType returns "".
        /// </summary>
        private string returnExportFilePath()
        {
            var mw = (MainWindow)Window.GetWindow(this);
            var save_path = "";
            var suffix = "";
            if (CfgHandle.DocumentParmObj.Format == FmtPdfReal)
                suffix = ".pdf";
            else if (CfgHandle.DocumentParmObj.Format == FmtTiff)
                suffix = ".tif";
            else if (CfgHandle.DocumentParmObj.Format == FmtOcrTxt)
                suffix = ".txt";
            else if (CfgHandle.DocumentParmObj.Format == FmtOcrWord)
                suffix = ".doc";
            else if (CfgHandle.DocumentParmObj.Format == FmtOcrXls)
                suffix = ".xls";
            else if (CfgHandle.DocumentParmObj.Format == FmtOcrPdf)
                suffix = ".pdf";
            if (CfgHandle.DocumentParmObj.NameType == 0)
            {
                var name = CfgHandle.SuffixSupplyZero(CfgHandle.FileNumber, 4);
                save_path = CfgHandle.FolderPath + @"\" + PrefixTextBox.Text + name + suffix;
                CfgHandle.NumberToFront(mw);
            }
            else
            {
                if (CfgHandle.DocumentParmObj.NameType == NameTypeByDatetime)
                {
                    var list_sn = DateTime.Now.ToString("yyyyMMddHHmmssfff");
                    save_path = CfgHandle.FolderPath + @"\" + list_sn + suffix;
                }
                else if (CfgHandle.DocumentParmObj.NameType == NameTypeByPrefixChangeNumber)
                {
                    if (PrefixTextBox.Text == "")
                    {
                        var list_sn = DateTime.Now.ToString("yyyyMMddHHmmssfff");
                        save_path = CfgHandle.FolderPath + @"\" + list_sn + suffix;
                    }
                    else
                    {
                        save_path = CfgHandle.FolderPath + @"\" + PrefixTextBox.Text + suffix;
                    }
                }
                else if (CfgHandle.DocumentParmObj.NameType == NameTypeByClassifyFolder)
                {
                    var list_sn = DateTime.Now.ToString("yyyyMMddHHmmssfff");
                    if (PrefixTextBox.Text == "")
                    {
                        save_path = CfgHandle.FolderPath + @"\" + list_sn + suffix;
                    }
                    else
                    {
                        // Unlike GetCapturePath, a failed folder creation here also shows the
                        // exception text before falling back to FolderPath.
                        var folder_path = CfgHandle.FolderPath + @"\" + PrefixTextBox.Text;
                        try
                        {
                            if (!Directory.Exists(folder_path))
                            {
                                Directory.CreateDirectory(folder_path);
                            }
                        }
                        catch (IOException w)
                        {
                            folder_path = CfgHandle.FolderPath;
                            MessageBox.Show(w.ToString());
                        }
                        save_path = folder_path + @"\" + list_sn + suffix;
                    }
                }
            }
            return save_path;
        }

        /// <summary>
        /// Merges the selected PhotoList items into one output file and returns its path. The path
        /// is "" when nothing is selected or the format is not TIFF, PdfReal or OCR. An exception
        /// anywhere shows the dialog with TipsIndex 17 and still returns the path built so far.
        /// </summary>
        public string ExportFile()
        {
            var save_path = "";
            try
            {
                var mw = (MainWindow)Window.GetWindow(this);
                if (mw.PhotoList.Items.Count <= 0)
                {
                    var md = new Msgbox.MsgDialog(null) { TipsIndex = 16 };
                    md.ShowDialog();
                    return save_path;
                }
                var has_select_img = false;
                for (var i = 0; i < mw.PhotoList.Items.Count; i++)
                {
                    var item = (PreviewItem)mw.PhotoList.Items[i];
                    if (!item.IsSelect) continue;
                    has_select_img = true;
                    break;
                }
                // This dialog is placed over the main window. For example, a window at Left 100
                // and Width 1000 with a dialog Width of 400 gives Left 100 + (1000 − 400) / 2 =
                // 400, and a window at Top 50 and Height 900 with a dialog Height of 300 gives Top
                // 50 + 600 / 3 = 250.
                if (!has_select_img)
                {
                    var md = new Msgbox.MsgDialog(null) {TipsIndex = 16};
                    var mw2 = (MainWindow) Window.GetWindow(this);
                    md.Owner = mw2;
                    md.WindowStartupLocation = WindowStartupLocation.Manual;
                    md.Left = mw2.Left + (mw2.Width - md.Width)/2;
                    md.Top = mw2.Top + (mw2.Height - md.Height)/3;
                    md.ShowDialog();
                    return save_path;
                }
                // TIFF pages are joined in list order with LZW compression. Nothing is written
                // when no selected path was collected.
                if (CfgHandle.DocumentParmObj.Format == FmtTiff)
                {
                    save_path = returnExportFilePath();
                    var arr_items = new ArrayList();
                    for (var i = 0; i < mw.PhotoList.Items.Count; i++)
                    {
                        var item = (PreviewItem)mw.PhotoList.Items[i];
                        if (!item.IsSelect) continue;
                        arr_items.Add(item.FilePath);
                    }
                    if (arr_items.Count > 0)
                    {
                        TiffHelp.JoinTiffImages(arr_items, save_path, EncoderValue.CompressionLZW);
                    }
                }
                else if (CfgHandle.DocumentParmObj.Format == FmtPdfReal)
                {
                    save_path = returnExportFilePath();
                    var pathbytes = Encoding.Default.GetBytes(save_path);
                    var iret = PdfHelp.pdf_start(pathbytes);
                    if (iret != 0)
                    {
                        var md = new Msgbox.MsgDialog(null) { TipsIndex = 16 };
                        md.ShowDialog();
                    }
                    for (var i = 0; i < mw.PhotoList.Items.Count; i++)
                    {
                        var item = (PreviewItem)mw.PhotoList.Items[i];
                        if (!item.IsSelect) continue;
                        var itembytes = Encoding.Default.GetBytes(item.FilePath);
                        PdfHelp.pdf_addPage(itembytes);
                    }
                    try
                    {
                        iret = PdfHelp.pdf_end();
                        if (iret != 0)
                        {
                            var md = new Msgbox.MsgDialog(null) { TipsIndex = 16 };
                            md.ShowDialog();
                        }
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.ToString());
                    }
                }
                else if (CfgHandle.DocumentParmObj.Format == FmtOcrTxt ||
                        CfgHandle.DocumentParmObj.Format == FmtOcrWord ||
                        CfgHandle.DocumentParmObj.Format == FmtOcrXls ||
                        CfgHandle.DocumentParmObj.Format == FmtOcrPdf)
                {
                    save_path = returnExportFilePath();
                    var list = new List<string>();
                    for (var i = 0; i < mw.PhotoList.Items.Count; i++)
                    {
                        var item = (PreviewItem)mw.PhotoList.Items[i];
                        if (!item.IsSelect) continue;
                        if (File.Exists(item.FilePath))
                        {
                            list.Add(item.FilePath);
                        }
                    }
                    var raw_language = CfgHandle.GetModule_OcrLanguage(mw);
                    for (var i = 0; i < list.Count; i++)
                    {
                        var bp = Encoding.Default.GetBytes(list[i]);
                        CameraHelp.OcrAddImageFile(bp);
                    }
                    var rawbytes = Encoding.Default.GetBytes(raw_language);
                    var outbytes = Encoding.Default.GetBytes(save_path);
                    CameraHelp.OcrRecogMultiFile(rawbytes, outbytes);
                    OcrModule.iProDiaFlag = true;
                    mw.iProcessDialogex = new ProcessDialog.ProcessDlg();
                    mw.iProcessDialogex.ShowDialog();
                }
            }
            catch (Exception)
            {
                var md = new Msgbox.MsgDialog(null) { TipsIndex = 17 };
                md.ShowDialog();
            }
            return save_path;
        }

        /// <summary>
        /// Not gated by isCanDo, so the Text assignments in UserControl_Loaded and
        /// ModuleChangeEvent also write the value straight back to the settings.
        /// </summary>
        private void PrefixTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            CfgHandle.DocumentParmObj.Prefix = PrefixTextBox.Text;
        }

        /// <summary>
        /// Like the prefix handler, stores the tilt text on every change, including the assignment
        /// in ModuleChangeEvent.
        /// </summary>
        private void TiltTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            CfgHandle.DocumentParmObj.Tilt = TiltTextBox.Text;
        }
    }
}
