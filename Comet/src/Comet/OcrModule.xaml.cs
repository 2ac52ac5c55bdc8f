/*
 * Backs the OCR panel. It stores the output format and recognition language in
 * CfgHandle.OcrParmObj, builds the photo list from earlier OCR files plus preview images, and
 * passes the selected files to CameraHelp for recognition into a timestamped file under
 * CfgHandle.FolderPath. It also shows one image on MainWindow's canvas: toOpenImageAndShow loads
 * and downscales the file, then Img_SuitableSize, Img_DisplayCenter and CalculateTheFitScale set
 * the display fields that the zoom and rotate methods later read and change. Every image operation
 * returns early until isOpenImage is true, and only a successful load or rotation sets it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Collections.Generic;
using System.Windows.Interop;
using System.Drawing.Imaging;
using System.Drawing;
using System.IO;
using comet.Msgbox;
using comet.ProcessDialog;
using comet.WaitDialog;
using comet.Enums;

namespace comet
{
    /// <summary>
    /// OcrModule.xaml 的交互逻辑
    /// </summary>
    public partial class OcrModule : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Stays false until Loaded has made the initial language selection, so
        /// LanguageCbBoxChanged ignores any call before that.
        /// </summary>
        private Boolean isCanDo;
        /// <summary>
        /// Set true by ExportOcrFile just before its modal progress dialog opens.
        /// </summary>
        public static Boolean iProDiaFlag;
        /// <summary>
        /// One loading dialog shared by all instances: StartLoadImgDialog replaces it, and
        /// StopLoadImgDialog closes and clears it.
        /// </summary>
        private static WaitDialog.WaitDialog iWaitDialog;

        //OCR识别功能截屏 添加预览图片浏览项目 
        public Double pImgShowStartX = 0;
        /// <summary>
        /// With the X field above, this is the top-left of ImgPreview on CamCanvas, and the two
        /// size fields below give its size; Img_SetPosition and Img_DisplayCenter copy all four
        /// onto the control.
        /// </summary>
        public Double pImgShowStartY = 0;
        /// <summary>
        /// Number of clockwise quarter turns applied to the file at openImgPath, kept in 0..3. Each
        /// rotation re-reads the file and applies this absolute angle; it does not rotate the shown
        /// bitmap again.
        /// </summary>
        public Int32 ImgAngle = 0; // 默认 0 1 2 3
        /// <summary>
        /// File the preview reads from. For very large images toOpenImageAndShow points it at a
        /// reduced temporary copy, so rotations use that copy.
        /// </summary>
        public String openImgPath = "";
        /// <summary>
        /// Pixel size of the bitmap actually shown, after any downscale to the canvas, not the size
        /// of the source file; every zoom scale is relative to it.
        /// </summary>
        private Double BmpWidth;
        private Double BmpHeight;
        public Double pImgShowWidth = Convert.ToDouble(640);
        public Double pImgShowHeight = Convert.ToDouble(480);
        /// <summary>
        /// Display units per pixel of the shown bitmap. The zoom buttons keep it between BestScale
        /// and 6.
        /// </summary>
        public Double pImgShowScale = Convert.ToDouble(50);
        /// <summary>
        /// Fit-to-canvas scale set by Img_SuitableSize; it is the lowest zoom and the target of
        /// Img_BestSize.
        /// </summary>
        public Double BestScale = Convert.ToDouble(1);
        /// <summary>
        /// This field and the next are written only by CalculateTheFitScale, which shows how they
        /// are derived.
        /// </summary>
        private Double FactScale = Convert.ToDouble(1);//实际是正常大小
        private Double FitScale90 = Convert.ToDouble(1);//实际是正常大小
        /// <summary>
        /// Gate for every display method; it is false while no image is loaded or after a load
        /// failed.
        /// </summary>
        public Boolean isOpenImage = Convert.ToBoolean(false);
        /// <summary>
        /// Last ratio of canvas to image from a load or rotation; when it is below 1 the bitmap is
        /// shrunk by it.
        /// </summary>
        public Double zoomScale = 0.5;

        public OcrModule()   //构造函数
        {
            InitializeComponent();
        }

        /// <summary>
        /// Fills the language box and selects OcrParmObj.OcrLangName. If that name is missing,
        /// it falls back to "English" and writes that back. If "English" is missing too, nothing is
        /// selected and the config stays as it was. Any exception is swallowed.
        /// </summary>
        public void LoadOcrLanguage()
        {
            try
            {
                OcrHelp.fillLanguageComboBox(LanguageCbBox);
                Boolean blflag = false; // 语言类型是否配置上
                for (int i = 0; i < LanguageCbBox.Items.Count; i++)
                {
                    if (LanguageCbBox.Items[i].ToString() == CfgHandle.OcrParmObj.OcrLangName)
                    {
                        blflag = true;
                        LanguageCbBox.SelectedIndex = i;
                        break;
                    }
                }
                if (!blflag)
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
            catch { }
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Format values 0..3 map to doc, xls, txt and pdf; any other value leaves no radio
            // checked. Checking a radio runs its Checked handler, which writes the same value
            // back.
            if (CfgHandle.OcrParmObj.Format == 0)
                DocRadioButton.IsChecked = true;
            else if (CfgHandle.OcrParmObj.Format == 1)
                XlsRadioButton.IsChecked = true;

            if (CfgHandle.OcrParmObj.Format == 2)
                TxtRadioButton.IsChecked = true;

            if (CfgHandle.OcrParmObj.Format == 3)
                PdfRadioButton.IsChecked = true;

            try
            {
                // Same selection as LoadOcrLanguage: the configured name, else English written
                // back to the config, else nothing.
                OcrHelp.fillLanguageComboBox(LanguageCbBox);
                Boolean blflag = false; // 语言类型是否配置上
                for (int i = 0; i < LanguageCbBox.Items.Count; i++)
                {
                    if (LanguageCbBox.Items[i].ToString() == CfgHandle.OcrParmObj.OcrLangName)
                    {
                        blflag = true;
                        LanguageCbBox.SelectedIndex = i;
                        break;
                    }
                }
                if (!blflag)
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
            catch { }
            // Subscribed only after the initial selection, so the filling and selecting above do
            // not run the handler.
            LanguageCbBox.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(LanguageCbBoxChanged);
            isCanDo = true;

            // When the OCR module is active, copies the current selection into the config. With
            // nothing selected the null item makes the handler throw, and ModuleChangeEvent
            // swallows that.
            if (CfgHandle.iModuleType == (int)ModuleType.OCR)
            {
                ModuleChangeEvent();
            }
        }

        private void LanguageCbBoxChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!isCanDo)
            {
                return;
            }
            // Stores the displayed item text as the language name, the same text the loaders
            // compare against.
            CfgHandle.OcrParmObj.OcrLangName = LanguageCbBox.SelectedItem.ToString();
        }

        public void ModuleChangeEvent()
        {
            try
            {
                // Passing null arguments works because the handler reads only the combo box;
                // failures such as an empty selection are ignored.
                LanguageCbBoxChanged(null, null);
            }
            catch (Exception)
            {
            }
        }

        private string GetOcrExportPath()
        {
            // Any Format outside 0..3 keeps the .doc default.
            String extName = ".doc";
            if (CfgHandle.OcrParmObj.Format == 0)
            {
                extName = ".doc";
            }
            else if (CfgHandle.OcrParmObj.Format == 1)
            {
                extName = ".xls";
            }
            else if (CfgHandle.OcrParmObj.Format == 2)
            {
                extName = ".txt";
            }
            else if (CfgHandle.OcrParmObj.Format == 3)
            {
                extName = ".pdf";
            }

            // The name is a 17-digit local timestamp down to milliseconds, so exports started in
            // different milliseconds get different names.
            String tempFileName = DateTime.Now.ToString("yyyyMMddHHmmssfff");
            string sExportFileName = CfgHandle.FolderPath + "\\" + tempFileName + extName;
            return sExportFileName;
        }
        public String ExportOcrFile(MainWindow WIN)
        {
            // The path is built before recognition and returned as is; the method does not check
            // that the file was created.
            String sExportFileName = GetOcrExportPath();
            try
            {
                // Only ticked entries whose file still exists are sent, in list order.
                List<String> slist = new List<String>();
                for (int i = 0; i < WIN.PhotoList.Items.Count; i++)
                {
                    PreviewItem pi = (PreviewItem)WIN.PhotoList.Items[i];
                    if (pi.IsSelect && File.Exists(pi.FilePath))
                    {
                        slist.Add(pi.FilePath);
                    }
                }

                if (slist.Count > 0)
                {
                    String OcrLangNameTem = CfgHandle.OcrParmObj.OcrLangName;
                    // Only this exact combined name is rewritten; any other language string goes
                    // to CameraHelp unchanged.
                    if (OcrLangNameTem == "中文简体,English")
                    {
                        OcrLangNameTem = "English,ChinesePRC";
                    }
                    for (int i = 0; i < slist.Count; i++)
                    {
                        // Files are queued one at a time before the single recognition call below.
                        // The strings are converted with Encoding.Default, which adds no
                        // terminating zero byte.
                        byte[] bytePath = System.Text.Encoding.Default.GetBytes(slist[i]);
                        CameraHelp.OcrAddImageFile(bytePath);
                    }

                    byte[] byteType = System.Text.Encoding.Default.GetBytes(OcrLangNameTem);
                    byte[] byteEexpfile = System.Text.Encoding.Default.GetBytes(sExportFileName); //字符串转为byte[]类型
                    // Starts recognition of all queued files into the export path. The modal
                    // progress dialog that follows blocks this method until it closes.
                    CameraHelp.OcrRecogMultiFile(byteType, byteEexpfile);

                    WIN.iProcessDialogex = new ProcessDialog.ProcessDlg();
                    iProDiaFlag = true;
                    WIN.iProcessDialogex.ShowDialog();
                }
                else
                {
                    // No usable selection: tip 31 is shown and an empty string is returned instead
                    // of a path.
                    MsgDialog msgDialog31 = new MsgDialog(null);
                    msgDialog31.TipsIndex = 31;
                    msgDialog31.ShowDialog();
                    return "";
                }

            }
            catch (Exception)
            {
                // Any failure shows tip 17 and then falls through to return the generated path.
                MsgDialog msgDialog17 = new MsgDialog(null);
                msgDialog17.TipsIndex = 17;
                msgDialog17.ShowDialog();
            }
            return sExportFileName;
        }

        private void DocRadioButton_Checked(object sender, RoutedEventArgs e)
        {
            // Each radio writes its fixed code, the same 0..3 mapping that UserControl_Loaded and
            // GetOcrExportPath use.
            CfgHandle.OcrParmObj.Format = 0;
        }

        private void XlsRadioButton_Checked(object sender, RoutedEventArgs e)
        {
            CfgHandle.OcrParmObj.Format = 1;
        }

        private void TxtRadioButton_Checked(object sender, RoutedEventArgs e)
        {
            CfgHandle.OcrParmObj.Format = 2;
        }

        private void PdfRadioButton_Checked(object sender, RoutedEventArgs e)
        {
            CfgHandle.OcrParmObj.Format = 3;
        }

        public static void StartLoadImgDialog(int TipTypes, Boolean modal, MainWindow WIN)
        {
            // Opens modeless with Show, so the caller keeps running; StopLoadImgDialog closes it
            // through this static field.
            iWaitDialog = new WaitDialog.WaitDialog();//启用WPF gif对话框
            iWaitDialog.Owner = WIN;
            iWaitDialog.Show();
        }

        public static void StopLoadImgDialog()
        {
            // Does nothing when no dialog is open. Clearing the field makes the next Start create
            // a new window, because a closed Window cannot be shown again.
            if (iWaitDialog != null)
            {
                iWaitDialog.Close();
                iWaitDialog = null;
            }
        }

        public void PreviewListImgToPhotoList(MainWindow WIN) // 加载预览项目的图片列表到 图像列表
        {
            try
            {
                // Resets the order counter in CfgHandle and empties the photo list before
                // rebuilding it from both sources.
                CfgHandle.photoOrder = Convert.ToInt32(0);
                WIN.PhotoList.Items.Clear();
                // When both sources are empty the list is simply left cleared.
                if (WIN.PreviewImgList.Items.Count <= 0 && OcrHelp.ocrFileList.Count <= 0)
                {
                    return;
                }
                int itembase = 0;
                // Entries already in ocrFileList come first and are renumbered 1, 2, ... by
                // position. Entries whose file is gone are skipped: they stay in ocrFileList but
                // take no number.
                for (int p = 0; p < OcrHelp.ocrFileList.Count; p++)
                {
                    string filePath = OcrHelp.ocrFileList[p].FilePath;
                    if (System.IO.File.Exists(filePath))
                    {
                        itembase += 1;
                        OcrHelp.ocrFileList[p].Order = Convert.ToString(itembase);
                        WIN.PhotoList.Items.Add(OcrHelp.ocrFileList[p]);
                        WIN.PhotoList.ScrollIntoView(WIN.PhotoList.Items[WIN.PhotoList.Items.Count - 1]);
                    }
                }
                for (int p = 0; p < WIN.PreviewImgList.Items.Count; p++)
                {
                    PreviewItem pi = ((PreviewItem)WIN.PreviewImgList.Items[p]);
                    string filePath = pi.FilePath;
                    if (System.IO.File.Exists(filePath))
                    {
                        // Compares the last three characters case-sensitively, so doc/xls/txt/pdf
                        // results are left out while "FILE.PDF" is kept. A path shorter than three
                        // characters throws, and the catch ends the rebuild.
                        string sendwith = filePath.Substring(filePath.Length - 3, 3);
                        if (sendwith != "doc" && sendwith != "xls" && sendwith != "txt" && sendwith != "pdf")
                        {
                            // A linear search by exact path keeps an image from appearing twice.
                            // New images are added unticked and also recorded in ocrFileList, so
                            // the next rebuild lists them in the first loop.
                            Boolean isSameImg = false;
                            for (int k = 0; k < OcrHelp.ocrFileList.Count; k++)
                            {
                                if (OcrHelp.ocrFileList[k].FilePath == filePath)
                                {
                                    isSameImg = true;
                                    break;
                                }
                            }
                            if (!isSameImg)
                            {
                                itembase += 1;
                                pi.Order = Convert.ToString(itembase);
                                pi.IsSelect = false;
                                WIN.PhotoList.Items.Add(pi);
                                WIN.PhotoList.ScrollIntoView(WIN.PhotoList.Items[WIN.PhotoList.Items.Count - 1]);
                                OcrHelp.ocrFileList.Add(pi);
                            }
                        }
                    }

                }
                // In the OCR module the first listed image is opened in the preview.
                if (WIN.PhotoList.Items.Count > 0 && CfgHandle.iModuleType == (int)ModuleType.OCR)
                {
                    PreviewItem pi = ((PreviewItem)WIN.PhotoList.Items[0]);
                    String filePath = pi.FilePath;
                    if (System.IO.File.Exists(filePath))
                    {
                        toOpenImageAndShow(filePath, WIN);
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        /**
         * set window /global position
         */
        public void Img_SetPosition(MainWindow WIN)
        {
            if (!isOpenImage)
            {
                return;
            }
            // Copies the stored layout onto ImgPreview without recomputing it; callers update the
            // fields first.
            WIN.ImgPreview.SetValue(Canvas.LeftProperty, this.pImgShowStartX);
            WIN.ImgPreview.SetValue(Canvas.TopProperty, this.pImgShowStartY);
            WIN.ImgPreview.SetValue(Canvas.WidthProperty, this.pImgShowWidth);
            WIN.ImgPreview.SetValue(Canvas.HeightProperty, this.pImgShowHeight);
        }
        /**
         * set suitable size
         */
        public void Img_SuitableSize(MainWindow WIN)
        {//适合窗口大小
            if (!isOpenImage)
            {
                return;
            }
            // Compares width-to-height ratios: if the canvas is relatively wider, height limits
            // the fit, otherwise width does. E.g. canvas 800x600 (1.33) and bitmap 400x400 (1.0)
            // give height 600, width 600 and scale 1.5.
            Double canvasWith = WIN.CamCanvas.ActualWidth;
            Double canvasHeight = WIN.CamCanvas.ActualHeight;
            Double canvasScale = canvasWith / canvasHeight;
            Double sealScale = BmpWidth / BmpHeight;
            if (canvasScale > sealScale)
            {
                this.pImgShowHeight = canvasHeight;
                this.pImgShowWidth = canvasHeight * BmpWidth / BmpHeight;
                this.pImgShowScale = canvasHeight / BmpHeight;
            }
            else
            {
                this.pImgShowWidth = canvasWith;
                this.pImgShowHeight = canvasWith * BmpHeight / BmpWidth;
                this.pImgShowScale = canvasWith / BmpWidth;
            }
            // Kept as the fit scale so zooming out stops here and Img_BestSize can return to it.
            this.BestScale = this.pImgShowScale;
        }
        /**
         * display center
         */
        public void Img_DisplayCenter(MainWindow WIN)
        {
            if (!isOpenImage)
            {
                return;
            }
            //scale is best
            Double canvasWith = WIN.CamCanvas.ActualWidth;
            Double canvasHeight = WIN.CamCanvas.ActualHeight;
            // Centres using the current size. When the image is larger than the canvas the offsets
            // go negative and it overflows equally on both sides.
            this.pImgShowStartX = (canvasWith - this.pImgShowWidth) / 2;
            this.pImgShowStartY = (canvasHeight - this.pImgShowHeight) / 2;

            WIN.ImgPreview.SetValue(Canvas.LeftProperty, this.pImgShowStartX);
            WIN.ImgPreview.SetValue(Canvas.TopProperty, this.pImgShowStartY);
            WIN.ImgPreview.SetValue(Canvas.WidthProperty, this.pImgShowWidth);
            WIN.ImgPreview.SetValue(Canvas.HeightProperty, this.pImgShowHeight);
        }
        /**
        * set rotateleft
        */
        public void Img_RotateLeft(MainWindow WIN)
        {
            try
            {
                if (!isOpenImage)
                {
                    return;
                }
                if (!System.IO.File.Exists(openImgPath))
                {
                    return;
                }
                // Releases the current bitmap before the file is decoded again.
                WIN.ImgPreview.Source = null;
                GC.Collect();
                // FileShare.ReadWrite lets the file open even while another handle has it open for
                // writing.
                using (System.IO.Stream sourceStream = System.IO.File.Open(openImgPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    System.Drawing.Image img = CfgHandle.CopyImageFromStream(sourceStream);
                    sourceStream.Close();

                    // Left is one quarter turn counter-clockwise: the angle steps down, wrapping
                    // from 0 to 3, and 3 is applied as a 270° clockwise GDI+ rotation. Angle 0
                    // leaves the freshly read image unrotated.
                    ImgAngle = ImgAngle - 1;
                    if (ImgAngle < 0)
                    {
                        ImgAngle = 3;
                    }
                    if (ImgAngle == 1)
                    {
                        img.RotateFlip(RotateFlipType.Rotate90FlipNone);
                    }
                    else if (ImgAngle == 2)
                    {
                        img.RotateFlip(RotateFlipType.Rotate180FlipNone);
                    }
                    else if (ImgAngle == 3)
                    {
                        img.RotateFlip(RotateFlipType.Rotate270FlipNone);
                    }

                    // Fits the rotated image to the canvas but never enlarges it. E.g. 2000x1000
                    // on an 800x600 canvas gives rateX 0.4, rateY 0.6, zoomScale 0.4 and a 800x400
                    // bitmap.
                    Double canvasWith = WIN.CamCanvas.ActualWidth;
                    Double canvasHeight = WIN.CamCanvas.ActualHeight;
                    Double rateX = canvasWith / img.Width;
                    Double rateY = canvasHeight / img.Height;
                    this.zoomScale = Math.Min(rateX, rateY);

                    int bmpWidth = img.Width;
                    int bmpHeight = img.Height;
                    if (this.zoomScale < 1)
                    {
                        bmpWidth = Convert.ToInt32(Math.Round(img.Width * this.zoomScale));
                        bmpHeight = Convert.ToInt32(Math.Round(img.Height * this.zoomScale));
                    }

                    Bitmap bmp = new Bitmap(img, bmpWidth, bmpHeight);

                    // GetHbitmap creates a GDI bitmap handle whose pixels WPF copies into
                    // bitmapSource. DeleteObject then frees the handle, which the garbage
                    // collector does not do. Freeze makes the source read-only and usable from
                    // other threads.
                    IntPtr hbitmap = bmp.GetHbitmap();
                    BitmapSource bitmapSource = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(hbitmap, IntPtr.Zero, Int32Rect.Empty, System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                    bitmapSource.Freeze();
                    CfgHandle.DeleteObject(hbitmap);
                    img.Dispose();
                    bmp.Dispose();
                    WIN.ImgPreview.Source = bitmapSource;
                    GC.Collect();
                    // The stored size now describes the rotated, scaled bitmap, so fit, centre and
                    // scale helpers are recomputed; any earlier zoom is reset to the fit.
                    this.BmpWidth = bmpWidth;
                    this.BmpHeight = bmpHeight;
                    this.isOpenImage = true;
                    Img_SuitableSize(WIN);
                    Img_DisplayCenter(WIN);
                    CalculateTheFitScale((int)this.BmpWidth, (int)this.BmpHeight);
                }
            }
            catch (Exception)
            {
            }
        }

        /**
       * set rotateright
       */
        public void Img_RotateRight(MainWindow WIN)
        {
            try
            {
                if (!isOpenImage)
                {
                    return;
                }
                if (!System.IO.File.Exists(openImgPath))
                {
                    return;
                }
                WIN.ImgPreview.Source = null;
                GC.Collect();

                using (System.IO.Stream sourceStream = System.IO.File.Open(openImgPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    System.Drawing.Image img = CfgHandle.CopyImageFromStream(sourceStream);
                    sourceStream.Close();
                    // Right steps the angle up, wrapping from 3 to 0. Each value is applied to the
                    // unrotated file as 0, 90, 180 or 270 degrees clockwise.
                    ImgAngle = ImgAngle + 1;
                    if (ImgAngle > 3)
                    {
                        ImgAngle = 0;
                    }
                    if (ImgAngle == 1)
                    {
                        img.RotateFlip(RotateFlipType.Rotate90FlipNone);
                    }
                    else if (ImgAngle == 2)
                    {
                        img.RotateFlip(RotateFlipType.Rotate180FlipNone);
                    }
                    else if (ImgAngle == 3)
                    {
                        img.RotateFlip(RotateFlipType.Rotate270FlipNone);
                    }

                    // Same fit-to-canvas downscale and GDI handle release as Img_RotateLeft.
                    Double canvasWith = WIN.CamCanvas.ActualWidth;
                    Double canvasHeight = WIN.CamCanvas.ActualHeight;
                    Double rateX = canvasWith / img.Width;
                    Double rateY = canvasHeight / img.Height;
                    this.zoomScale = Math.Min(rateX, rateY);

                    int bmpWidth = img.Width;
                    int bmpHeight = img.Height;
                    if (this.zoomScale < 1)
                    {
                        bmpWidth = Convert.ToInt32(Math.Round(img.Width * this.zoomScale));
                        bmpHeight = Convert.ToInt32(Math.Round(img.Height * this.zoomScale));
                    }
                    Bitmap bmp = new Bitmap(img, bmpWidth, bmpHeight);

                    IntPtr hbitmap = bmp.GetHbitmap();
                    BitmapSource bitmapSource = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(hbitmap, IntPtr.Zero, Int32Rect.Empty, System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                    bitmapSource.Freeze();
                    CfgHandle.DeleteObject(hbitmap);
                    img.Dispose();
                    bmp.Dispose();
                    WIN.ImgPreview.Source = bitmapSource;
                    GC.Collect();
                    this.BmpWidth = bmpWidth;
                    this.BmpHeight = bmpHeight;
                    this.isOpenImage = true;
                    Img_SuitableSize(WIN);
                    Img_DisplayCenter(WIN);
                    CalculateTheFitScale((int)this.BmpWidth, (int)this.BmpHeight);
                }
            }
            catch (Exception)
            {
            }

        }
        /**
       * zoom
       */
        public void Img_Zoom(MainWindow WIN)
        {
            if (!isOpenImage)
            {
                return;
            }
            // Zooms about the current centre of the shown image. E.g. top-left 100,50 with size
            // 400x300 has centre 300,200; with a 400x300 bitmap and scale 1.02 the size becomes
            // 408x306 and the top-left 296,197.
            Double pcenterx = this.pImgShowStartX + this.pImgShowWidth / 2;
            Double pcentery = this.pImgShowStartY + this.pImgShowHeight / 2;
            Double Bmp_width = this.BmpWidth;
            Double Bmp_height = this.BmpHeight;
            this.pImgShowWidth = Bmp_width * this.pImgShowScale;
            this.pImgShowHeight = Bmp_height * this.pImgShowScale;

            this.pImgShowStartX = pcenterx - this.pImgShowWidth / 2;
            this.pImgShowStartY = pcentery - this.pImgShowHeight / 2;

            Img_SetPosition(WIN);//重新设置image画布大小与位置 display
        }
        /**
         * zoom in
         */
        public void Img_ZoomIn(MainWindow WIN)
        {
            if (!isOpenImage)
            {
                return;
            }
            // Each step adds 0.02 display units per bitmap pixel, up to 6.
            this.pImgShowScale += 0.02;
            if (this.pImgShowScale > 6)
            {
                this.pImgShowScale = 6;
            }
            Img_Zoom(WIN);
        }
        /**
       * zoom out
       */
        public void Img_ZoomOut(MainWindow WIN)
        {
            if (!isOpenImage)
            {
                return;
            }
            this.pImgShowScale -= 0.02;
            // Cannot go below the fit scale, so the image never shrinks past its canvas fit.
            if (this.pImgShowScale < this.BestScale)
            {
                this.pImgShowScale = this.BestScale;
            }
            Img_Zoom(WIN);
        }
        /** 
         * display best
         */
        public void Img_BestSize(MainWindow WIN)
        {//最佳尺寸
            if (!isOpenImage)
            {
                return;
            }
            // Resets the scale to the fit, then recentres, because zooming alone keeps the old
            // centre.
            this.pImgShowScale = this.BestScale;
            Img_Zoom(WIN);
            Img_DisplayCenter(WIN);
        }

        /**
         * display true
         */
        public void Img_TrueSize(MainWindow WIN)
        {//真实大小
            if (!isOpenImage)
            {
                return;
            }
            // A scale of 1 is one display unit per pixel of the shown bitmap, which may already be
            // downscaled from the file. The centre is kept, not reset.
            this.pImgShowScale = 1;
            Img_Zoom(WIN);
        }
        public void CalculateTheFitScale(int pw, int ph)
        {
            // Fits into the current display size, not the canvas. After Img_SuitableSize that size
            // already has the bitmap's aspect ratio.
            Double showImageNormalWidth = 640; //实际是正常大小
            Double showImageNormalHeight = 640; //实际是正常大小
            //图片画布大小
            Double canvasWith = this.pImgShowWidth;
            Double canvasHeight = this.pImgShowHeight;

            Double bitmapScale = Convert.ToDouble(pw) / Convert.ToDouble(ph);
            Double testScale = canvasWith / canvasHeight;
            // Computes the width of pw x ph fitted into that area; FactScale is bitmap pixels per
            // display unit. E.g. pw 800 and ph 400 shown at 800x400: both ratios are 2, the else
            // branch gives width 800, and FactScale is 1.
            if (bitmapScale < testScale)
            {
                showImageNormalWidth = canvasHeight * pw / ph;
            }
            else
            {
                showImageNormalWidth = canvasWith;
            }

            this.FactScale = pw / showImageNormalWidth;

            /*根据点击翻转90度图片算出正常大小宽高  
             */
            bitmapScale = Convert.ToDouble(ph) / Convert.ToDouble(pw);
            // Repeats the fit for the bitmap turned 90 degrees (aspect ph/pw) to get its fitted
            // height; FitScale90 is that height over the unrotated fitted width. In the same
            // example 0.5 < 2, so the height is 400 and FitScale90 is 0.5.
            testScale = canvasWith / canvasHeight;
            if (bitmapScale < testScale)
            {
                showImageNormalHeight = canvasHeight;
            }
            else
            {
                showImageNormalHeight = canvasWith * ph / pw;
            }
            this.FitScale90 = showImageNormalHeight / showImageNormalWidth;
        }

        private static BitmapImage BitmapToBitmapImage(System.Drawing.Bitmap bitmap)
        {
            // Round-trips through PNG in memory. CacheOption OnLoad makes EndInit decode the whole
            // stream, so the BitmapImage stays valid after the using block disposes the stream.
            BitmapImage bi = new BitmapImage();
            using (MemoryStream ms = new MemoryStream())
            {
                bitmap.Save(ms, System.Drawing.Imaging.ImageFormat.Png);

                bi.BeginInit();
                bi.StreamSource = ms;
                bi.CacheOption = BitmapCacheOption.OnLoad;
                bi.EndInit();
                bi.Freeze();
            }
            return bi;
        }

        /**
        * set image file to preview
        */
        public void toOpenImageAndShow(String ImgPath, MainWindow WIN)
        {//用在预览区域点击图片文件打开预览到画布
            // Only these five module types show a preview; the others return before any state
            // changes.
            if (CfgHandle.iModuleType != (int)ModuleType.OCR && CfgHandle.iModuleType != (int)ModuleType.OCRText && CfgHandle.iModuleType != (int)ModuleType.DocumentConvert && CfgHandle.iModuleType != (int)ModuleType.AiPic && CfgHandle.iModuleType != (int)ModuleType.Contract)
            {
                return;
            }
            // The path is stored before the PDF check, so for a PDF openImgPath changes while the
            // previous image and isOpenImage stay as they were.
            this.openImgPath = ImgPath;
            // Tests the last three characters and matches only all-lower or all-upper "pdf". A
            // path shorter than three characters throws here, outside the try.
            string sendwith = ImgPath.Substring(ImgPath.Length - 3, 3);
            if (sendwith == "pdf" || sendwith == "PDF")
            {
                return;
            }
            // Cleared before loading, so if the load fails every display method stays disabled.
            this.isOpenImage = false;
            this.ImgAngle = 0;
            WIN.ImgPreview.Source = null;
            GC.Collect();
            try
            {

                using (System.IO.Stream sourceStream = System.IO.File.Open(ImgPath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    System.Drawing.Image img = CfgHandle.CopyImageFromStream(sourceStream);
                    sourceStream.Close();

                    Boolean needChangeFile = false;
                    int sealWidth = 0;
                    int sealHeight = 0;

                    // Images above 3672x2756 in either orientation are reduced. The width becomes
                    // 3672 (landscape or square) or 2756 (portrait), the height follows in
                    // proportion, and both are rounded down to a multiple of 4. E.g. 6000x4500
                    // becomes 3672x2754, then 3672x2752.
                    if ((img.Width > 3672 && img.Height > 2756) || (img.Width > 2756 && img.Height > 3672))
                    {
                        sealWidth = 3672;
                        if (img.Width < img.Height)
                        {
                            sealWidth = 2756;
                        }
                        sealHeight = (sealWidth * img.Height) / (img.Width);

                        sealWidth = (sealWidth / 4) * 4;
                        sealHeight = (sealHeight / 4) * 4;
                        //保存图片
                        Bitmap bmp = new Bitmap(sealWidth, sealHeight);
                        Graphics g = Graphics.FromImage(bmp);
                        g.DrawImage(img, 0, 0, sealWidth, sealHeight);
                        g.Dispose();
                        // The reduced copy is written as JPEG under a fixed temp name, replacing
                        // any earlier one. openImgPath then points at it, so later rotations read
                        // the reduced file.
                        String tempPath = CfgHandle.TempFolderPath + "\\tempseal.jpg";
                        if (File.Exists(tempPath))
                        {
                            File.Delete(tempPath);
                        }
                        bmp.Save(tempPath, ImageFormat.Jpeg);
                        this.openImgPath = tempPath;
                        bmp.Dispose();
                        img.Dispose();
                        needChangeFile = true;
                    }
                    if (needChangeFile)
                    {
                        // Reopens the saved JPEG so the rest of the method works on the reduced
                        // image; the earlier image was already disposed.
                        System.IO.Stream openStream = System.IO.File.Open(this.openImgPath, FileMode.Open);
                        img = CfgHandle.CopyImageFromStream(openStream);
                        openStream.Close();
                    }

                    // Same fit-to-canvas downscale as the rotate methods: it only shrinks, using
                    // the smaller of the two canvas ratios.
                    Double canvasWith = WIN.CamCanvas.ActualWidth;
                    Double canvasHeight = WIN.CamCanvas.ActualHeight;
                    Double rateX = canvasWith / img.Width;
                    Double rateY = canvasHeight / img.Height;
                    this.zoomScale = Math.Min(rateX, rateY);

                    int bmpWidth = img.Width;
                    int bmpHeight = img.Height;
                    if (this.zoomScale < 1)
                    {
                        bmpWidth = Convert.ToInt32(Math.Round(img.Width * this.zoomScale));
                        bmpHeight = Convert.ToInt32(Math.Round(img.Height * this.zoomScale));
                    }
                    Bitmap bmp2 = new Bitmap(img, bmpWidth, bmpHeight);

                    IntPtr hbitmap = bmp2.GetHbitmap();
                    BitmapSource bitmapSource = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(hbitmap, IntPtr.Zero, Int32Rect.Empty, System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                    bitmapSource.Freeze();
                    CfgHandle.DeleteObject(hbitmap);
                    img.Dispose();
                    bmp2.Dispose();
                    WIN.ImgPreview.Source = bitmapSource;
                    GC.Collect();

                    // Order matters: CalculateTheFitScale reads the display size that
                    // Img_SuitableSize has just set.
                    this.BmpWidth = bmpWidth;
                    this.BmpHeight = bmpHeight;
                    this.isOpenImage = true;
                    Img_SuitableSize(WIN);
                    Img_DisplayCenter(WIN);
                    CalculateTheFitScale((int)this.BmpWidth, (int)this.BmpHeight);
                    // In the contract module a loaded image disables the cut type choice.
                    if (CfgHandle.iModuleType == (int)ModuleType.Contract)
                    {
                        WIN.ContractMod.CutTypeCbBox.IsEnabled = false;
                    }

                }
            }
            catch (Exception mse)
            {
                // Any load error is shown with the exception message, and isOpenImage stays false.
                MsgDialog msdlg = new MsgDialog(null);
                msdlg.CustomMessage = mse.Message + "无法预览";
                msdlg.ShowDialog();
            }
        }

        public void OcrImageSizeChange(MainWindow WIN)
        {
            // Refits and recentres on resize, which discards any zoom the user set.
            if (isOpenImage) //展示的OCR图片大小随窗体尺寸变化而变化
            {
                Img_SuitableSize(WIN);
                Img_DisplayCenter(WIN);
            }
        }
    }
}
