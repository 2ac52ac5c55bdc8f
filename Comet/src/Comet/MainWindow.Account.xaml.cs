/*
 * Handles the account side of the main window: switching between basic and pro mode, logging in
 * and out, and a connectivity probe that gates pro mode. Pro mode is reached through ProBt_Click,
 * which checks the connection, runs the login dialog if needed, then shows the pro buttons and the
 * remaining-count labels; BasicBt_Click and SignOut_Click hide them again. Both paths call
 * DocumentBt_Click first and UiHelper.MainUiSkinChange last, with IsPro and
 * CfgHandle.pProWindowHaveRun set to match the mode. It also resizes seal and signature images on
 * a canvas, and moves camera and paper callbacks onto the UI thread with Dispatcher.BeginInvoke.
 */
using WinForms = System.Windows.Forms;
using Microsoft.Win32;
using OpenCvSharp;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Management;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Threading;
using static comet.CameraHelp;
using static comet.OcrHelp;
using Brushes = System.Windows.Media.Brushes;
using Button = System.Windows.Controls.Button;
using ComboBox = System.Windows.Controls.ComboBox;
using Image = System.Windows.Controls.Image;
using MessageBox = System.Windows.MessageBox;
using Point = System.Windows.Point;
using Rectangle = System.Windows.Shapes.Rectangle;
using Size = System.Windows.Size;
using Window = System.Windows.Window;

namespace comet
{
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Resizes an image by horizontal drag while keeping its aspect ratio. The new width is
        /// wBefore plus the pointer's X offset from pBefore, floored at minImgValue. Height is
        /// width / ContractMod.w_h_scale. Example: wBefore 100 and a 30 px drag give width 130;
        /// with scale 2, height is 65. A drag of -90 gives 10, so the floor applies if minImgValue
        /// is 20.
        /// </summary>
        public void setRBvp(MouseEventArgs e)
        {
            // Coordinates come from SealCanvas in seal mode and SignCanvas otherwise, so pBefore
            // must have been taken on the same canvas.
            Point p = e.GetPosition(SealCanvas);
            if (!IsSeal)
                p = e.GetPosition(SignCanvas);
            // Exact type comparison, so only an ImageCtl hit directly (not a subclass) is resized.
            if (e.OriginalSource.GetType() == typeof(ImageCtl))
            {
                ImageCtl myImg = (ImageCtl)e.OriginalSource;
                double WidthChange = p.X - pBefore.X;
                myImg.Width = (this.wBefore + WidthChange) > minImgValue ? this.wBefore + WidthChange : minImgValue;
                myImg.Height = myImg.Width / ContractMod.w_h_scale;
            }
        }

