/*
 * Lets the user choose a signature and a seal image, set capture options, import a picture, and
 * build output file paths for a contract-sealing screen. On load it makes a per-user folder for
 * signature and seal files, restores the combo boxes from CfgHandle.ContractParmObj, fills the
 * signature and seal lists from text files, and only then attaches the selection handlers and sets
 * isCanDo. The option handlers write each choice back to ContractParmObj and pass it to CameraHelp
 * for the device selected in the main window's DevNameCbBox. The signature and seal handlers load
 * a PNG into the main window's SignImg or SealImg, then place and size it over the shown video or
 * imported picture. ModuleChangeEvent replays every handler to apply the stored state again, and
 * GetAddSealPath turns the format and naming settings into a file path.
 */
using comet.AddSeal;
using RisCaptureLib;
using Spire.Pdf;
using Spire.Pdf.Fields;
using Spire.Pdf.Graphics;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Application = System.Windows.Application;
using Brushes = System.Windows.Media.Brushes;
using Color = System.Drawing.Color;
using DateTime = System.DateTime;
using Graphics = System.Drawing.Graphics;
using Point = System.Drawing.Point;


namespace comet
{
    /// <summary>
    /// ContractModule.xaml 的交互逻辑
    /// </summary>
    public partial class ContractModule : UserControl
    {
        /// <summary>
        /// Signature and seal images are looked up here as "&lt;item text&gt;.png". If the folder
        /// cannot be created under the Documents folder, UserControl_Loaded replaces this with a
        /// folder under LocalApplicationData.
        /// </summary>
        public string SignSealFolderPath = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\signseal";
        /// <summary>
        /// Text file with one signature name per line, loaded into SignCbBox on load. This path is
        /// fixed to the Documents folder and does not follow the LocalApplicationData fallback of
        /// SignSealFolderPath.
        /// </summary>
        public string SignTxtPath = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\signseal\\sign.txt";
        /// <summary>
        /// Same as SignTxtPath but for seal names, loaded into SealCbBox.
        /// </summary>
        public string SealTxtPath = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\signseal\\seal.txt";

        /// <summary>
        /// Set by GetAddSealPath to the last path it built, which may be empty if no naming branch
        /// matched.
        /// </summary>
        public string currentCapturePath = "";
        /// <summary>
        /// Set by Bt_ImportImage_Click and read by OpenImportImage, which does nothing while this
        /// is empty.
        /// </summary>
        public string importFilePath = "";

        /// <summary>
        /// Stays false until UserControl_Loaded has restored every selection and attached the
        /// handlers, so setting SelectedIndex during restore does not push settings to the device.
        /// Every handler checks it first, so calling them earlier (for example through
        /// ModuleChangeEvent) has no effect.
        /// </summary>
        private bool isCanDo = false;//是否允许调用下方选择框事件

        /// <summary>
        /// Width divided by height of the last signature or seal bitmap loaded. Both handlers write
        /// it, so it holds whichever image was loaded most recently; a 300 by 100 image gives 3.0.
        /// </summary>
        public double w_h_scale = 1.0;//印章和签名 宽高比

