/*
 * Binds the book-scanning settings in CfgHandle.BookParmObj to this control's combo boxes and
 * sends each choice to the camera through CameraHelp, using the device index selected in
 * MainWindow.DevNameCbBox. On load the boxes are filled from the stored settings, and OCR formats
 * are trimmed when OCR is not loaded. The selection handlers are attached only after that, and
 * isCanDo is set, so setup does not write back or touch the device. ModuleChangeEvent replays
 * every handler to push the stored settings to the device. GetCapturePath builds the file paths
 * for one capture, and ExportFile merges the selected preview items into a PDF or hands them to
 * OCR.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using comet.ProcessDialog;
using comet.Msgbox;
using comet.Enums;

namespace comet
{
    /// <summary>
    /// BookModule.xaml 的交互逻辑
    /// </summary>
    public partial class BookModule : UserControl
    {
        const int iRemoveFinger = 1;
        const int iDelBookEdge = 1;
        ProcessDlg iProcessDialogex;
        /// <summary>
        /// Reset to false at the start of each GetCapturePath call. It is set true only in the
        /// non-split branch (ZpMode 0) when Format is 6 to 9, and tmpPhotoPath is filled at the
        /// same time.
        /// </summary>
        public bool IsNeedOCR = false;
        /// <summary>
        /// Set to the path GetCapturePath returns, but only when ZpMode is 0; the split branch
        /// leaves the previous value unchanged.
        /// </summary>
        public string currentCapturePath = "";
        /// <summary>
        /// Stays false until UserControl_Loaded has applied the stored indexes and attached the
        /// handlers. Every handler returns at once while it is false, including calls made through
        /// ModuleChangeEvent.
        /// </summary>
        bool isCanDo = false;
        int iBinary;
        /// <summary>
        /// This and iDelBackgrand are set by ColorModeCbBoxChanged to 1 for ColorMode 3 and 4
        /// respectively, otherwise 0. Both are passed as the last two arguments of every
        /// SetZhanPinParams call.
        /// </summary>
        int iDelBkColor;
        int iDelBackgrand;

        public BookModule()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Refills LanguageCbBox and selects the entry whose text equals the stored OcrLangName. If
        /// none matches, it selects "English" and writes that name back to the config. If neither
        /// is found, the selection is left as the fill made it. Any exception is swallowed, so a
        /// failed fill leaves the box partly set.
        /// </summary>
        public void LoadOcrLanguage()
        {
            try
            {
                OcrHelp.fillLanguageComboBox(this.LanguageCbBox);
                bool findLanguage = false;
                for (int i = 0; i < this.LanguageCbBox.Items.Count; i++)
                {

                    if (this.LanguageCbBox.Items[i].ToString() == CfgHandle.BookParmObj.OcrLangName)
                    {
                        findLanguage = true;
                        this.LanguageCbBox.SelectedIndex = i;
                        break;
                    }
                }

                if (!findLanguage)
                {
                    for (int i = 0; i < this.LanguageCbBox.Items.Count; i++)
                    {

                        if (this.LanguageCbBox.Items[i].ToString() == "English")
                        {
                            CfgHandle.BookParmObj.OcrLangName = "English";
                            this.LanguageCbBox.SelectedIndex = i;
                            break;
                        }
                    }
                }
            }
            catch (Exception)
            {


            }
        }
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            //加载参数  
            CutTypeCbBox.SelectedIndex = CfgHandle.BookParmObj.CutType;// 加载参数配置文件...
            FormatCbBox.SelectedIndex = CfgHandle.BookParmObj.Format;             
            PageModeCbBox.SelectedIndex = CfgHandle.BookParmObj.PageType;
            ScanModeCbBox.SelectedIndex = CfgHandle.BookParmObj.ScanMode;
            // Keeps the stored colour index inside the box's item range before applying it; an
            // out-of-range value is replaced by 0 in the config itself.
            if (CfgHandle.BookParmObj.ColorMode >= ColorModeCbBox.Items.Count || CfgHandle.BookParmObj.ColorMode < 0)
            {
                CfgHandle.BookParmObj.ColorMode = 0;
            }
            this.ColorModeCbBox.SelectedIndex = CfgHandle.BookParmObj.ColorMode;        
            NameTypeCbBox.SelectedIndex = CfgHandle.BookParmObj.NameType;           
            PrefixTextBox.Text = CfgHandle.BookParmObj.Prefix;
            this.ZhanPingCbBox.SelectedIndex = CfgHandle.BookParmObj.ZpMode;

            try
            {
				// Without OCR, the language controls are hidden and the last four FormatCbBox
				// items are removed. A stored Format that now points past the remaining items is
				// reset to 0. For example, with ten items only indices 0 to 5 stay, so a stored 8
				// becomes 0.
				if (!WelComeWindow.loadOcr)
				{
					LabelLang.Visibility = Visibility.Collapsed;
					LanguageCbBox.Visibility = Visibility.Collapsed;
					for (int i = 0; i < 4; i++)
					{
						FormatCbBox.Items.RemoveAt(FormatCbBox.Items.Count - 1);
					}
					if (CfgHandle.BookParmObj.Format >= FormatCbBox.Items.Count)
					{
						CfgHandle.BookParmObj.Format = 0;
						FormatCbBox.SelectedIndex = 0;
					}
				}

				// Same language-matching steps as LoadOcrLanguage. The language handler is not
				// attached yet, so selecting here does not fire LanguageCbBoxChanged.
				OcrHelp.fillLanguageComboBox(this.LanguageCbBox);

				bool findLanguage = false;
				for (int i = 0; i < this.LanguageCbBox.Items.Count; i++)
				{

                    if (this.LanguageCbBox.Items[i].ToString() == CfgHandle.BookParmObj.OcrLangName)
					{
						findLanguage = true;
						this.LanguageCbBox.SelectedIndex = i;
						break;
					}
				}

				if (!findLanguage)
				{
					for (int i = 0; i < this.LanguageCbBox.Items.Count; i++)
					{

                        if (this.LanguageCbBox.Items[i].ToString() == "English")
						{
                            CfgHandle.BookParmObj.OcrLangName = "English";
							this.LanguageCbBox.SelectedIndex = i;
							break;
						}
					}
				}
            }
            catch (Exception)
            {


            }

            // Handlers are attached only after every initial SelectedIndex assignment above, so
            // loading the stored values does not call back into the camera.
            CutTypeCbBox.SelectionChanged += new SelectionChangedEventHandler(this.CutTypeCbBoxChanged);       
            FormatCbBox.SelectionChanged += new SelectionChangedEventHandler(this.FormatCbBoxChanged);
            PageModeCbBox.SelectionChanged += new SelectionChangedEventHandler(this.PageModeCbBoxChanged);
            ColorModeCbBox.SelectionChanged += new SelectionChangedEventHandler(this.ColorModeCbBoxChanged);
            NameTypeCbBox.SelectionChanged += new SelectionChangedEventHandler(this.NameTypeCbBoxChanged);
            ScanModeCbBox.SelectionChanged += new SelectionChangedEventHandler(this.ScanModeCbBoxChanged);
            LanguageCbBox.SelectionChanged += new SelectionChangedEventHandler(this.LanguageCbBoxChanged);
            ZhanPingCbBox.SelectionChanged += new SelectionChangedEventHandler(this.ZhanPingCbBoxChanged);

            isCanDo = true;

            // When the book module is the active one at load time, the stored settings are pushed
            // to the device immediately instead of waiting for a module switch.
            if (CfgHandle.iModuleType == (int)ModuleType.Book)
            {
                ModuleChangeEvent();
            }
        }

        /// <summary>
        /// Saves CutType from the box and sends it to the selected device. For any type other than
        /// 2, a visible manual cut mark is cleared with an empty rectangle and hidden. Type 2 runs
        /// the toolbar cut button's click handler instead.
        /// </summary>
        private void CutTypeCbBoxChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!isCanDo)
            {
                return;
            }

			MainWindow mainwindow = (MainWindow)Window.GetWindow(this);
            CfgHandle.BookParmObj.CutType = CutTypeCbBox.SelectedIndex;
            int iTemp = mainwindow.DevNameCbBox.SelectedIndex;
            CameraHelp.SetCutType(iTemp, CfgHandle.BookParmObj.CutType);


            if (CfgHandle.BookParmObj.CutType != 2)
            {
                if (((MainWindow)Window.GetWindow(this)).ManualCutMark.Visibility == Visibility.Visible)
                {
                    Rect r = new Rect();
                    r.X = 0;
                    r.Y = 0;
                    r.Width = 0;
                    r.Height = 0;

					mainwindow.ManualCutMark.UpdateMarkAndRegion(r);
					mainwindow.ManualCutMark.Visibility = Visibility.Hidden;

                }
            }
            else
            {
                mainwindow.tool_ctl.bt_cut_Click(null, null);
            }
        }


        /// <summary>
        /// Saves Format and sends the device format: 5 is sent as 4, and 6 to 9 are first sent as
        /// is and then overwritten with 0. Example: Format 7 sends 7, then 0, so the device ends at
        /// 0. Setting PageModeCbBox.SelectedIndex here fires PageModeCbBoxChanged, which updates
        /// PageType and PhotoPanel.
        /// </summary>
        private void FormatCbBoxChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!isCanDo)
            {
                return;
            }

			MainWindow mainwindow = (MainWindow)Window.GetWindow(this);
            CfgHandle.BookParmObj.Format = FormatCbBox.SelectedIndex;
            int iTemp = mainwindow.DevNameCbBox.SelectedIndex;
            if (CfgHandle.BookParmObj.Format == 5)
            {
                comet.CameraHelp.SetFormatType(iTemp, 4);
            }
            else
            {
				CameraHelp.SetFormatType(iTemp, CfgHandle.BookParmObj.Format);
            }
            

           



            if ((CfgHandle.BookParmObj.Format == 6) || (CfgHandle.BookParmObj.Format == 7) || (CfgHandle.BookParmObj.Format == 8) || (CfgHandle.BookParmObj.Format == 9))
            {
				CameraHelp.SetFormatType(iTemp, 0);
            }
            else
            {
                // Formats outside 4 and 6 to 9 force page mode 0. Format 4 skips this reset,
                // because it gets page mode 1 just below.
                if (CfgHandle.BookParmObj.Format != 4)
                {
                    PageModeCbBox.SelectedIndex = 0;
                }
                PageModeCbBox.IsEnabled = false;
            }

			

			if (CfgHandle.BookParmObj.Format == 4)
			{
				PageModeCbBox.SelectedIndex = 1;
			}

			// Page mode can be chosen by the user only for Format 4 and the OCR formats 6 to 9;
			// every other format keeps the box disabled.
			if ((CfgHandle.BookParmObj.Format == 4) || (CfgHandle.BookParmObj.Format == 6) || (CfgHandle.BookParmObj.Format == 7) || (CfgHandle.BookParmObj.Format == 8) || (CfgHandle.BookParmObj.Format == 9))
			{
				PageModeCbBox.IsEnabled = true;
			}
			else
			{
				PageModeCbBox.IsEnabled = false;
			}
        }



        /// <summary>
        /// Saves PageType; page mode 0 hides MainWindow's PhotoPanel and any other index shows it.
        /// Exceptions, for example when there is no host window yet, are swallowed.
        /// </summary>
        private void PageModeCbBoxChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (!isCanDo)
                {
                    return;
                }

				MainWindow mainwindow = (MainWindow)Window.GetWindow(this);
                CfgHandle.BookParmObj.PageType = PageModeCbBox.SelectedIndex;

                if (CfgHandle.BookParmObj.PageType == 0)
                {
                    mainwindow.PhotoPanel.Visibility = Visibility.Collapsed;
                }
                else
                {
                    mainwindow.PhotoPanel.Visibility = Visibility.Visible;
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Saves ColorMode and sends it to the device. For mode 3 with a nonzero ZpMode, the device
        /// colour is set back to 0 right after. The two flags are then updated, and
        /// ZhanPingCbBoxChanged is called so the split parameters are resent with the new flags.
        /// </summary>
        private void ColorModeCbBoxChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!isCanDo)
            {
                return;
            }

            CfgHandle.BookParmObj.ColorMode = ColorModeCbBox.SelectedIndex;
			MainWindow mainwindow = (MainWindow)Window.GetWindow(this);
            int iTemp = mainwindow.DevNameCbBox.SelectedIndex;
            CameraHelp.SetColorType(iTemp, CfgHandle.BookParmObj.ColorMode);
            if (CfgHandle.BookParmObj.ColorMode == 3)
            {           
                if (CfgHandle.BookParmObj.ZpMode != 0)
                {
                    CameraHelp.SetColorType(iTemp, 0);
                }
                iDelBkColor = 1;
            }
            else
            {              
                iDelBkColor = 0;
            }

            if (CfgHandle.BookParmObj.ColorMode == 4)
            {
                iDelBackgrand = 1;
            }
            else
            {
                iDelBackgrand = 0;
            }
            ZhanPingCbBoxChanged(null, null);
        }

        /// <summary>
        /// Only stores the index. GetCapturePath and returnExportFilePath read NameType when they
        /// build file names: 0 numbered, 1 timestamped.
        /// </summary>
        private void NameTypeCbBoxChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!isCanDo)
            {
                return;
            }

            CfgHandle.BookParmObj.NameType = NameTypeCbBox.SelectedIndex;
        }

        /// <summary>
        /// Saves ScanMode and refreshes the AutoWise button text. If iAutoWiseFlag is set, the
        /// running AutoWise is stopped.
        /// </summary>
        private void ScanModeCbBoxChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!isCanDo)
            {
                return;
            }

            CfgHandle.BookParmObj.ScanMode = ScanModeCbBox.SelectedIndex;
			MainWindow mainwindow = (MainWindow)Window.GetWindow(this);
            CfgHandle.UpdateAutoWiseBtText(mainwindow);
            if (CfgHandle.iAutoWiseFlag == true)
            {
                CfgHandle.StopAutoWise(mainwindow);
            }
        }

        /// <summary>
        /// SelectedItem is null when nothing is selected; the resulting exception is caught and
        /// OcrLangName is kept.
        /// </summary>
        private void LanguageCbBoxChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!isCanDo)
            {
                return;
            }
            try
            {
                CfgHandle.BookParmObj.OcrLangName = LanguageCbBox.SelectedItem.ToString();
            }
            catch (Exception)
            {
                
            }
        }


        /// <summary>
        /// For ZpMode 0, the device colour and format are restored from the config with the same
        /// mapping as FormatCbBoxChanged. The mapping is 5 to 4, 6 and above to 0, else unchanged,
        /// so Format 8 sends 0. Splitting is then disabled.
        /// </summary>
        void ZhanPingCbBoxChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!isCanDo)
            {
                return;
            }
            CfgHandle.BookParmObj.ZpMode = ZhanPingCbBox.SelectedIndex;
            if (CfgHandle.BookParmObj.ZpMode == 0)
            {
				MainWindow mainwindow = (MainWindow)Window.GetWindow(this);
                int iTemp = mainwindow.DevNameCbBox.SelectedIndex;
                CameraHelp.SetColorType(iTemp, CfgHandle.BookParmObj.ColorMode);
                CameraHelp.SetFormatType(iTemp, CfgHandle.BookParmObj.Format == 5 ? 4 : (CfgHandle.BookParmObj.Format >= 6 ? 0 : CfgHandle.BookParmObj.Format));
                CameraHelp.SetZhanPinParams(false, 0, 1, 1, iBinary, iDelBkColor, iDelBackgrand);
                return;
            }
            
            // ZpMode 1 selects split type 0 and ZpMode 2 selects type 1. Any other nonzero value
            // also falls through to type 0.
            int uiZhanPingType = 0;
            if (CfgHandle.BookParmObj.ZpMode == 1)
            {
                uiZhanPingType = 0;
            }
            else if (CfgHandle.BookParmObj.ZpMode == 2)
            {
                uiZhanPingType = 1;
            }
            CameraHelp.SetZhanPinParams(true, uiZhanPingType, 1, 1, iBinary, iDelBkColor, iDelBackgrand);
        }
        
        /// <summary>
        /// Stores the text-direction flag in the book settings and sends it to the device; this
        /// handler and the next one return early until loading has finished.
        /// </summary>
        private void TextDirCheckBox_Checked(object sender, RoutedEventArgs e)
        {
            if (!isCanDo)
            {
                return;
            }
            CfgHandle.BookParmObj.RgTxtDirect = true;
            CameraHelp.SetRecogTxtDirection(true);
        }

        private void TextDirCheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            if (!isCanDo)
            {
                return;
            }
            CfgHandle.BookParmObj.RgTxtDirect = false;
            CameraHelp.SetRecogTxtDirection(false);
        }



        /// <summary>
        /// Replays every handler with null arguments. Each handler reads its box's current
        /// selection and writes it back to the config and the device. Format runs before PageMode
        /// because FormatCbBoxChanged may change PageModeCbBox's index. ColorMode runs before
        /// ZhanPing, because the split parameters use the colour flags.
        /// </summary>
        public void ModuleChangeEvent()
        {
            CutTypeCbBoxChanged(null, null);
            FormatCbBoxChanged(null, null);
            PageModeCbBoxChanged(null, null);
            ColorModeCbBoxChanged(null, null);
            NameTypeCbBoxChanged(null, null);
            ScanModeCbBoxChanged(null, null);
            ZhanPingCbBoxChanged(null, null);
            PrefixTextBox.Text = CfgHandle.BookParmObj.Prefix;
            TextDirCheckBox.IsChecked = CfgHandle.BookParmObj.RgTxtDirect;
            // While isCanDo is true, these handlers copy DocumentParmObj's flag into
            // BookParmObj.RgTxtDirect and send it to the device.
            if (CfgHandle.DocumentParmObj.RgTxtDirect == true)
            {
                TextDirCheckBox_Checked(null, null);
            }
            else
            {
                TextDirCheckBox_Unchecked(null, null);
            }

            CameraHelp.SetDeleteBlackEdge(CfgHandle.BookParmObj.DelBlackEdge);
            // Resets the device text direction to false before the book flag is applied again
            // below.
            CameraHelp.SetRecogTxtDirection(false);

            // Reads BookParmObj.RgTxtDirect as the handlers above left it. The handler called here
            // makes the last call that sets the device direction.
            TextDirCheckBox.IsChecked = CfgHandle.BookParmObj.RgTxtDirect;
            if (CfgHandle.BookParmObj.RgTxtDirect == true)
            {
                TextDirCheckBox_Checked(null, null);
            }
            else
            {
                TextDirCheckBox_Unchecked(null, null);
            }

            LanguageCbBoxChanged(null, null);
        }

        /// <summary>
        /// Picks the extension from Format: 0 and 4 give .jpg, 1 .bmp, 2 .png, 3 .tif, 5 and 9
        /// .pdf, 6 .txt, 7 .doc, 8 .xls, and anything else keeps .jpg. The ref paths are assigned
        /// only in the branches below that need them, so other branches leave the caller's values
        /// unchanged. On an exception, the path built so far, possibly empty, is returned.
        /// </summary>
        public string GetCapturePath(ref string tmpPhotoPath, ref string leftPhotoPath, ref string rightPhotoPath)
        {
			IsNeedOCR = false;
            string filepath = "";

            try
            {
				MainWindow mainwindow = (MainWindow)Window.GetWindow(this);
                int iTemp = mainwindow.DevNameCbBox.SelectedIndex;
                //后缀名
                string extName = ".jpg";
                if (CfgHandle.BookParmObj.Format == 0)
                {
                    extName = ".jpg";  
                }
                else if (CfgHandle.BookParmObj.Format == 1)
                {
                    extName = ".bmp";
                }
                else if (CfgHandle.BookParmObj.Format == 2)
                {
                    extName = ".png";
                }
                else if (CfgHandle.BookParmObj.Format == 3)
                {
                    extName = ".tif";
                }
                else if (CfgHandle.BookParmObj.Format == 4)
                {
                    extName = ".jpg";
                }
                else if (CfgHandle.BookParmObj.Format == 6)
                {
					extName = ".txt";
                }
                else if (CfgHandle.BookParmObj.Format == 7)
                {
					extName = ".doc";
                }
                else if (CfgHandle.BookParmObj.Format == 8)
                {
					extName = ".xls";
                }
                else if (CfgHandle.BookParmObj.Format == 9)
                {
					extName = ".pdf";
                }
                else if (CfgHandle.BookParmObj.Format == 5)
                {
                    extName = ".pdf";
                }

                // The timestamp has millisecond precision, for example 20xx0102030405123. File
                // names for one capture share it and are told apart only by the _1 and _2
                // suffixes.
                string currentTimeStr = DateTime.Now.ToString("yyyyMMddHHmmssfff");
                // Split capture (ZpMode 1 or 2): PDF-page and OCR formats are captured as .jpg,
                // and the device is switched to format 0. With page mode 1 the files go to the
                // temporary folder instead of FolderPath.
                if (CfgHandle.BookParmObj.ZpMode != 0)
                {
                    //拼拍模式下 文件格式变成JPG
                    if (CfgHandle.BookParmObj.Format == 4 || CfgHandle.BookParmObj.Format == 6 || CfgHandle.BookParmObj.Format == 7 || CfgHandle.BookParmObj.Format == 8 || CfgHandle.BookParmObj.Format == 9)
                    {
                        extName = ".jpg";
						CameraHelp.SetFormatType(iTemp, 0);
                    }

                    string folderpath = CfgHandle.FolderPath;
                    if (CfgHandle.BookParmObj.PageType == 1)
                    {
                        folderpath = CfgHandle.TempFolderPath;
                    }



                    // Numbered naming outside page mode 1: filepath still uses the timestamp,
                    // while the split pages get the prefix and number. FileNumber is read again
                    // after each NumberToFront call, so the right page takes whatever number that
                    // call leaves.
                    if ((CfgHandle.BookParmObj.NameType == 0) && (CfgHandle.BookParmObj.PageType != 1))
                    {
                        string num = CfgHandle.SuffixSupplyZero(CfgHandle.FileNumber, 4);

                        filepath = folderpath + "\\"  + currentTimeStr + extName;//拍照后生成图片文件名  

                        if (CfgHandle.BookParmObj.ZpMode == 1)
                        {
							leftPhotoPath = folderpath + "\\" + PrefixTextBox.Text + num + extName;
							CfgHandle.NumberToFront(mainwindow);
                        }
                        else if (CfgHandle.BookParmObj.ZpMode == 2)
                        {
							leftPhotoPath = folderpath + "\\" + PrefixTextBox.Text + num + extName;
							CfgHandle.NumberToFront(mainwindow);

							num = CfgHandle.SuffixSupplyZero(CfgHandle.FileNumber, 4);
							rightPhotoPath = folderpath + "\\" + PrefixTextBox.Text + num + extName;
							CfgHandle.NumberToFront(mainwindow);
                        }
                    }
                    //命名方式 指定目录 拼拍模式
                    else if ((CfgHandle.BookParmObj.NameType == 0) && (CfgHandle.BookParmObj.PageType == 1))
                    {
                        filepath = folderpath + "\\" + currentTimeStr + extName;//拍照后生成图片文件名   

                        if (CfgHandle.BookParmObj.ZpMode == 1)
                        {
							leftPhotoPath = folderpath + "\\" + currentTimeStr + "_1" + extName;
                        }
                        else if (CfgHandle.BookParmObj.ZpMode == 2)
                        {
							leftPhotoPath = folderpath + "\\" + currentTimeStr + "_1" + extName;
							rightPhotoPath = folderpath + "\\" + currentTimeStr + "_2" + extName;
                        }
                    }
                    else if ((CfgHandle.BookParmObj.NameType == 1))
                    {
						filepath = folderpath + "\\" + currentTimeStr + extName;//拍照后生成图片文件名   
						
						if (CfgHandle.BookParmObj.ZpMode == 1)
                        {
							leftPhotoPath = folderpath + "\\" + currentTimeStr + "_1" + extName;
                        }
                        else if (CfgHandle.BookParmObj.ZpMode == 2)
                        {
							leftPhotoPath = folderpath + "\\" + currentTimeStr + "_1" + extName;
							rightPhotoPath = folderpath + "\\" + currentTimeStr + "_2" + extName;
                        }
                    }
                }
                else
                {
                    // Single capture with an OCR format: the photo goes to a temporary .jpg for
                    // recognition, while filepath keeps the .txt/.doc/.xls/.pdf extension.
                    if ((CfgHandle.BookParmObj.Format == 6) || (CfgHandle.BookParmObj.Format == 7) || (CfgHandle.BookParmObj.Format == 8) || (CfgHandle.BookParmObj.Format == 9))                
                    {
                        this.IsNeedOCR = true;
                        tmpPhotoPath = CfgHandle.TempFolderPath + "\\"  + currentTimeStr + ".jpg";//拍照后生成图片文件名                                   
                    }

                    // Numbered names are made only for page mode 0. For NameType 0 with page mode
                    // 1, filepath stays empty unless the Format 4 rule below fills it.
                    if ((CfgHandle.BookParmObj.NameType == 0) && (CfgHandle.BookParmObj.PageType == 0))
                    {
                        if (CfgHandle.BookParmObj.Format == 4)
                        {
							CameraHelp.SetFormatType(iTemp, 4);
                        }
                        string num = CfgHandle.SuffixSupplyZero(CfgHandle.FileNumber, 4);
                        filepath = CfgHandle.FolderPath + "\\" + PrefixTextBox.Text + num + extName;
                        CfgHandle.NumberToFront(mainwindow);
                    }
                    else if (CfgHandle.BookParmObj.NameType == 1)                
                    {
                        filepath = CfgHandle.FolderPath +  "\\" +  currentTimeStr + extName;
                    }



                    if (CfgHandle.BookParmObj.Format == 4 && CfgHandle.BookParmObj.PageType == 0)
                    {
						CameraHelp.SetFormatType(iTemp, 4);
                    }


                    // Format 4 with page mode 1 stores each page as a temporary .jpg at device
                    // format 0. ExportFile later merges the selected previews into one PDF.
                    if (CfgHandle.BookParmObj.Format == 4 && CfgHandle.BookParmObj.PageType == 1)
                    {
						CameraHelp.SetFormatType(iTemp, 0);

                        filepath = CfgHandle.TempFolderPath + "\\" + currentTimeStr + ".jpg";
                    }


                    currentCapturePath = filepath;
                }
            }
            catch (Exception)
            {
                return filepath;
            }

            return filepath;
        }


        /// <summary>
        /// Builds the export target in FolderPath. The extension is set only for Format 4 (.pdf)
        /// and 6 to 9; other formats get none. NameType 0 uses the prefix and the next number and
        /// calls NumberToFront. NameType 1 uses the current timestamp, and any other NameType
        /// returns an empty string.
        /// </summary>
        private string returnExportFilePath()
        {
			MainWindow mainwindow = (MainWindow)Window.GetWindow(this);

            string fileName = "";
            string extName = "";
            if (CfgHandle.BookParmObj.Format == 4)
            {
                extName = ".pdf";
            }
            else if (CfgHandle.BookParmObj.Format == 6)
            {
				extName = ".txt";
            }
            else if (CfgHandle.BookParmObj.Format == 7)
            {
				extName = ".doc";
            }
            else if (CfgHandle.BookParmObj.Format == 8)
            {
				extName = ".xls";
            }
            else if (CfgHandle.BookParmObj.Format == 9)
            {
				extName = ".pdf";
            }


            if (CfgHandle.BookParmObj.NameType == 0)
            {
                string num = CfgHandle.SuffixSupplyZero(CfgHandle.FileNumber, 4);
                fileName = CfgHandle.FolderPath + "\\" + PrefixTextBox.Text + num + extName;
                CfgHandle.NumberToFront(mainwindow);
            }
            else if (CfgHandle.BookParmObj.NameType == 1)
            {
                string currentTimeStr = DateTime.Now.ToString("yyyyMMddHHmmssfff");
                fileName = CfgHandle.FolderPath + "\\" + currentTimeStr + extName;
            }

            return fileName;
        }

        /// <summary>
        /// Export needs at least one preview item and at least one selected item; otherwise tip 16
        /// is shown and an empty path is returned. Formats other than 4 and 6 to 9 produce nothing
        /// and return an empty string. Any exception shows tip 17 and returns the path built so
        /// far.
        /// </summary>
        public string ExportFile()
        {
            string exportpath = "";
            try
            {
				MainWindow mainwindow = (MainWindow)Window.GetWindow(this);
                if (mainwindow.PhotoList.Items.Count <= 0)
                {
                    MsgDialog msgbox = new MsgDialog(null);
                    msgbox.TipsIndex = 16;
                    msgbox.ShowDialog();
                    return exportpath;
                }
                bool isExist = false;
                for (int i = 0; i < mainwindow.PhotoList.Items.Count; i++)
                {
                    PreviewItem pItem = (PreviewItem)mainwindow.PhotoList.Items[i];
                    if (pItem.IsSelect)
                    {
                        isExist = true;
                        break;
                    }
                }
                if (!isExist)
                {
                    MsgDialog msgbox = new MsgDialog(null);
                    msgbox.TipsIndex = 16;
                    msgbox.ShowDialog();
                    return exportpath;
                }


                //pdf输出
                if (CfgHandle.BookParmObj.Format == 4)
                {
                    // Paths reach the PDF functions as bytes in Encoding.Default. A nonzero
                    // pdf_start result shows tip 16, but pages are still added and pdf_end is
                    // still called.
                    exportpath = returnExportFilePath();
                    byte[] pdfPathByte = System.Text.Encoding.Default.GetBytes(exportpath);
                    int iRet = PdfHelp.pdf_start(pdfPathByte);
                    if (iRet != 0)
                    {
                        MsgDialog msgbox = new MsgDialog(null);

                        msgbox.TipsIndex = 16;
                        msgbox.ShowDialog();
                    }

                    // Pages are added in list order, and only for selected items; files are not
                    // checked for existence here, unlike the OCR branch.
                    for (int i = 0; i < mainwindow.PhotoList.Items.Count; i++)
                    {
                        PreviewItem pItem = (PreviewItem)mainwindow.PhotoList.Items[i];
                        if (pItem.IsSelect)
                        {
                            byte[] path = System.Text.Encoding.Default.GetBytes(pItem.FilePath);
                            PdfHelp.pdf_addPage(path);
                        }
                    }

                    iRet = PdfHelp.pdf_end();
                    if (iRet != 0)
                    {
                        MsgDialog msgbox = new MsgDialog(null);
                        msgbox.TipsIndex = 16;
                        msgbox.ShowDialog();
                    }
                }


                if ((CfgHandle.BookParmObj.Format == 6) || (CfgHandle.BookParmObj.Format == 7) || (CfgHandle.BookParmObj.Format == 8) || (CfgHandle.BookParmObj.Format == 9))
                {
                    exportpath = returnExportFilePath();
                    // Only selected items whose file still exists are queued, so files deleted
                    // after capture are skipped without a message.
                    List<string> files = new List<string>();
                    for (int i = 0; i < mainwindow.PhotoList.Items.Count; i++)
                    {
                        PreviewItem pItem = (PreviewItem)mainwindow.PhotoList.Items[i];
                        if ((pItem.IsSelect == true) && (System.IO.File.Exists(pItem.FilePath)))
                        {
                            files.Add(pItem.FilePath);
                        }
                    }

                    string ocrlanguage = CfgHandle.GetModule_OcrLanguage(mainwindow);
                    for (int i = 0; i < files.Count; i++)
                    {
                        CfgHandle.WriteMessage(files[i]);
                        byte[] pathTmp = System.Text.Encoding.Default.GetBytes(files[i]);
                        CameraHelp.OcrAddImageFile(pathTmp);
                    }
                    byte[] langTmp = System.Text.Encoding.Default.GetBytes(ocrlanguage);
                    byte[] exportTmp = System.Text.Encoding.Default.GetBytes(exportpath);
                    // Runs recognition over all queued images into the single export file in the
                    // chosen language. The modal ProcessDlg shown next, with OcrModule.iProDiaFlag
                    // set, blocks this method until the dialog closes.
                    CameraHelp.OcrRecogMultiFile(langTmp, exportTmp);


                    mainwindow.iProcessDialogex = new ProcessDlg();
                    OcrModule.iProDiaFlag = true;
                    mainwindow.iProcessDialogex.ShowDialog();

                }

               
            }
            catch (Exception)
            {
                MsgDialog msgbox = new MsgDialog(null);
                msgbox.TipsIndex = 17;
                msgbox.ShowDialog();
            }

            return exportpath;
        }
    }
}
