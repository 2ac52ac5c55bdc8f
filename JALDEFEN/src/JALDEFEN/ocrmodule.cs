/*
 * Drives the OCR panel: it keeps the output format and recognition language in
 * CfgHandle.OcrParmObj, builds the photo list from the shared OcrHelp.ocrFileList plus the preview
 * list, and shows one image at a time on WIN.CamCanvas. Opening an image loads it with
 * System.Drawing, shrinks it to fit the canvas, turns it into a frozen WPF BitmapSource and
 * records its size in BmpWidth/BmpHeight; Img_SuitableSize then derives the fit scale and
 * Img_DisplayCenter centres it. Zoom, rotation and resize handlers all work from the shared fields
 * pImgShowStartX/Y, pImgShowWidth/Height and pImgShowScale, push them to WIN.ImgPreview, and
 * return at once while isOpenImage is false. Export sends the selected existing files and the
 * language to CameraHelp as bytes in the system default encoding, then shows a modal progress
 * dialog.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Drawing.Imaging;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Windows.Media;
using JALDEFEN.ProcessDialog;
using System.Drawing;
using System.Data.OleDb;
using System.Data;
using System.IO;
using JALDEFEN.Msgbox;
using JALDEFEN.WaitDialog;


namespace JALDEFEN
{
    /// <summary>
    /// OcrModule.xaml 的交互逻辑
    /// </summary>
    public partial class OcrModule : UserControl
    {
        public OcrModule()
        {
            InitializeComponent();                    
        }

        #region OCR参数属性

        /// <summary>
        /// Top-left corner of the shown image on the canvas, in canvas units; Img_DisplayCenter
        /// sets it and Img_Zoom moves it so the image centre stays put.
        /// </summary>
        public double pImgShowStartX = 0;
        public double pImgShowStartY = 0;
        /// <summary>
        /// Absolute orientation of the preview in quarter turns clockwise, kept in 0..3; the rotate
        /// methods re-read openImgPath and apply this whole angle each time, rather than adding one
        /// turn to the current preview.
        /// </summary>
        public int ImgAngle = 0;
       
        /// <summary>
        /// File the preview was built from; for very large images toOpenImageAndShow points it at
        /// the downscaled temp copy, so later rotations read that copy.
        /// </summary>
        public String openImgPath = "";
        /// <summary>
        /// Stays false until UserControl_Loaded has filled the language box, so
        /// LanguageCbBoxChanged ignores any selection made before then.
        /// </summary>
        private Boolean isCanDo;
        public double pImgShowWidth = 640.0;   //OCR画布宽度
        public double pImgShowHeight = 480.0;  //OCR画布高度
        /// <summary>
        /// Canvas units per preview-bitmap pixel; the starting 50.0 is replaced by Img_SuitableSize
        /// once an image is open.
        /// </summary>
        public double pImgShowScale = 50.0;//OCR图片缩放比例
        public static Boolean iProDiaFlag; //进度框显示标记
        /// <summary>
        /// Pixel size of the preview bitmap after any shrink-to-canvas step, not of the file on
        /// disk.
        /// </summary>
        private double BmpWidth = 0;
        private double BmpHeight = 0;
        /// <summary>
        /// Static so StopLoadImgDialog can close whichever dialog StartLoadImgDialog opened last.
        /// </summary>
        private static WaitDialog.WaitDialog iWaitDialog;
        /// <summary>
        /// Scale at which the image just fits the canvas; Img_ZoomOut never goes below it and
        /// Img_BestSize returns to it.
        /// </summary>
        public double BestScale = 1.0;
        private double FactScale = 1.0;
        private double FitScale90 = 1.0;
        public Boolean isOpenImage = false;
        /// <summary>
        /// Smaller of canvas/image width and height ratios from the last load or rotation; below 1
        /// it is the factor used to shrink the bitmap.
        /// </summary>
        public double zoomScale = 0.5;
    
        #endregion

        #region OCR语言

        /// <summary>
        /// 加载OCR识别语言
        /// </summary>
        public void LoadOcrLanguage()
        {
            try
            {
                // The box is refilled, then the saved name is looked up by its text; if it is
                // missing, "English" is selected and also written back to the config; if neither
                // is present, the selection is left as the fill made it. Any exception is
                // swallowed.
                OcrHelp.fillLanguageComboBox(LanguageCbBox);
                #region 只刷新，不改变已保存的识别语言
                Boolean flag = false;
                for (int i = 0; i < LanguageCbBox.Items.Count; i++)
                {
                    if (LanguageCbBox.Items[i].ToString() == CfgHandle.OcrParmObj.OcrLangName)
                    {
                        flag = true;
                        LanguageCbBox.SelectedIndex = i;
                        break;
                    }
                }
                //找不到
                if (!flag)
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
                #endregion
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// OcrModule控件加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            #region 初始化识别格式
            // Maps the saved format 0..3 to Doc, Xls, Txt and Pdf; any other value leaves every
            // radio button unchecked.
            if (CfgHandle.OcrParmObj.Format == 0)
            {
                DocRadioButton.IsChecked = true;
            }
            else if (CfgHandle.OcrParmObj.Format == 1)
            {
                XlsRadioButton.IsChecked = true;
            }
            if (CfgHandle.OcrParmObj.Format == 2)
            {
                TxtRadioButton.IsChecked = true;
            }
            if (CfgHandle.OcrParmObj.Format == 3)
            {
                PdfRadioButton.IsChecked = true;
            }
            #endregion
            #region 初始化识别语言
            try
            {
                // Same lookup as LoadOcrLanguage: keep the saved language if the refilled box
                // still lists it, otherwise fall back to "English".
                OcrHelp.fillLanguageComboBox(LanguageCbBox);
                #region 只刷新，不改变已保存的识别语言
                Boolean flag = false;
                for (int i = 0; i < LanguageCbBox.Items.Count; i++)
                {
                    if (LanguageCbBox.Items[i].ToString() == CfgHandle.OcrParmObj.OcrLangName)
                    {
                        flag = true;
                        LanguageCbBox.SelectedIndex = i;
                        break;
                    }
                }
                //找不到
                if (!flag)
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
                #endregion
            }
            catch (Exception)
            {
            }
            #endregion
            // Attached only after the initial selection, so setting SelectedIndex above never
            // reaches LanguageCbBoxChanged.
            this.LanguageCbBox.SelectionChanged += new SelectionChangedEventHandler(LanguageCbBoxChanged);
            isCanDo = true;
            // When the control loads while OCR is the active module, the selection just made is
            // copied to the config straight away.
            if (CfgHandle.iModuleType == (int)ModuleType.OCR)
            {
                ModuleChangeEvent();
            }
        }

        /// <summary>
        /// OCR识别语言改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LanguageCbBoxChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!isCanDo)
            {
                return;
            }
            // Null sender and args are fine here because only the combo box itself is read; if
            // nothing is selected, SelectedItem is null and ToString throws.
            CfgHandle.OcrParmObj.OcrLangName = this.LanguageCbBox.SelectedItem.ToString();
          
        }

        /// <summary>
        /// 切换到该模块
        /// </summary>
        public void ModuleChangeEvent()
        {
            try
            {
                // Reuses the change handler to store the current combo selection; the catch
                // absorbs the exception thrown when no item is selected.
                LanguageCbBoxChanged(null, null);
            }
            catch (Exception)
            {
            }
        }

        #endregion

        #region 获取OCR保存文件名称

        /// <summary>
        /// 获取OCR保存三级目录
        /// </summary>
        /// <returns></returns>
        private string GetOcrExportPath()
        {
            // Formats 0..3 give .doc, .xls, .txt and .pdf; any other value keeps the .doc default.
            string format = ".doc";
            if (CfgHandle.OcrParmObj.Format == 0)
            {
                format = ".doc";
            }
            else if (CfgHandle.OcrParmObj.Format == 1)
            {
                format = ".xls";
            }
            else if (CfgHandle.OcrParmObj.Format == 2)
            {
                format = ".txt";
            }
            else if (CfgHandle.OcrParmObj.Format == 3)
            {
                format = ".pdf";
            }          
            // A 17-digit stamp from year down to milliseconds, so two exports only share a name if
            // made within the same millisecond.
            String dtAsFileName = DateTime.Now.ToString("yyyyMMddHHmmssfff");
            string OcrExportPath = CfgHandle.FolderPath + "\\" + dtAsFileName + format;
            return OcrExportPath;
        }

        #endregion

        #region 识别文字相关

        /// <summary>
        /// 导出识别文件
        /// </summary>
        public string ExportOcrFile(MainWindow WIN)
        {           
            // The target path is fixed before recognition starts; it is returned even when the try
            // block fails, and "" only when no file is selected.
            string result = GetOcrExportPath();
            try
            {
                List<String> pathlist = new List<String>();
                // Only items ticked in the photo list whose file still exists are sent, in list
                // order.
                for (int i = 0; i < WIN.PhotoList.Items.Count; i++)
                {
                    PreviewItem preitem = (PreviewItem)WIN.PhotoList.Items[i];
                    if (preitem.IsSelect)
                    {
                        string ImgPath = preitem.FilePath;
                        if (File.Exists(ImgPath))
                        {
                            pathlist.Add(ImgPath);
                        }
                    }
                }
                if (pathlist.Count > 0)
                {
                    string lan = CfgHandle.OcrParmObj.OcrLangName;
                    // This one combined name is rewritten to the form passed to the recogniser;
                    // every other language name is passed through unchanged.
                    if (lan == "中文简体,English")
                    {
                        lan = "English,ChinesePRC";
                    }
                    for (int i = 0; i < pathlist.Count; i++)
                    {
                        // Paths are queued one by one as bytes in the system default encoding
                        // before the single recognition call.
                        byte[] specialpath = System.Text.Encoding.Default.GetBytes(pathlist[i]);
                        CameraHelp.OcrAddImageFile(specialpath);
                    }
                    byte[] ss = System.Text.Encoding.Default.GetBytes(lan);
                    byte[] ss2 = System.Text.Encoding.Default.GetBytes(result);
                    // Takes the language and the output path as encoded bytes; recognition covers
                    // every file queued above.
                    CameraHelp.OcrRecogMultiFile(ss, ss2);
                    WIN.iProcessDialogex = new ProcessDlg();
                    // Set before the modal progress dialog opens, which blocks here until that
                    // dialog is closed.
                    iProDiaFlag = true;
                    WIN.iProcessDialogex.ShowDialog();
                }
                else
                {
                    MsgDialog msg = new MsgDialog();
                    // Tip 26 is shown when nothing usable is selected; tip 12 below is shown for
                    // any exception.
                    msg.TipsIndex = 26;
                    msg.ShowDialog();
                    return "";
                }
            }
            catch (Exception)
            {
                MsgDialog msg = new MsgDialog();
                msg.TipsIndex = 12;
                msg.ShowDialog();
            }
       

            return result;
        }

        #region OCR识别格式选择事件

        private void DocRadioButton_Checked(object sender, RoutedEventArgs e)
        {
            CfgHandle.OcrParmObj.Format = 0; //Doc
        }

        private void XlsRadioButton_Checked(object sender, RoutedEventArgs e)
        {
            CfgHandle.OcrParmObj.Format = 1;//Excel
        }

        private void TxtRadioButton_Checked(object sender, RoutedEventArgs e)
        {
            CfgHandle.OcrParmObj.Format = 2;//Txt
        }

        private void PdfRadioButton_Checked(object sender, RoutedEventArgs e)
        {
            CfgHandle.OcrParmObj.Format = 3;//Pdf
        }

        #endregion

        #endregion

        #region 读取OCR图片列表

        /// <summary>
        /// 开始加载等待界面
        /// </summary>
        /// <param name="TipTypes"></param>
        /// <param name="modal"></param>
        /// <param name="WIN"></param>
        public static void StartLoadImgDialog(int TipTypes, bool modal, MainWindow WIN)
        {
            // Shown modeless and owned by WIN, so this call returns at once; the previous dialog,
            // if any, is replaced in the static field without being closed.
            iWaitDialog = new WaitDialog.WaitDialog();
            iWaitDialog.Owner = WIN;
            iWaitDialog.Show();

        }

        /// <summary>
        /// 关闭加载等待界面
        /// </summary>
        public static void StopLoadImgDialog()
        {
            // Safe to call when no wait dialog is open; clearing the field lets a later Start open
            // a fresh one.
            if (iWaitDialog != null)
            {
                iWaitDialog.Close();
                iWaitDialog = null;
            }
        }

        


        /// <summary>
        /// 显示预览框选中列表图片到Ocr列表上
        /// </summary>
        public void PreviewListImgToPhotoList(MainWindow WIN)
        {
            try
            {
                // The list is rebuilt from scratch: first every remembered OCR file that still
                // exists, then new preview images, numbered 1, 2, 3... in that order.
                CfgHandle.photoOrder = 0;
                WIN.PhotoList.Items.Clear();
                // Returns with an empty list only when both sources are empty.
                if (WIN.PreviewImgList.Items.Count <= 0 && OcrHelp.ocrFileList.Count <= 0)
                {
                    return;
                }
                int iIndex = 0;
                for (int i = 0; i < OcrHelp.ocrFileList.Count; i++)
                {
                    string ImgPath = OcrHelp.ocrFileList[i].FilePath;
                    if (File.Exists(ImgPath))
                    {
                        iIndex++;
                        // Order is renumbered on each rebuild; remembered files that no longer
                        // exist stay in ocrFileList but are skipped and take no number.
                        OcrHelp.ocrFileList[i].Order = Convert.ToString(iIndex);
                        WIN.PhotoList.Items.Add(OcrHelp.ocrFileList[i]);
                        WIN.PhotoList.ScrollIntoView(WIN.PhotoList.Items[WIN.PhotoList.Items.Count - 1]);
                    }
                }
                for (int i = 0; i < WIN.PreviewImgList.Items.Count; i++)//Preview控件遍历
                {
                    PreviewItem preitem = (PreviewItem)WIN.PreviewImgList.Items[i];
                    string ImgPath = preitem.FilePath;
                    if (File.Exists(ImgPath))
                    {
                        // Last three characters only, compared case-sensitively, so lowercase doc,
                        // xls, txt and pdf outputs are kept out of the list.
                        string ext = ImgPath.Substring(ImgPath.Length - 3, 3);
                        if (ext != "doc" && ext != "xls" && ext != "txt" && ext != "pdf")
                        {
                            bool addFlag = false;
                            // Skips images already in ocrFileList by exact path, so one file never
                            // appears twice; e.g. remembered a.jpg plus preview a.jpg and c.jpg
                            // gives a.jpg (1), c.jpg (2).
                            for (int j = 0; j < OcrHelp.ocrFileList.Count; j++)
                            {
                                if (OcrHelp.ocrFileList[j].FilePath == ImgPath)
                                {
                                    addFlag = true;
                                    break;
                                }
                            }
                            if (!addFlag)
                            {
                                iIndex++;
                                preitem.Order = Convert.ToString(iIndex);
                                // New entries start unticked and are also added to ocrFileList, so
                                // they survive the next rebuild.
                                preitem.IsSelect = false;
                                WIN.PhotoList.Items.Add(preitem);
                                WIN.PhotoList.ScrollIntoView(WIN.PhotoList.Items[WIN.PhotoList.Items.Count - 1]);
                                OcrHelp.ocrFileList.Add(preitem);
                            }
                        }
                    }
                }
                // Opens the first entry in the preview area, but only while the OCR module is
                // active.
                if (WIN.PhotoList.Items.Count > 0 && CfgHandle.iModuleType == (int)ModuleType.OCR)//自动选中第一张图片
                {
                    PreviewItem preitem = (PreviewItem)WIN.PhotoList.Items[0];
                    string ImgPath = preitem.FilePath;
                    if (File.Exists(ImgPath))
                    {
                        toOpenImageAndShow(ImgPath,WIN);
                    }
                }
            }         
            catch (Exception)
            {
            }
        }

        #endregion

        #region 图片预览

        #region 图片处理

        /// <summary>
        /// Applies the stored position and size to the preview element without recomputing them.
        /// </summary>
        public void Img_SetPosition(MainWindow WIN)
        {
            if (!isOpenImage)
            {
                return;
            }
            WIN.ImgPreview.SetValue(Canvas.LeftProperty, pImgShowStartX);
            WIN.ImgPreview.SetValue(Canvas.TopProperty, pImgShowStartY);
            WIN.ImgPreview.SetValue(FrameworkElement.WidthProperty, pImgShowWidth);
            WIN.ImgPreview.SetValue(FrameworkElement.HeightProperty, pImgShowHeight);
        }

        public void Img_SuitableSize(MainWindow WIN)
        {
            if (!isOpenImage)
            {
                return;
            }
            // Fits the whole bitmap inside the canvas keeping its aspect ratio: if the canvas is
            // relatively wider, height is the limit, else width. Example: canvas 800x600, bitmap
            // 800x500 gives ratios 1.33 and 1.6, so width 800, height 500, scale 1.0.
            double width = WIN.CamCanvas.ActualWidth;
            double height = WIN.CamCanvas.ActualHeight;
            double rateWH = width / height;
            double rateWH1 = BmpWidth / BmpHeight;
            if (rateWH > rateWH1)
            {
                pImgShowHeight = height;
                pImgShowWidth = height * BmpWidth / BmpHeight;
                pImgShowScale = height / BmpHeight;
            }
            else
            {
                pImgShowWidth = width;
                pImgShowHeight = width * BmpHeight / BmpWidth;
                pImgShowScale = width / BmpWidth;
            }
            // Also stored as the zoom-out floor; a bitmap smaller than the canvas gets a fit scale
            // above 1, e.g. 400x300 in 800x600 gives 2.0.
            BestScale = pImgShowScale;
        }

        public void Img_DisplayCenter(MainWindow WIN)
        {
            if (!isOpenImage)
            {
                return;
            }
            double width = WIN.CamCanvas.ActualWidth;
            double height = WIN.CamCanvas.ActualHeight;
            // Centres the image using its current size; with the 800x500 example on an 800x600
            // canvas this gives left 0 and top 50.
            pImgShowStartX = (width - pImgShowWidth) / 2;
            pImgShowStartY = (height - pImgShowHeight) / 2;
            WIN.ImgPreview.SetValue(Canvas.LeftProperty, pImgShowStartX);
            WIN.ImgPreview.SetValue(Canvas.TopProperty, pImgShowStartY);
            WIN.ImgPreview.SetValue(FrameworkElement.WidthProperty, pImgShowWidth);
            WIN.ImgPreview.SetValue(FrameworkElement.HeightProperty, pImgShowHeight);
        }

        public void Img_RotateLeft(MainWindow WIN)
        {
            try
            {
                if (!isOpenImage)
                {
                    return;
                }
                if (!File.Exists(openImgPath))
                {
                    return;
                }
                // Drops the current preview and forces a collection before the file is reopened.
                WIN.ImgPreview.Source = null;
                GC.Collect();

                // The Image from FromStream needs its stream open while it is used, so all
                // decoding, rotation and conversion happen inside this block.
                using (Stream stream = File.Open(openImgPath, FileMode.Open))
                {
                    System.Drawing.Image img = System.Drawing.Image.FromStream(stream);
                    // Left steps the angle down with wrap, 0 to 3; Rotate270FlipNone turns
                    // clockwise 270 degrees, which is one quarter turn to the left. At angle 0 no
                    // rotation is applied.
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

                    double width = WIN.CamCanvas.ActualWidth;
                    double height = WIN.CamCanvas.ActualHeight;
                    double rateWH = width / img.Width;
                    double rateWH1 = height / img.Height;
                    // Shrinks only, never enlarges: e.g. canvas 800x600 and image 1600x1000 gives
                    // min(0.5, 0.6) = 0.5 and a 800x500 bitmap; a smaller image keeps its pixel
                    // size.
                    zoomScale = Math.Min(rateWH, rateWH1);
                    int finalWidth = img.Width;
                    int finalHeight = img.Height;

                    if (zoomScale < 1)
                    {
                        finalWidth = (int)Math.Round(img.Width * zoomScale);
                        finalHeight = (int)Math.Round(img.Height * zoomScale);
                    }
                    Bitmap bmp = new Bitmap(img, finalWidth, finalHeight);
                    // GetHbitmap makes a GDI bitmap that the caller must release, so the handle is
                    // passed to CfgHandle.DeleteObject once the WPF copy exists; Freeze makes that
                    // copy read-only.
                    IntPtr ip = bmp.GetHbitmap();
                    BitmapSource bs = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(ip, IntPtr.Zero, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
                    bs.Freeze();
                    CfgHandle.DeleteObject(ip);
                    img.Dispose();
                    bmp.Dispose();

                    WIN.ImgPreview.Source = bs;
                    GC.Collect();

                    // Rotation resets layout to the fitted, centred view, so any zoom in force is
                    // lost.
                    BmpWidth = finalWidth;
                    BmpHeight = finalHeight;
                    isOpenImage = true;
                    Img_SuitableSize(WIN);
                    Img_DisplayCenter(WIN);
                    CalculateTheFitScale((int)BmpWidth, (int)BmpHeight);
                }
            }
            catch (Exception)
            {
            }
        }

        public void Img_RotateRight(MainWindow WIN)
        {
            try
            {
                if (!isOpenImage)
                {
                    return;
                }
                if (!File.Exists(openImgPath))
                {
                    return;
                }
                WIN.ImgPreview.Source = null;
                GC.Collect();

                using (Stream stream = File.Open(openImgPath, FileMode.Open))
                {
                    System.Drawing.Image img = System.Drawing.Image.FromStream(stream);
                    // Right steps the angle up with wrap, 3 to 0; angle 0 shows the file
                    // unrotated.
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

                    double width = WIN.CamCanvas.ActualWidth;
                    double height = WIN.CamCanvas.ActualHeight;
                    double rateWH = width / img.Width;
                    double rateWH1 = height / img.Height;
                    // Same shrink-to-canvas rule as in Img_RotateLeft.
                    zoomScale = Math.Min(rateWH, rateWH1);
                    int finalWidth = img.Width;
                    int finalHeight = img.Height;

                    if (zoomScale < 1)
                    {
                        finalWidth = (int)Math.Round(img.Width * zoomScale);
                        finalHeight = (int)Math.Round(img.Height * zoomScale);
                    }
                    Bitmap bmp = new Bitmap(img, finalWidth, finalHeight);
                    IntPtr ip = bmp.GetHbitmap();
                    BitmapSource bs = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(ip, IntPtr.Zero, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
                    bs.Freeze();
                    CfgHandle.DeleteObject(ip);
                    img.Dispose();
                    bmp.Dispose();

                    WIN.ImgPreview.Source = bs;
                    GC.Collect();
                    BmpWidth = finalWidth;
                    BmpHeight = finalHeight;
                    isOpenImage = true;
                    Img_SuitableSize(WIN);
                    Img_DisplayCenter(WIN);
                    CalculateTheFitScale((int)BmpWidth, (int)BmpHeight);
                }
            }
            catch (Exception)
            {
            }
        }

        public void Img_Zoom(MainWindow WIN)
        {
            if (!isOpenImage)
            {
                return;
            }
            // Zooming keeps the centre of the shown image fixed, and only width, height and
            // top-left change. The bitmap size already reflects the rotation, so it is scaled
            // as is.
            double OriginX = (pImgShowStartX + pImgShowWidth / 2);
            double OriginY = (pImgShowStartY + pImgShowHeight / 2);
            double w = BmpWidth;
            double h = BmpHeight;
            // Scales from the stored bitmap size, so repeated zoom steps do not compound rounding
            // from the previous shown size.
            pImgShowWidth = w * pImgShowScale;
            pImgShowHeight = h * pImgShowScale;
            pImgShowStartX = OriginX - pImgShowWidth / 2;
            pImgShowStartY = OriginY - pImgShowHeight / 2;
            Img_SetPosition(WIN);
        }

        public void Img_ZoomIn(MainWindow WIN)
        {
            if (!isOpenImage)
            {
                return;
            }
            // Each step adds 0.02 to the scale, capped at 6 canvas units per bitmap pixel.
            pImgShowScale = pImgShowScale + 0.02;
            if (pImgShowScale > 6)
            {
                pImgShowScale = 6;
            }
            Img_Zoom(WIN);
        }

        public void Img_ZoomOut(MainWindow WIN)
        {
            if (!isOpenImage)
            {
                return;
            }
            pImgShowScale = pImgShowScale - 0.02;
            // Never zooms out past the fitted view.
            if (pImgShowScale < BestScale)
            {
                pImgShowScale = BestScale;
            }
            Img_Zoom(WIN);
        }

        public void Img_BestSize(MainWindow WIN)
        {
            if (!isOpenImage)
            {
                return;
            }
            // Zooms to the fit scale around the current centre, then moves the image back to the
            // canvas centre.
            pImgShowScale = BestScale;
            Img_Zoom(WIN);
            Img_DisplayCenter(WIN);
        }

        public void Img_TrueSize(MainWindow WIN)
        {
            if (!isOpenImage)
            {
                return;
            }
            // One canvas unit per preview-bitmap pixel; since the bitmap may already be shrunk to
            // fit, this is not always one unit per file pixel.
            pImgShowScale = 1.0;
            Img_Zoom(WIN);
        }

        public void CalculateTheFitScale(int pw, int ph)
        {
            // Computes two ratios from bitmap size and shown size: FactScale, bitmap pixels per
            // shown width unit, and FitScale90, the fitted height of the quarter-turned image over
            // the fitted width. Example: 800x500 shown at 800x500 gives FactScale 1 and FitScale90
            // 500/800 = 0.625.
            double iw = 640;
            double ih = 640;

            double fViewW = pImgShowWidth;
            double fViewH = pImgShowHeight;

            double fRealRatio = (double)pw / ph;
            double fViewRatio = fViewW / fViewH;
            // A narrower image than the view fills the height, so its fitted width comes from the
            // height; otherwise it fills the width.
            if (fRealRatio < fViewRatio)
            {
                iw = (double)fViewH * pw / ph;
            }
            else
            {
                iw = fViewW;
            }

            FactScale = pw / iw;

            // 计算旋转90后的图像和窗体匹配时缩放系数
            fRealRatio = (double)ph / pw;
            fViewRatio = fViewW / fViewH;
            if (fRealRatio < fViewRatio)
            {
                ih = fViewH;
            }
            else
            {
                ih = (double)fViewW * ph / pw;
            }
            FitScale90 = (double)ih / iw;
        }

        private static BitmapImage BitmapToBitmapImage(System.Drawing.Bitmap bitmap)
        {
            BitmapImage bmp = new BitmapImage();
            using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
            {
                // PNG into memory; OnLoad makes the decoder read the whole stream at EndInit, so
                // the stream can be disposed on leaving the using block.
                bitmap.Save(ms, System.Drawing.Imaging.ImageFormat.Png);

                bmp.BeginInit();
                bmp.StreamSource = ms;
                bmp.CacheOption = BitmapCacheOption.OnLoad;
                bmp.EndInit();
                bmp.Freeze();
            }
            return bmp;
        }

        public void toOpenImageAndShow(String ImgPath, MainWindow WIN)
        {
            // Images are only opened while the OCR or contract OCR module is active.
            if (CfgHandle.iModuleType != (int)ModuleType.OCR && CfgHandle.iModuleType!=(int)ModuleType.CONTRACTOCR)
            {
                return;
            }
            // Set before the pdf check, so for a pdf openImgPath changes while the previous
            // preview stays on screen.
            openImgPath = ImgPath;
            string ext = ImgPath.Substring(ImgPath.Length - 3, 3);
            if (ext == "pdf" || ext == "PDF")
            {
                return;
            }
            // Cleared during loading so zoom and resize handlers do nothing; there is no catch
            // here, so an exception leaves it false and reaches the caller.
            isOpenImage = false;
            WIN.ImgPreview.Source = null;
            GC.Collect();
            using (Stream stream = File.Open(ImgPath, FileMode.Open))
            {
                System.Drawing.Image img = System.Drawing.Image.FromStream(stream);
                bool isChange = false;
                // Only images larger than 3672x2756 in both directions, either way round, are
                // resampled to a temp JPEG. Example: 4000x3000 gives width 3672, height
                // 3672*3000/4000 = 2754, rounded down to multiples of 4 as 3672x2752; 3000x4000
                // gives 2756x3672.
                if ((img.Width > 3672 && img.Height > 2756) ||
                    (img.Width > 2756 && img.Height > 3672))
                {
                    int width = 3672;
                    if (img.Width < img.Height)
                    {
                        width = 2756;
                    }
                    int height = width * img.Height / img.Width;
                    width = (width / 4) * 4;
                    height = (height / 4) * 4;

                    Bitmap bmp0 = new Bitmap(width, height);
                    Graphics g = Graphics.FromImage(bmp0);
                    g.DrawImage(img, 0, 0, width, height);
                    g.Dispose();

                    // The temp copy replaces any earlier one at the same path, and openImgPath
                    // then points at it.
                    string path = CfgHandle.TempFolderPath + "\\tempseal.jpg";
                    if (File.Exists(path))
                    {
                        File.Delete(path);
                    }
                    bmp0.Save(path, System.Drawing.Imaging.ImageFormat.Jpeg);
                    openImgPath = path;
                    bmp0.Dispose();
                    img.Dispose();
                    isChange = true;
                }
                Stream stream1 = null;
                if (isChange)
                {
                    // The original Image was disposed above, so the resampled copy is reopened;
                    // this stream is closed by hand after conversion, not by the using block.
                    stream1 = File.Open(openImgPath, FileMode.Open);
                    img = System.Drawing.Image.FromStream(stream1);
                }
                double width1 = WIN.CamCanvas.ActualWidth;
                double height1 = WIN.CamCanvas.ActualHeight;
                double rateWH = width1 / img.Width;
                double rateWH1 = height1 / img.Height;
                // Same shrink-to-canvas rule as the rotate methods; enlarging is left to
                // Img_SuitableSize.
                zoomScale = Math.Min(rateWH, rateWH1);
                int finalWidth = img.Width;
                int finalHeight = img.Height;

                if (zoomScale < 1)
                {
                    finalWidth = (int)Math.Round(img.Width * zoomScale);
                    finalHeight = (int)Math.Round(img.Height * zoomScale);
                }
                Bitmap bmp = new Bitmap(img, finalWidth, finalHeight);
                IntPtr ip = bmp.GetHbitmap();
                BitmapSource bs = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(ip, IntPtr.Zero, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
                bs.Freeze();
                CfgHandle.DeleteObject(ip);
                img.Dispose();
                bmp.Dispose();
                if (stream1 != null)
                {
                    stream1.Close();
                }

                WIN.ImgPreview.Source = bs;
                GC.Collect();
                // A newly opened image starts at the fitted, centred view.
                BmpWidth = finalWidth;
                BmpHeight = finalHeight;
                isOpenImage = true;
                Img_SuitableSize(WIN);
                Img_DisplayCenter(WIN);
                CalculateTheFitScale((int)BmpWidth, (int)BmpHeight);
                #region 合同ocr
                if (CfgHandle.iModuleType == (int)ModuleType.CONTRACTOCR)
                {                       
                    // Once an image is open in contract OCR, the cut type box on the contract
                    // module is locked.
                    WIN.ContractMod.CutTypeCbBox.IsEnabled = false;                       
                }
                #endregion
            }
        }

        public void OcrImageSizeChange(MainWindow WIN)
        {
            if (!isOpenImage)
            {
                return;
            }
            // On resize the image is refitted and recentred, so any zoom is lost.
            Img_SuitableSize(WIN);
            Img_DisplayCenter(WIN);
        }

        #endregion


        #endregion        
    }
}