        public ContractModule()
        {
            InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Any failure to create the folder under Documents falls back to LocalApplicationData.
            // An exception from that second attempt is not caught here.
            try
            {
                if (!System.IO.Directory.Exists(SignSealFolderPath))//判断有没有这个文件夹 
                {
                    System.IO.Directory.CreateDirectory(SignSealFolderPath);
                }
            }
            catch (Exception ex)
            {
                SignSealFolderPath = System.Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\signseal";

                if (!System.IO.Directory.Exists(SignSealFolderPath))//判断有没有这个文件夹 
                {
                    System.IO.Directory.CreateDirectory(SignSealFolderPath);
                }
            }

            // The handlers are not attached yet, so these SelectedIndex assignments only update
            // the UI and do not reach the device.
            CutTypeCbBox.SelectedIndex = CfgHandle.ContractParmObj.CutType;

            // An out-of-range stored format index is reset to 0 and saved back into the config
            // before being applied, since the box could not show it.
            if (CfgHandle.ContractParmObj.Format >= FormatCbBox.Items.Count || CfgHandle.ContractParmObj.Format<0)
            {
                CfgHandle.ContractParmObj.Format = 0;
            }
            FormatCbBox.SelectedIndex = CfgHandle.ContractParmObj.Format;
            ColorModeCbBox.SelectedIndex = CfgHandle.ContractParmObj.ColorMode;

            if (CfgHandle.ContractParmObj.NameType >= NameTypeCbBox.Items.Count)
            {
                CfgHandle.ContractParmObj.NameType = 0;
            }
            NameTypeCbBox.SelectedIndex = CfgHandle.ContractParmObj.NameType;

            PrefixTextBox.Text = CfgHandle.ContractParmObj.Prefix;


            // Lines are appended after any items the boxes already hold, including empty lines.
            // Index 0 is then selected, and the handlers treat index 0 as "no image", so the first
            // entry acts as the empty choice.
            List<string> signList = new List<string>();
            List<string> sealList = new List<string>();

            // Any read error is swallowed. The lists then stay as far as they got, and the
            // handlers below are still attached.
            try
            {
                if (File.Exists(SignTxtPath))
                {
                    signList.Clear();
                    StreamReader sr = new StreamReader(SignTxtPath);
                    string line;
                    while ((line = sr.ReadLine()) != null)
                    {
                        string s = line.ToString();
                        signList.Add(s);
                    }
                    sr.Close();
                    for (int i = 0; i < signList.Count; i++)
                    {
                        SignCbBox.Items.Add(signList[i]);
                    }
                    if (SignCbBox.Items.Count > 0)
                    {
                        SignCbBox.SelectedIndex = 0;
                    }
                }
                else if (SignCbBox.Items.Count > 0)
                {
                    SignCbBox.SelectedIndex = 0;
                }

                if (File.Exists(SealTxtPath))
                {
                    sealList.Clear();
                    StreamReader sr = new StreamReader(SealTxtPath);
                    string line;
                    while ((line = sr.ReadLine()) != null)
                    {
                        string s = line.ToString();
                        sealList.Add(s);
                    }
                    sr.Close();

                    for (int i = 0; i < sealList.Count; i++)
                    {
                        SealCbBox.Items.Add(sealList[i]);
                    }
                    if (SealCbBox.Items.Count > 0)
                    {
                        SealCbBox.SelectedIndex = 0;
                    }
                }
                else if (SealCbBox.Items.Count > 0)
                {
                    SealCbBox.SelectedIndex = 0;
                }
            }
            catch (Exception ex)
            {

            }



            // Attached only after every selection above is set, so the restore does not fire
            // device calls. Attaching them a second time (for example if Loaded runs again) would
            // make each change run its handler twice.
            CutTypeCbBox.SelectionChanged += new SelectionChangedEventHandler(CutTypeCbBoxChanged);
            FormatCbBox.SelectionChanged += new SelectionChangedEventHandler(FormatCbBoxChanged);
            ColorModeCbBox.SelectionChanged += new SelectionChangedEventHandler(ColorModeCbBoxChanged);
            NameTypeCbBox.SelectionChanged += new SelectionChangedEventHandler(NameTypeCbBoxChanged);
            SealCbBox.SelectionChanged += new SelectionChangedEventHandler(SealCbBoxChanged);
            SignCbBox.SelectionChanged += new SelectionChangedEventHandler(SignCbBoxChanged);


            // From here on, the handlers act on selection changes.
            isCanDo = true;

            // When the shared module type is already 11, the restored settings are pushed to the
            // device at once through ModuleChangeEvent.
            if (CfgHandle.iModuleType == 11)//合同模式
            {
                ModuleChangeEvent();
            }
        }

        //导入签名
        private void Bt_ImportSign_Click(object sender, RoutedEventArgs e)
        {
            // Only one AddSealDialog may be open at a time. The shared flag is set below right
            // after Show, and Show is modeless, so this handler returns at once.
            if (CfgHandle.pAddSealWindowHaveRun)
            {
                return;
            }

            MainWindow mainWin = (MainWindow)Window.GetWindow(this);

            mainWin.iAddSealWindow = new AddSealDialog();
            mainWin.iAddSealWindow.Owner = mainWin;
            // False opens the dialog for a signature; Bt_ImportSeal_Click opens the same dialog
            // with true for a seal.
            mainWin.iAddSealWindow.isSealType = false;
            mainWin.iAddSealWindow.Show();
            CfgHandle.pAddSealWindowHaveRun = true;
        }

