/*
 * Backs the invoice capture panel: it copies the saved invoice settings from
 * CfgHandle.InvoiceParmObj into the combo boxes, then attaches change handlers. Each handler
 * writes the new choice back to those settings, and the cut, format and colour handlers also push
 * it to CameraHelp for the device selected in the main window. The isCanDo flag stays false until
 * UserControl_Loaded has filled every box, so calls made earlier, including ModuleChangeEvent, do
 * nothing. ModuleChangeEvent replays all handlers to reapply the stored settings, and
 * GetCapturePath turns the format and naming settings into an output file path and sets the OCR
 * flag.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using comet.Enums;

namespace comet
{
    /// <summary>
    /// InvoiceModule.xaml 的交互逻辑
    /// </summary>
    public partial class InvoiceModule : UserControl
    {
        /// <summary>
        /// Set by GetCapturePath, true only for formats 2 and 3, which also receive a temporary
        /// .jpg path for the raw capture.
        /// </summary>
        public bool IsNeedOCR;
        /// <summary>
        /// Last path produced by GetCapturePath; it stays empty until the first successful call.
        /// </summary>
        public string currentCapturePath = "";
        /// <summary>
        /// Guards every selection handler; it becomes true at the end of UserControl_Loaded, once
        /// all boxes hold their stored values and the handlers are attached.
        /// </summary>
        bool isCanDo = false;
        public InvoiceModule()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Fills the language box and selects the stored OCR language by exact text match. If no
        /// item matches, it falls back to an item named English and stores that name; if neither
        /// exists, this method selects nothing. Any exception is swallowed.
        /// </summary>
        public void LoadOcrLanguage()
        {
            try
            {
                OcrHelp.fillLanguageComboBox(LanguageCbBox);
                bool hasLang = false;
                for (int i = 0; i < LanguageCbBox.Items.Count; i++)
                {
                    if (LanguageCbBox.Items[i].ToString() == CfgHandle.InvoiceParmObj.OcrLangName)
                    {
                        hasLang = true;
                        LanguageCbBox.SelectedIndex = i;
                        break;
                    }
                }
                //如果不存在,就查找英文语言包,如果英文也不存在那就算了
                if (hasLang == false)
                {
                    // Reached only when the stored name matched no item, so the setting is
                    // overwritten and later saves keep English.
                    for (int i = 0; i < LanguageCbBox.Items.Count; i++)
                    {
                        if (LanguageCbBox.Items[i].ToString() == "English")
                        {
                            CfgHandle.InvoiceParmObj.OcrLangName = "English";
                            LanguageCbBox.SelectedIndex = i;
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            CutTypeCbBox.SelectedIndex = CfgHandle.InvoiceParmObj.CutType;

            // An out-of-range stored index is reset to 0 before it is selected, so a stale config
            // cannot point at a missing item; for example, Format 5 with four items becomes 0.
            if (CfgHandle.InvoiceParmObj.Format >= FormatCbBox.Items.Count || CfgHandle.InvoiceParmObj.Format < 0)
            {
                CfgHandle.InvoiceParmObj.Format = 0;
            }
            FormatCbBox.SelectedIndex = CfgHandle.InvoiceParmObj.Format;

            
            if (CfgHandle.InvoiceParmObj.ColorMode >= ColorModeCbBox.Items.Count || CfgHandle.InvoiceParmObj.ColorMode < 0)
            {
                CfgHandle.InvoiceParmObj.ColorMode = 0;
            }
            ColorModeCbBox.SelectedIndex = CfgHandle.InvoiceParmObj.ColorMode;

            if (CfgHandle.InvoiceParmObj.NameType >= NameTypeCbBox.Items.Count)
            {
                CfgHandle.InvoiceParmObj.NameType = 0;
            }
            NameTypeCbBox.SelectedIndex = CfgHandle.InvoiceParmObj.NameType;
            

            PrefixTextBox.Text = CfgHandle.InvoiceParmObj.Prefix;
            ScanModeCbBox.SelectedIndex = CfgHandle.InvoiceParmObj.ScanMode;
            try
            {
                // When OCR is not loaded, the language controls are hidden and the last four
                // format items are removed; a stored Format that now points past the end is reset
                // to 0, which GetCapturePath treats as jpg.
                if (!WelComeWindow.loadOcr)
                {
                    LabelLang.Visibility = Visibility.Collapsed;
                    LanguageCbBox.Visibility = Visibility.Collapsed;
                    for (int i = 0; i < 4; i++)
                    {
                        // Requires the box to hold at least four items here; otherwise RemoveAt
                        // throws and the catch below skips the language setup.
                        FormatCbBox.Items.RemoveAt(FormatCbBox.Items.Count - 1);
                    }
                    if (CfgHandle.InvoiceParmObj.Format >= FormatCbBox.Items.Count)
                    {
                        CfgHandle.InvoiceParmObj.Format = 0;//为0就是jpg格式,没得商量
                        FormatCbBox.SelectedIndex = 0;
                    }
                }

                // Same language selection as LoadOcrLanguage: exact match on the stored name, else
                // English, else nothing.
                OcrHelp.fillLanguageComboBox(LanguageCbBox);
                bool hasLang = false;
                for (int i = 0; i < LanguageCbBox.Items.Count; i++)
                {
                    if (LanguageCbBox.Items[i].ToString() == CfgHandle.InvoiceParmObj.OcrLangName)
                    {
                        hasLang = true;
                        LanguageCbBox.SelectedIndex = i;
                        break;
                    }
                }
                //如果不存在,就查找英文语言包,如果英文也不存在那就算了
                if (hasLang == false)
                {
                    for (int i = 0; i < LanguageCbBox.Items.Count; i++)
                    {
                        if (LanguageCbBox.Items[i].ToString() == "English")
                        {
                            CfgHandle.InvoiceParmObj.OcrLangName = "English";
                            LanguageCbBox.SelectedIndex = i;
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
            }


            // Handlers are attached only after all boxes are filled, so the SelectedIndex
            // assignments above write nothing back to the config or the device.
            CutTypeCbBox.SelectionChanged += new SelectionChangedEventHandler(CutTypeCbBoxChanged);
            FormatCbBox.SelectionChanged += new SelectionChangedEventHandler(FormatCbBoxChanged);
            ColorModeCbBox.SelectionChanged += new SelectionChangedEventHandler(ColorModeCbBoxChanged);
            NameTypeCbBox.SelectionChanged += new SelectionChangedEventHandler(NameTypeCbBoxChanged);
            LanguageCbBox.SelectionChanged += new SelectionChangedEventHandler (LanguageCbBoxChanged);
            ScanModeCbBox.SelectionChanged += new SelectionChangedEventHandler(ScanModeCbBoxChanged);
            isCanDo = true;

            // Pushes the stored settings to the device straight away, but only when the invoice
            // module is the active one.
            if(CfgHandle.iModuleType == (int)ModuleType.Invoice)
            {
                ModuleChangeEvent();
            }
        }

        /// <summary>
        /// Stores the cut type and sends it to the device selected in the main window, so the
        /// control must sit inside a MainWindow. Any value other than 2 clears a visible manual-cut
        /// mark to an empty rect and hides it; value 2 runs the toolbar's cut button handler
        /// instead.
        /// </summary>
        private void CutTypeCbBoxChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!isCanDo)
                return;
            MainWindow win = Window.GetWindow(this) as MainWindow;
            CfgHandle.InvoiceParmObj.CutType = CutTypeCbBox.SelectedIndex;
            int iDevId = win.DevNameCbBox.SelectedIndex;
            CameraHelp.SetCutType(iDevId, CfgHandle.InvoiceParmObj.CutType);
            if (CfgHandle.InvoiceParmObj.CutType != 2)
            {
                if (win.ManualCutMark.Visibility == Visibility.Visible)
                {
                    Rect rect = new Rect(0.0, 0.0, 0.0, 0.0);
                    win.ManualCutMark.UpdateMarkAndRegion(rect);
                    win.ManualCutMark.Visibility = Visibility.Hidden;
                }
            }
            else
            {
                win.tool_ctl.bt_cut_Click(null, null);
            }
        }

        /// <summary>
        /// Stores the format and sends the raw index, then sends a mapped code: formats 0 and 3
        /// send 0, format 1 sends 2, and format 2 sends nothing more. For example, format 1 calls
        /// SetFormatType(dev, 1) and then SetFormatType(dev, 2). Formats 0 and 1 enable the colour
        /// box, while 2 and 3 disable it. Each branch reselects the stored colour mode, which fires
        /// ColorModeCbBoxChanged only if the index actually changes.
        /// </summary>
        private void FormatCbBoxChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!isCanDo)
                return;
            CfgHandle.InvoiceParmObj.Format = FormatCbBox.SelectedIndex;
            MainWindow win = Window.GetWindow(this) as MainWindow;
            int iDevId = win.DevNameCbBox.SelectedIndex;
            CameraHelp.SetFormatType(iDevId, CfgHandle.InvoiceParmObj.Format);

            if (CfgHandle.InvoiceParmObj.Format == 0)
            {
                ColorModeCbBox.IsEnabled = true;
                CameraHelp.SetFormatType(iDevId, 0);
                ColorModeCbBox.SelectedIndex = CfgHandle.InvoiceParmObj.ColorMode;
            }
            else if (CfgHandle.InvoiceParmObj.Format == 1)
            {
                ColorModeCbBox.IsEnabled = true;
                CameraHelp.SetFormatType(iDevId, 2);
                ColorModeCbBox.SelectedIndex = CfgHandle.InvoiceParmObj.ColorMode;
            }
            if (CfgHandle.InvoiceParmObj.Format == 3)
            {
                ColorModeCbBox.SelectedIndex = CfgHandle.InvoiceParmObj.ColorMode;
                ColorModeCbBox.IsEnabled = false;
                CameraHelp.SetFormatType(iDevId, 0);
            }
            else if (CfgHandle.InvoiceParmObj.Format == 2)
            {
                ColorModeCbBox.SelectedIndex = CfgHandle.InvoiceParmObj.ColorMode;
                ColorModeCbBox.IsEnabled = false;
            }
        }
        /// <summary>
        /// Stores the colour mode and sends it to the device; index 3 is sent as code 4, and other
        /// indexes pass through unchanged, so 2 sends 2.
        /// </summary>
        private void ColorModeCbBoxChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!isCanDo)
                return;
            CfgHandle.InvoiceParmObj.ColorMode =  ColorModeCbBox.SelectedIndex;
            MainWindow win = Window.GetWindow(this) as MainWindow;
            int iDevId = win.DevNameCbBox.SelectedIndex;
            int iColorMode = CfgHandle.InvoiceParmObj.ColorMode;
            if (iColorMode == 3)
                iColorMode = 4;
            CameraHelp.SetColorType(iDevId, iColorMode );
        }

        private void NameTypeCbBoxChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!isCanDo)
                return;
            CfgHandle.InvoiceParmObj.NameType = NameTypeCbBox.SelectedIndex;
        }

        /// <summary>
        /// Stores the item's display text, which is the same form the loading code matches against.
        /// </summary>
        private void LanguageCbBoxChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!isCanDo)
                return;
            CfgHandle.InvoiceParmObj.OcrLangName =LanguageCbBox.SelectedItem.ToString();
        }

        /// <summary>
        /// Stores the scan mode and refreshes the main window's auto button text; if the auto flag
        /// is set, it stops the running auto session.
        /// </summary>
        private void ScanModeCbBoxChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!isCanDo)
                return;
            CfgHandle.InvoiceParmObj.ScanMode = ScanModeCbBox.SelectedIndex;
            MainWindow win = Window.GetWindow(this) as MainWindow;

            CfgHandle.UpdateAutoWiseBtText(win);
            if (CfgHandle.iAutoWiseFlag)
            {
                CfgHandle.StopAutoWise(win);
            }
        }

        /// <summary>
        /// Replays every handler with null arguments to push the stored invoice settings to the UI
        /// and the device; nothing happens before isCanDo is set. An exception in any handler stops
        /// the remaining ones and is swallowed.
        /// </summary>
        public void  ModuleChangeEvent()
        {
            try
            {
                CutTypeCbBoxChanged(null, null);
                FormatCbBoxChanged(null, null);
                ColorModeCbBoxChanged(null, null);
                NameTypeCbBoxChanged(null, null);
                ScanModeCbBoxChanged(null, null);


                PrefixTextBox.Text = CfgHandle.InvoiceParmObj.Prefix;
                LanguageCbBoxChanged(null, null);
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Builds the output path from Format and NameType and stores it in currentCapturePath.
        /// Formats 2 and 3 set IsNeedOCR and fill tmpPhotoPath with a timestamped .jpg in the temp
        /// folder; leftPhotoPath and rightPhotoPath are never assigned here.
        /// </summary>
        public string GetCapturePath(ref string tmpPhotoPath, ref string leftPhotoPath, ref string rightPhotoPath)
        {
            MainWindow win = Window.GetWindow(this) as MainWindow;
            IsNeedOCR = false;

            string pic_path = "";
            try
            {
                //定义扩展名
                string exName = ".jpg";
                if (CfgHandle.InvoiceParmObj.Format == 0 || CfgHandle.InvoiceParmObj.Format == 3)
                {
                    exName = ".jpg";
                }
                else if (CfgHandle.InvoiceParmObj.Format == 1)
                {
                    exName = ".png";
                }
                else if (CfgHandle.InvoiceParmObj.Format == 2)
                {
                    exName = ".xls";
                }
                // A single millisecond timestamp serves both the temp name and the final name, so
                // the two files from one capture share it.
                string time_str = DateTime.Now.ToString("yyyyMMddHHmmssfff");
                if (CfgHandle.InvoiceParmObj.Format == 2 || CfgHandle.InvoiceParmObj.Format == 3)
                {
                    IsNeedOCR = true;
                    tmpPhotoPath = CfgHandle.TempFolderPath + "\\" + time_str + ".jpg";
                }

                // NameType 0 builds the name from the prefix text, the counter string from
                // SuffixSupplyZero(FileNumber, 4) and the extension, then calls NumberToFront on
                // the window. NameType 1 uses the timestamp instead. Any other value leaves
                // pic_path empty.
                if (CfgHandle.InvoiceParmObj.NameType == 0)
                {
                    //参与编号的文件名
                    string num_str = CfgHandle.SuffixSupplyZero(CfgHandle.FileNumber, 4);
                    pic_path = CfgHandle.FolderPath + "\\" + PrefixTextBox.Text + num_str + exName;
                    CfgHandle.NumberToFront(win);
                }
                else if (CfgHandle.InvoiceParmObj.NameType == 1)
                {
                    //不参与编号的文件名
                    pic_path = CfgHandle.FolderPath + "\\" + time_str + exName;
                }

                // For formats 0 and 1, the path built above is replaced by a timestamped file in
                // the temp folder; only formats 2 and 3 keep the path in FolderPath.
                if (CfgHandle.InvoiceParmObj.Format == 0 || CfgHandle.InvoiceParmObj.Format == 1)
                {
                    pic_path = CfgHandle.TempFolderPath + "\\" + time_str + exName;
                }
                currentCapturePath = pic_path;
            }
            catch (Exception ex)
            {
                // On failure it returns whatever path was built so far, possibly empty, and
                // currentCapturePath keeps its previous value.
                return pic_path;
            }

            return pic_path;
        }

    
    }
}