        //设置其他印章为未选择状态
        public void SetOtherUnSelect(object myImage = null)
        {
            // Scans only the direct visual children of SealCanvas. With no argument every image is
            // deselected; with an argument every selected image except that one is deselected, so
            // the passed image keeps its state.
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(SealCanvas); i++)
            {
                if (VisualTreeHelper.GetChild(SealCanvas, i).GetType() == typeof(ImageCtl))
                {
                    ImageCtl MyChildImg1 = (ImageCtl)VisualTreeHelper.GetChild(SealCanvas, i);
                    if (myImage == null)
                    {
                        MyChildImg1.IsSelect = false;
                        MyChildImg1.InvalidateVisual();
                    }
                    else if (myImage != MyChildImg1 && MyChildImg1.IsSelect)
                    {
                        MyChildImg1.IsSelect = false;
                        MyChildImg1.InvalidateVisual();
                    }

                }
            }
        }

        //设置其他签名为未选择状态
        public void SetOtherUnSelect2(object myImage = null)
        {
            // Same rule as SetOtherUnSelect, applied to the signature canvas.
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(SignCanvas); i++)
            {
                if (VisualTreeHelper.GetChild(SignCanvas, i).GetType() == typeof(ImageCtl))
                {
                    ImageCtl MyChildImg1 = (ImageCtl)VisualTreeHelper.GetChild(SignCanvas, i);
                    if (myImage == null)
                    {
                        MyChildImg1.IsSelect = false;
                        MyChildImg1.InvalidateVisual();
                    }
                    else if (myImage != MyChildImg1 && MyChildImg1.IsSelect)
                    {
                        MyChildImg1.IsSelect = false;
                        MyChildImg1.InvalidateVisual();
                    }

                }
            }
        }

        private void TEST_Click(object sender, RoutedEventArgs e)
        {
            // Sends a fixed list of three image paths, an output document path, a language string
            // and a "false" flag to the OCR helper.
            OcrHelp.SendMessageToOcrPro(new List<string>()
            { @"D:\111.jpg",@"D:\222.jpg",@"D:\333.jpg",},
            @"D:\ocrpath.doc", "Enlish", "false");
        }

        /// <summary>
        /// Switches to basic mode: shows the certificate and OCR buttons, hides the pro-only
        /// buttons and account labels, and leaves the login state untouched.
        /// </summary>
        private void BasicBt_Click(object sender, RoutedEventArgs e)
        {
            IsPro = false;
            DocumentBt_Click(sender, e);
            CertBt.Visibility = Visibility.Visible;
            OcrBt.Visibility = Visibility.Visible;
            Pro_bt.IsEnabled = true;
            Basic_bt.IsEnabled = false;

            AiPicBt.Visibility = Visibility.Hidden;
            OCRTextBt.Visibility = Visibility.Hidden;
            DocumentConvertBt.Visibility = Visibility.Hidden;
            WorkBenchBt.Visibility = Visibility.Hidden;

            HelloLabel.Visibility = Visibility.Hidden;
            AvailableCount.Visibility = Visibility.Hidden;
            AvailableCountText.Visibility = Visibility.Hidden;
            CfgHandle.pProWindowHaveRun = false;
            UiHelper.MainUiSkinChange(this);
        }

        /// <summary>
        /// Callback that may arrive off the UI thread. It queues ImageSizeCheckPro on the
        /// dispatcher and returns 0 at once without waiting for the queued work.
        /// </summary>
        public int Pro_ImageSizeCheckCallback(int width, int height)
        {
            this.Dispatcher.BeginInvoke(new ImageSizeCheckDelegate(ImageSizeCheckPro), new object[] { width, height });
            return 0;
        }

        /// <summary>
        /// Applies a new page size: stores it, rebuilds the bitmap, and asks for the actual paint
        /// size of the selected device for MainCamObj. The video display is then redrawn.
        /// </summary>
        private void ImageSizeCheckPro(int width, int height)
        {
            RotateFlag = 2;
            pageSizeWidth = width;
            pageSizeHeight = height;
            CameraHelp.PageSizeChangeWBitmap(this, width, height);
            var selectIndex = DevNameCbBox.SelectedIndex;
            int actualW = 0;
            int actualH = 0;
            CameraHelp.GetActualPaintWidthHeight(selectIndex, ref actualW, ref actualH);
            MainCamObj.ActualWidth = actualW;
            MainCamObj.ActualHeight = actualH;
            Display_VideoShow(this);
        }

        /// <summary>
        /// Reads the file line by line with all spaces removed and maps the first four lines to
        /// name, tax rate, number and money, in that order.
        /// </summary>
        private bool InvoiceRecogPro(string filepath, ref string name, ref string Numb, ref string TaxRate, ref string Money)
        {
            try
            {
                List<string> list = new List<string>();
                StreamReader sr = new StreamReader(filepath, Encoding.Default);

                string line;
                while ((line = sr.ReadLine()) != null)
                {
                    line = line.Replace(" ", "");
                    list.Add(line.ToString());
                }

                sr.Close();

                // An empty file returns false. A file with one to three lines throws on indexing;
                // the catch turns that into false, but outputs assigned before the throw (such as
                // name) keep their new values.
                if (list.Count <= 0)
                {
                    return false;
                }
                name = list[0];
                TaxRate = list[1];
                Numb = list[2];
                Money = list[3];
            }
            catch (Exception e)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Entry to pro mode. With no connection it shows tip dialog 47 and stops.
        /// </summary>
        private void ProBt_Click(object sender, RoutedEventArgs e)
        {
            if (!IsInternetAvailable())
            {
                Msgbox.MsgDialog dialog = new Msgbox.MsgDialog();
                dialog.TipsIndex = 47;
                dialog.ShowDialog();
                return;
            }
            // When not logged in, the main window is hidden while the modal login runs. On success
            // it is shown again in pro mode; on cancel it is shown again unchanged.
            if (IsLogined == 0)
            {
                LoginWindow log = new LoginWindow();
                log.Owner = this;
                log.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                this.Hide();
                bool? t = log.ShowDialog();

                if (t == true)
                {
                    string temp = (string)Application.Current.Resources["Label_Hello"] + Properties.Settings.Default.LastUsedUsername;
                    HelloLabel.Content = temp;
                    IsLogined = 1;
                    this.Show();

                    IsPro = true;
                    DocumentBt_Click(sender, e);
                    CertBt.Visibility = Visibility.Hidden;
                    OcrBt.Visibility = Visibility.Hidden;
                    Pro_bt.IsEnabled = false;
                    Basic_bt.IsEnabled = true;
                    AiPicBt.Visibility = Visibility.Visible;
                    OCRTextBt.Visibility = Visibility.Visible;
                    DocumentConvertBt.Visibility = Visibility.Visible;
                    WorkBenchBt.Visibility = Visibility.Visible;

                    HelloLabel.Visibility = Visibility.Visible;
                    AvailableCount.Visibility = Visibility.Visible;
                    AvailableCountText.Visibility = Visibility.Visible;
                    // Remaining count is looked up by the user id of the last used username.
                    AvailableCountText.Text = UserManager.GetAvailableCount(UserManager.GetUserId(Properties.Settings.Default.LastUsedUsername)).ToString();

                    CfgHandle.pProWindowHaveRun = true;
                    UiHelper.MainUiSkinChange(this);
                }
                else
                {
                    this.Show();
                }
            }
            else
            {
                // Already logged in: the same pro-mode switch, with no dialog.
                string temp = (string)Application.Current.Resources["Label_Hello"] + Properties.Settings.Default.LastUsedUsername;
                HelloLabel.Content = temp;
                IsLogined = 1;
                this.Show();

                IsPro = true;
                DocumentBt_Click(sender, e);
                CertBt.Visibility = Visibility.Hidden;
                OcrBt.Visibility = Visibility.Hidden;
                Pro_bt.IsEnabled = false;
                Basic_bt.IsEnabled = true;
                AiPicBt.Visibility = Visibility.Visible;
                OCRTextBt.Visibility = Visibility.Visible;
                DocumentConvertBt.Visibility = Visibility.Visible;
                WorkBenchBt.Visibility = Visibility.Visible;

                HelloLabel.Visibility = Visibility.Visible;
                AvailableCount.Visibility = Visibility.Visible;
                AvailableCountText.Visibility = Visibility.Visible;
                AvailableCountText.Text = UserManager.GetAvailableCount(UserManager.GetUserId(Properties.Settings.Default.LastUsedUsername)).ToString();



                CfgHandle.pProWindowHaveRun = true;
                UiHelper.MainUiSkinChange(this);
            }
        }

        /// <summary>
        /// Logs out by clearing the login flag and stored username, then resets the window to basic
        /// mode as BasicBt_Click does.
        /// </summary>
        private void SignOut_Click(object sender, RoutedEventArgs e)
        {
            IsLogined = 0;
            Properties.Settings.Default.LastUsedUsername = null;

            IsPro = false;
            DocumentBt_Click(sender, e);
            CertBt.Visibility = Visibility.Visible;
            OcrBt.Visibility = Visibility.Visible;
            Pro_bt.IsEnabled = true;
            Basic_bt.IsEnabled = false;

            AiPicBt.Visibility = Visibility.Hidden;
            OCRTextBt.Visibility = Visibility.Hidden;
            DocumentConvertBt.Visibility = Visibility.Hidden;
            WorkBenchBt.Visibility = Visibility.Hidden;

            HelloLabel.Visibility = Visibility.Hidden;
            AvailableCount.Visibility = Visibility.Hidden;
            AvailableCountText.Visibility = Visibility.Hidden;
            CfgHandle.pProWindowHaveRun = false;
            UiHelper.MainUiSkinChange(this);
        }

        /// <summary>
        /// Returns true only if a network interface is up and a TCP connection to a public host on
        /// port 80 completes within 2000 ms.
        /// </summary>
        private bool IsInternetAvailable()
        {
            try
            {
                if (!NetworkInterface.GetIsNetworkAvailable())
                    return false;

                TcpClient c = new TcpClient();

                const string host = "www.baidu.com";
                const int Port = 80;
                IAsyncResult ar = null;
                const int Timeout = 2000;

                try
                {
                    ar = c.BeginConnect(host, Port, null, null);
                    // A timeout returns false. A refused connection makes EndConnect throw, which
                    // the outer catch turns into false. The finally block disposes the client on
                    // every path.
                    bool conned = ar.AsyncWaitHandle.WaitOne(Timeout);

                    if (!conned)
                        return false;

                    c.EndConnect(ar);

                    return true;
                }
                finally
                {
                    if (c != null)
                        ((IDisposable)c).Dispose();
                }
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Marshals the paper result to the UI thread and returns 0 immediately.
        /// </summary>
        public int PaperCallBack(int Result)
        {
            this.Dispatcher.BeginInvoke(new PaperDelegate(SetPaperCallBack), new object[] { Result });
            return 0;
        }

        private void SetPaperCallBack(int Result)
        {
            try
            {
                // Result 1 sets SecondIn when not checking. Any other result starts a separate
                // 20-second timer per call.
                if (Result == 1)
                {
                    if (!isCheck && (!SecondIn))
                    {
                        SecondIn = true;
                    }
                }
                else
                {
                    DispatcherTimer timer2 = new DispatcherTimer();

                    timer2.Interval = new TimeSpan(0, 0, 0, 20, 0);
                    timer2.Tick += new EventHandler((object s, EventArgs e) =>
                    {
                        try
                        {
                            // On the tick: isCheck and SecondIn both true clear SecondIn and set
                            // ThreeFlag false; both false set ThreeFlag true; only SecondIn true
                            // clears it; isCheck alone changes nothing.
                            if (isCheck && SecondIn)
                            {
                                SecondIn = false;
                                ThreeFlag = false;
                            }
                            else if (!isCheck && (!SecondIn))
                            {
                                SecondIn = false;
                                ThreeFlag = true;
                            }
                            else if (!isCheck && SecondIn)
                            {
                                SecondIn = false;
                            }

                        }
                        catch (Exception ex)
                        {


                        }
                        // Stopping inside the tick makes the timer fire once, even if the checks
                        // above throw.
                        timer2.Stop();
                    });
                    timer2.Start();
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void WorkBenchBt_Click(object sender, RoutedEventArgs e)
        {
            // Opens the address in the CometWorkerURL app setting with the system's default
            // handler.
            var workerUrl = System.Configuration.ConfigurationManager.AppSettings["CometWorkerURL"];
            Process.Start(workerUrl);
        }



        private void HelloLabel_MouseEnter(object sender, MouseEventArgs e)
        {
            LoginPopup.IsOpen = true;
        }

        /// <summary>
        /// Keeps the popup open when the pointer has moved from the label onto PopupGrid or any of
        /// its visual descendants. It finds this by walking up the ancestors of the element
        /// directly under the mouse.
        /// </summary>
        private void HelloLabel_MouseLeave(object sender, MouseEventArgs e)
        {
            DependencyObject hovered = System.Windows.Input.Mouse.DirectlyOver as DependencyObject;
            bool openPopup = false;
            if (hovered != null)
            {
                if (hovered == PopupGrid)
                {
                    openPopup = true;
                }
                else
                {
                    for (DependencyObject parent = VisualTreeHelper.GetParent(hovered); parent != null; parent = VisualTreeHelper.GetParent(parent))
                    {
                        if (parent == PopupGrid)
                        {
                            openPopup = true;
                            break;
                        }
                    }
                }
            }
            if (!openPopup)
            {
                LoginPopup.IsOpen = false;
            }
        }

        /// <summary>
        /// Leaving the popup itself always closes it.
        /// </summary>
        private void Popup_MouseLeave(object sender, MouseEventArgs e)
        {
            LoginPopup.IsOpen = false;
        }

    }
}