        //导入印章
        private void Bt_ImportSeal_Click(object sender, RoutedEventArgs e)
        {
            // Same single-dialog guard as Bt_ImportSign_Click, shared through the same CfgHandle
            // flag.
            if (CfgHandle.pAddSealWindowHaveRun)
            {
                return;
            }

            MainWindow mainWin = (MainWindow)Window.GetWindow(this);

            mainWin.iAddSealWindow = new AddSealDialog();
            mainWin.iAddSealWindow.Owner = mainWin;
            mainWin.iAddSealWindow.isSealType = true;
            mainWin.iAddSealWindow.Show();
            CfgHandle.pAddSealWindowHaveRun = true;
        }

        //导入图片
        private void Bt_ImportImage_Click(object sender, RoutedEventArgs e)
        {
            // The dialog starts in CfgHandle.FolderPath and lists jpg, bmp and png only. Any
            // exception, including from OpenImportImage, is swallowed.
            try
            {
                // 创建一个文件打开对话框实例
                Microsoft.Win32.OpenFileDialog ofd = new Microsoft.Win32.OpenFileDialog();

                ofd.InitialDirectory = CfgHandle.FolderPath;
                ofd.Filter = "All File|*.jpg;*.bmp;*.png|JPG|*.jpg|PNG|*.png|BMP|*.bmp";

                //设置OpenFileDialog不允许选中多个文件
                ofd.Multiselect = false;
                // 如果OpenFileDialog的返回值为真
                if (ofd.ShowDialog() == true)
                {
                    // Stored first because OpenImportImage reads the path from this field rather
                    // than taking it as a parameter.
                    importFilePath = ofd.FileName;
                    OpenImportImage();
                }
            }
            catch (Exception ex)
            {

            }
        }

        //裁剪改变
        private void CutTypeCbBoxChanged(object sender, SelectionChangedEventArgs e)
        {
            // Also called with null arguments from ModuleChangeEvent. That works because sender
            // and e are never read.
            if (!isCanDo)
            {
                return;
            }

            MainWindow mainWin = (MainWindow)Window.GetWindow(this);

            // The value is read from the combo box, not from the config, and is sent to the device
            // currently selected in the main window.
            CfgHandle.ContractParmObj.CutType = this.CutTypeCbBox.SelectedIndex;

            int currentDevIndex = mainWin.DevNameCbBox.SelectedIndex;
            CameraHelp.SetCutType(currentDevIndex, CfgHandle.ContractParmObj.CutType);
        }


        //格式改变
        private void FormatCbBoxChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!isCanDo)
            {
                return;
            }

            // The chosen index is only stored here; the device itself gets format type 0 below.
            // GetAddSealPath later switches the device to type 4 when this stored index is 4.
            CfgHandle.ContractParmObj.Format = FormatCbBox.SelectedIndex;

            MainWindow mainWin = (MainWindow)Window.GetWindow(this);

            int currentDevIndex = mainWin.DevNameCbBox.SelectedIndex;
            CameraHelp.SetFormatType(currentDevIndex, 0);//存储格式改变默认都是jpg
        }

        //颜色改变
        private void ColorModeCbBoxChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!isCanDo)
            {
                return;
            }

            // The index is stored and passed to the device unchanged as its color type.
            CfgHandle.ContractParmObj.ColorMode = ColorModeCbBox.SelectedIndex;

            MainWindow mainWin = (MainWindow)Window.GetWindow(this);

            int currentDevIndex = mainWin.DevNameCbBox.SelectedIndex;
            CameraHelp.SetColorType(currentDevIndex, CfgHandle.ContractParmObj.ColorMode);
        }

        //命名方式改变
        private void NameTypeCbBoxChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!isCanDo)
            {
                return;
            }

            // Only stored; GetAddSealPath reads it to decide how the file name is built.
            CfgHandle.ContractParmObj.NameType = NameTypeCbBox.SelectedIndex;
        }


        //签名选择改变
        public void SignCbBoxChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!isCanDo)
            {
                return;
            }

            // Loads the chosen signature PNG into the main window's SignImg, puts it at the
            // top-left of the shown video or picture, and shrinks it if it is larger than that
            // area. Index 0 clears and deselects SignImg. A missing PNG leaves the previous image
            // as it was, and any exception is swallowed.
            try
            {
                if (SignCbBox.Items.Count > 0)
                {
                    MainWindow mainWin = (MainWindow)Window.GetWindow(this);

                    if (SignCbBox.SelectedIndex == 0)
                    {
                        mainWin.SignImg.IsSelect = false;
                        mainWin.SignImg.InvalidateVisual();
                        mainWin.SignImg.Source = null;
                        return;
                    }

                    // The file name is the item text plus ".png" in SignSealFolderPath, so an item
                    // whose file does not exist is silently ignored.
                    string path = SignSealFolderPath + "\\" + SignCbBox.SelectedItem.ToString() + ".png";
                    if (File.Exists(path))
                    {
                        // The whole file is read into a byte array and the reader is closed before
                        // decoding. The BitmapImage then reads from a MemoryStream, so the PNG
                        // file is not held open by the image.
                        using (BinaryReader br = new BinaryReader(File.Open(path, System.IO.FileMode.Open)))
                        {
                            FileInfo info = new FileInfo(path);
                            int fileSize = Convert.ToInt32(info.Length);
                            byte[] MyData = new byte[fileSize];
                            MyData = br.ReadBytes(Convert.ToInt32(info.Length));
                            br.Dispose();
                            br.Close();
                            mainWin.SignImg.Source = null;
                            GC.Collect();
                            BitmapImage bmp = new BitmapImage();
                            bmp.BeginInit();
                            bmp.StreamSource = new System.IO.MemoryStream(MyData);
                            bmp.EndInit();
                            mainWin.SignImg.Source = bmp;
                            GC.Collect();

                            //根据摄像头显示画面情况，设置印章坐标

                            double booklet_left = 0;//画接头那里left
                            double booklet_top = 0;//画接头那里top

                            // The origin is the live video area when not in picture mode, and the
                            // imported picture's area when in picture mode.
                            if (!CfgHandle.ContractParmObj.IsPictureMode)
                            {
                                booklet_left = CameraHelp.pVideoShowObj.StartX;//画接头那里left
                                booklet_top = CameraHelp.pVideoShowObj.StartY;//画接头那里top
                            }
                            else
                            {
                                booklet_left = mainWin.OcrMod.pImgShowStartX;//画接头那里left
                                booklet_top = mainWin.OcrMod.pImgShowStartY;//画接头那里top
                            }

                            // Negative origins are clamped to 0 so the image is never placed off
                            // the canvas to the left or top.
                            if (booklet_left <= 0)
                            {
                                booklet_left = 0;
                            }
                            if (booklet_top <= 0)
                            {
                                booklet_top = 0;
                            }

                            mainWin.SignImg.SetValue(Canvas.LeftProperty, booklet_left);
                            mainWin.SignImg.SetValue(Canvas.TopProperty, booklet_top);



                            // Width and height here are the BitmapImage sizes in WPF
                            // device-independent units. A zero height would give an infinite or
                            // NaN ratio.
                            w_h_scale = bmp.Width / bmp.Height;

                            double to_w = bmp.Width;
                            double to_h = bmp.Height;

                            // An image wider than the shown area is set to one sixth of that
                            // width, keeping its ratio; otherwise, one taller than the area is set
                            // to one sixth of its height; otherwise it keeps its natural size. For
                            // example, shown width 1200 and a 1500 by 500 image give ratio 3,
                            // width 200 and height about 66.7.
                            if (!CfgHandle.ContractParmObj.IsPictureMode)
                            {
                                if (bmp.Width > CameraHelp.pVideoShowObj.Width)
                                {
                                    to_w = CameraHelp.pVideoShowObj.Width / 6;
                                    to_h = to_w / w_h_scale;
                                }
                                else if (bmp.Height > CameraHelp.pVideoShowObj.Height)
                                {
                                    to_h = CameraHelp.pVideoShowObj.Height / 6;
                                    to_w = to_h * w_h_scale;
                                }
                            }
                            else
                            {
                                if (bmp.Width > mainWin.OcrMod.pImgShowWidth)
                                {
                                    to_w = mainWin.OcrMod.pImgShowWidth / 6;
                                    to_h = to_w / w_h_scale;
                                }
                                else if (bmp.Height > mainWin.OcrMod.pImgShowHeight)
                                {
                                    to_h = mainWin.OcrMod.pImgShowHeight / 6;
                                    to_w = to_h * w_h_scale;
                                }
                            }

                            mainWin.SignImg.Width = to_w;
                            mainWin.SignImg.Height = to_h;
                            // Marks the image as selected and redraws it, the opposite of the
                            // index-0 branch above.
                            mainWin.SignImg.IsSelect = true;
                            mainWin.SignImg.InvalidateVisual();
                        }
                    }
                }
            }
            catch (Exception ex)
            {

            }
        }

        //印章选择改变
        public void SealCbBoxChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!isCanDo)
            {
                return;
            }

            // Mirrors SignCbBoxChanged for SealCbBox and SealImg, with the same origin, clamping
            // and one-sixth sizing rules. For example, a shown height of 720 and a 400 by 900 seal
            // no wider than the area give ratio about 0.444, height 120 and width about 53.3.
            try
            {
                if (SealCbBox.Items.Count > 0)
                {
                    MainWindow mainWin = (MainWindow)Window.GetWindow(this);

                    if (SealCbBox.SelectedIndex == 0)
                    {
                        mainWin.SealImg.IsSelect = false;
                        mainWin.SealImg.InvalidateVisual();
                        mainWin.SealImg.Source = null;
                        return;
                    }

                    // As with signatures, the item text plus ".png" names the file, and a missing
                    // file leaves SealImg unchanged.
                    string path = SignSealFolderPath + "\\" + SealCbBox.SelectedItem.ToString() + ".png";
                    if (File.Exists(path))
                    {
                        using (BinaryReader br = new BinaryReader(File.Open(path, System.IO.FileMode.Open)))
                        {
                            FileInfo info = new FileInfo(path);
                            int fileSize = Convert.ToInt32(info.Length);
                            byte[] MyData = new byte[fileSize];
                            MyData = br.ReadBytes(Convert.ToInt32(info.Length));
                            br.Dispose();
                            br.Close();
                            mainWin.SealImg.Source = null;
                            GC.Collect();
                            BitmapImage bmp = new BitmapImage();
                            bmp.BeginInit();
                            bmp.StreamSource = new System.IO.MemoryStream(MyData);
                            bmp.EndInit();
                            mainWin.SealImg.Source = bmp;
                            GC.Collect();

                            //根据摄像头显示画面情况，设置印章坐标

                            double booklet_left = 0;//画接头那里left
                            double booklet_top = 0;//画接头那里top

                            if (!CfgHandle.ContractParmObj.IsPictureMode)
                            {
                                booklet_left = CameraHelp.pVideoShowObj.StartX;//画接头那里left
                                booklet_top = CameraHelp.pVideoShowObj.StartY;//画接头那里top
                            }
                            else
                            {
                                booklet_left = mainWin.OcrMod.pImgShowStartX;//画接头那里left
                                booklet_top = mainWin.OcrMod.pImgShowStartY;//画接头那里top
                            }

                            if (booklet_left <= 0)
                            {
                                booklet_left = 0;
                            }
                            if (booklet_top <= 0)
                            {
                                booklet_top = 0;
                            }

                            mainWin.SealImg.SetValue(Canvas.LeftProperty, booklet_left);
                            mainWin.SealImg.SetValue(Canvas.TopProperty, booklet_top);

                            // Overwrites the shared ratio that the signature handler may have set.
                            w_h_scale = bmp.Width / bmp.Height;

                            double to_w = bmp.Width;
                            double to_h = bmp.Height;

                            if (!CfgHandle.ContractParmObj.IsPictureMode)
                            {
                                if (bmp.Width > CameraHelp.pVideoShowObj.Width)
                                {
                                    to_w = CameraHelp.pVideoShowObj.Width / 6;
                                    to_h = to_w / w_h_scale;
                                }
                                else if (bmp.Height>CameraHelp.pVideoShowObj.Height)
                                {
                                    to_h = CameraHelp.pVideoShowObj.Height/6;
                                    to_w = to_h * w_h_scale;
                                }
                            }
                            else
                            {
                                if (bmp.Width > mainWin.OcrMod.pImgShowWidth)
                                {
                                    to_w =mainWin.OcrMod.pImgShowWidth / 6;
                                    to_h = to_w / w_h_scale;
                                }
                                else if (bmp.Height > mainWin.OcrMod.pImgShowHeight)
                                {
                                    to_h = mainWin.OcrMod.pImgShowHeight / 6;
                                    to_w = to_h * w_h_scale;
                                }
                            }

                            mainWin.SealImg.Width = to_w;
                            mainWin.SealImg.Height = to_h;
                            mainWin.SealImg.IsSelect = true;
                            mainWin.SealImg.InvalidateVisual();
                        }
                    }
                }
            }
            catch (Exception ex)
            {

            }
        }

        /// <summary>
        /// Nothing happens on typing; GetAddSealPath reads PrefixTextBox.Text directly each time it
        /// builds a path.
        /// </summary>
        private void PrefixTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {

        }

        //打开导入的图片
        public void OpenImportImage()
        {
            // Switches the main view into picture mode and shows importFilePath there, hides the
            // settings and focus buttons, then moves SealImg so it is not above or left of the
            // shown area. SignImg is not moved here. Exceptions are swallowed.
            try
            {
                if (importFilePath != "")
                {
                    // Set before ShowCameraOrImage and toOpenImageAndShow run, so the picture-mode
                    // branch below and later sizing in the seal and signature handlers use the
                    // OcrMod image area.
                    CfgHandle.ContractParmObj.IsPictureMode = true;

                    MainWindow mainWin = (MainWindow)Window.GetWindow(this);

                    CfgHandle.ShowCameraOrImage(7, mainWin);

                    mainWin.OcrMod.toOpenImageAndShow(importFilePath, mainWin);

                    //设置界面元素状态
                    mainWin.tool_ctl.bt_set.Visibility = Visibility.Hidden;
                    mainWin.tool_ctl.bt_focus.Visibility = Visibility.Hidden;


                    // If SealImg has no Canvas.Left or Top set, WPF returns NaN. Every comparison
                    // with NaN is false, so no move happens in that case.
                    double p_left = 0;
                    double p_top = 0;
                    if (CfgHandle.ContractParmObj.IsPictureMode)
                    {
                        p_left = Canvas.GetLeft(mainWin.SealImg);
                        p_top = Canvas.GetTop(mainWin.SealImg);

                        bool needChange = false;

                        // Only values below the origin are raised; a seal already inside keeps its
                        // place. For example, left 10 with a picture origin of 40 moves to 40.
                        if (p_left < mainWin.OcrMod.pImgShowStartX)
                        {
                            needChange = true;
                            p_left = mainWin.OcrMod.pImgShowStartX;
                        }

                        if (p_top < mainWin.OcrMod.pImgShowStartY)
                        {
                            needChange = true;
                            p_top = mainWin.OcrMod.pImgShowStartY;
                        }

                        if (needChange)
                        {
                            mainWin.SealImg.SetValue(Canvas.LeftProperty, p_left);
                            mainWin.SealImg.SetValue(Canvas.TopProperty, p_top);
                        }
                    }
                    else
                    {
                        // Same clamp against the live video origin, used when picture mode is off
                        // at this point.
                        p_left = Canvas.GetLeft(mainWin.SealImg);
                        p_top = Canvas.GetTop(mainWin.SealImg);

                        bool needChange = false;

                        if (p_left < CameraHelp.pVideoShowObj.StartX)
                        {
                            needChange = true;
                            p_left = CameraHelp.pVideoShowObj.StartX;
                        }

                        if (p_top < CameraHelp.pVideoShowObj.StartY)
                        {
                            needChange = true;
                            p_top = CameraHelp.pVideoShowObj.StartY;
                        }

                        if (needChange)
                        {
                            mainWin.SealImg.SetValue(Canvas.LeftProperty, p_left);
                            mainWin.SealImg.SetValue(Canvas.TopProperty, p_top);
                        }
                    }
                }
            }
            catch (Exception ex)
            {

            }
        }

        //合同模块的模块切换事件
        public void ModuleChangeEvent()
        {
            // Replays every handler with null arguments so the device and the SignImg and SealImg
            // overlays match the current combo selections. The handlers read the combo boxes, not
            // ContractParmObj, and they do nothing until isCanDo is true.
            try
            {
                CutTypeCbBoxChanged(null, null);
                FormatCbBoxChanged(null, null);
                ColorModeCbBoxChanged(null, null);
                NameTypeCbBoxChanged(null, null);

                // The prefix is restored from the config, since the text box itself is not written
                // back to the config in this class.
                PrefixTextBox.Text = CfgHandle.ContractParmObj.Prefix;

                SealCbBoxChanged(null, null);
                SignCbBoxChanged(null, null);
                // Both device features are turned off whenever this module is applied.
                CameraHelp.SetDeleteBlackEdge(false);
                CameraHelp.SetRecogTxtDirection(false);
            }
            catch (Exception ex)
            {

            }
        }

        //获取当前抓拍的图像路径
        public string GetCapturePath(ref string tmpPhotoPath, ref string leftPhotoPath, ref string rightPhotoPath)
        {
            // Always returns FolderPath plus "\\ToSeal.jpg"; the three ref arguments are not
            // assigned.
            MainWindow mainWin = (MainWindow)Window.GetWindow(this);

            string file_path = "";

            try
            {
                file_path = CfgHandle.FolderPath + "\\ToSeal.jpg";
            }
            catch (Exception ex)
            {
                return file_path;
            }

            return file_path;
        }

        //获取待存储图片路径
        //得到文件名，其实是将当前图像变成jpg，bmp，png，pdf格式图片文件，加上了路径名
        public string GetAddSealPath()
        {
            // Builds the output path from the stored Format and NameType and records it in
            // currentCapturePath. A Format outside 0 to 4 keeps the ".jpg" extension. A NameType
            // outside 0 to 2 leaves the path empty.
            MainWindow mainWin = (MainWindow)Window.GetWindow(this);

            string file_path = "";
            try
            {
                string type = ".jpg";
                if (CfgHandle.ContractParmObj.Format == 0)
                {
                    type = ".jpg";
                }
                else if (CfgHandle.ContractParmObj.Format == 1)
                {
                    type = ".bmp";
                }
                else if (CfgHandle.ContractParmObj.Format == 2)
                {
                    type = ".png";
                }
                else if (CfgHandle.ContractParmObj.Format == 3)
                {
                    type = ".tif";
                }
                else if (CfgHandle.ContractParmObj.Format == 4)
                {
                    type = ".pdf";
                }

                // The yyyyMMddHHmmssfff pattern gives a 17-digit stamp down to milliseconds, so
                // paths built in different milliseconds differ.
                string timeString = System.DateTime.Now.ToString("yyyyMMddHHmmssfff");
                // For PDF output the device is also switched to format 4 here, whatever the
                // naming.
                if (CfgHandle.ContractParmObj.Format == 4)//设置装备需要生成pdf格式
                {
                    // Both the selected device and device index 1 are set to format type 4,
                    // whichever naming mode is used.
                    int currentDevIndex = mainWin.DevNameCbBox.SelectedIndex;
                    CameraHelp.SetFormatType(currentDevIndex, 4);
                    CameraHelp.SetFormatType(1, 4);
                }
                // Prefix text plus the string SuffixSupplyZero returns for FileNumber with width
                // 4. CfgHandle.NumberToFront is called after the name is built, once for every
                // call in this mode.
                if (CfgHandle.ContractParmObj.NameType == 0)
                {
                    string sNum = CfgHandle.SuffixSupplyZero(CfgHandle.FileNumber, 4);

                    file_path = CfgHandle.FolderPath + "\\" + PrefixTextBox.Text + sNum + type;

                    CfgHandle.NumberToFront(mainWin);
                }
                else if (CfgHandle.ContractParmObj.NameType == 1)
                {
                    // The name is the timestamp alone; the prefix is ignored.
                    file_path = CfgHandle.FolderPath + "\\" + timeString + type;

                }
                else if (CfgHandle.ContractParmObj.NameType == 2)
                {
                    // The prefix is used as the whole file name, so repeated calls with the same
                    // prefix return the same path. An empty prefix falls back to the timestamp.
                    if (PrefixTextBox.Text == "")
                    {
                        file_path = CfgHandle.FolderPath + "\\" + timeString + type;
                    }
                    else
                    {
                        file_path = CfgHandle.FolderPath + "\\" + PrefixTextBox.Text + type;
                    }
                }

                // Recorded even when empty. On an exception this assignment is skipped, and
                // whatever path was built so far is returned.
                currentCapturePath = file_path;
            }
            catch (Exception ex)
            {
                return file_path;
            }
            return file_path;
        }
    }
}
