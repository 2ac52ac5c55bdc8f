/*
 * Event handlers for the main window: startup and shutdown, the title-bar buttons, resizing, the
 * auto-capture countdown, switching into U-disk mode, and the buttons that change the active
 * capture module. Window_Loaded builds the shared objects that later handlers use: the skin
 * window, the WM_COPYDATA hook, the USB callback, WiseCaptureTimer and printDocument.
 * Window_Closing tears them down. Most handlers read or write shared state: CfgHandle.iModuleType
 * and SkinType, the CameraHelp camera and preview objects, and isMaxStatus with rcNormal for the
 * hand-made maximize. The module buttons all follow one pattern. They leave U-disk mode if it is
 * active, show one module panel and collapse the rest, set iModuleType, and then call the UiHelper
 * and CfgHandle refreshes that read that new value.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Media;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Windows.Media.Imaging;
using Microsoft.Win32;
using System.Windows.Controls.Primitives;
using RisCaptureLib;
using NPOI.HSSF.Util;
using System.Windows.Interop;
using System.Net.NetworkInformation;
using System.Windows.Media.Effects;
using System.Windows.Resources;
using System.Web.Script.Serialization;
using Spire.Pdf;
using Spire.Pdf.Graphics;
using iTextSharp.text;
using System.Management;
using MySql.Data.MySqlClient;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using NPOI.HSSF.UserModel;
using NPOI.XSSF.UserModel;
using NPOI.SS.UserModel;
using comet.Enums;

namespace comet
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>

    public partial class MainWindow : Window
    {
        #region 事件触发
        /// <summary>
        /// Startup order matters. Configuration is loaded before the skin, language and control
        /// defaults are applied, and the camera count is known before the deferred HID setup runs.
        /// The OCR side is loaded before this window opens (WelComeWindow).
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // The "->01" and "->08" markers bracket the whole startup, so a log that holds only
            // the first marker shows that loading stopped partway through.
            CfgHandle.WriteMessage("Window_Loaded->01");
            string vstr = VersionLabel.Content.ToString();
            // Takes the four characters after the first one of the version label. For example, a
            // label of "V2.05" gives "2.05". A label shorter than five characters makes Substring
            // throw here, before any other setup has run.
            CfgHandle.VersionStr = vstr.Substring(1, 4);

            // The skin window is created once here and reused. skinbt_MouseLeftButtonDown only
            // moves and shows it, and Window_Closing closes it. Setting Owner keeps it above the
            // main window and minimizes it along with the main window.
            iSkinSeletcWindow = new SkinSeletcWindow();
            iSkinSeletcWindow.Owner = this;
            //设置监听
            HwndSource source = HwndSource.FromHwnd(new WindowInteropHelper(this).Handle);
            if (source != null)
            {
                source.AddHook(WndProc);
            }
            // A failure to delete the old log file, such as a locked file, is swallowed so that it
            // cannot stop startup.
            try
            {
                //删除日志文件
                string tempFileName = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\" + "comet.txt";
                if (System.IO.File.Exists(tempFileName))
                {
                    System.IO.File.Delete(tempFileName);
                }
            }
            catch (Exception)
            {
            }
            // Defaults are set before the config file is read, so values missing from the file
            // keep their defaults. The skin and language are applied after loading because both
            // depend on the loaded configuration.
            CameraHelp.InitCameraVideoParams();
            CfgHandle.SetDefaultParmObj();       //设置模块默认的对象值
            CfgHandle.ConfigPramasInit();        //加载程序配置文件数据
            UiHelper.MainUiSkinChange(this);
            CfgHandle.SwitchFormLanguage(this);  //程序界面语言切换
            // CamsCount is kept in a field because the deferred HID timer below reads it again.
            CamsCount = CameraHelp.GetDeviceCount();
            // With no camera, tip 25 is shown and the window is closed.
            if (CamsCount <= 0)
            {
                comet.Msgbox.MsgDialog mMsgDialog = new comet.Msgbox.MsgDialog(null);
                mMsgDialog.TipsIndex = 25;
                mMsgDialog.ShowDialog();
                Close();
            }
            // Control defaults are applied only after both the configuration and the camera count
            // are known.
            CfgHandle.SetControlValueInit(this); //控件默认值设置

            // The double-click handler for the manual crop mask is removed again in
            // Window_Closing, so the static delegate does not keep a reference to a closed window.
            ManualCutMark.DoubleClickMaskDelegate += ManuualCutDoubleClick;

            CameraHelp.CheckDeviceSupport(this);
            // The callback delegate is held in the field pUsbCheckCallback and registered only
            // once, even if Loaded fires a second time.
            if (pUsbCheckCallback == null)
            {
                pUsbCheckCallback = new CameraHelp.UsbCheckCallback(Pro_UsbCheckCallback);
                CameraHelp.SetUsbCheckCallback(pUsbCheckCallback);  //设置USB插拔回回调函数
            }
            // One-shot 250 ms timer: HID opening and camera naming run after Loaded has returned.
            DispatcherTimer timer = new DispatcherTimer();
            timer.Interval = new TimeSpan(0, 0, 0, 0, 250);
            timer.Tick += delegate
            {
                // The timer is stopped first, so the body runs just once.
                timer.Stop();
                if (CamsCount > 0)
                {
                    // The HID device is opened only when a camera exists and CheckHaveHidDevice(0)
                    // returns exactly 1. Any other return value skips it.
                    if (CameraHelp.CheckHaveHidDevice(0) == 1)   //判断是否有自动计数设备
                    {
                        OpenHidDevice();
                    }
                }
                // Camera names are filled in whether or not a HID device was opened.
                CameraHelp.fun_GetCameraName(this);
            };
            timer.Start();

            // The auto-capture timer is created once and left stopped. WiseCapturePro starts and
            // stops it, and each tick goes to WiseCaptureTimerEvent.
            if (WiseCaptureTimer == null)
            {
                WiseCaptureTimer = new DispatcherTimer();
                WiseCaptureTimer.Tick += new EventHandler(WiseCaptureTimerEvent);
                // 300 ms per countdown step; with the starting count of 5 in WiseCapturePro this
                // sets the auto-capture delay.
                WiseCaptureTimer.Interval = new TimeSpan(0, 0, 0, 0, 300);
            }

            // One PrintDocument serves every print job, and its pages are drawn by
            // printDocument_PrintPage.
            printDocument = new System.Drawing.Printing.PrintDocument();
            printDocument.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.printDocument_PrintPage);
            CfgHandle.WriteMessage("Window_Loaded->08");
        }

        //WndProc方法用以响应某个消息
        private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            // 0x004A is WM_COPYDATA. Every other message falls through unchanged.
            switch (msg)
            {
                case 0x004A://发送进程响应消息地址
                    try
                    {
                        // The sender's COPYDATASTRUCT is read from lParam. Its lpData string
                        // carries fields separated by '|', and the first field is a progress value
                        // or a status code.
                        OcrHelp.COPYDATASTRUCT st = (OcrHelp.COPYDATASTRUCT)System.Runtime.InteropServices.Marshal.PtrToStructure(lParam, typeof(OcrHelp.COPYDATASTRUCT));
                        string[] strArray = st.lpData.Split('|');
                        // The message is used only if it has at least two fields and a progress
                        // dialog is marked as open. Without the flag, iProcessDialogex may already
                        // be null.
                        if (strArray.Length > 1 && OcrModule.iProDiaFlag)
                        {
                            try
                            {
                                // "-99" and "-100" are failure codes: tip 12, then the progress
                                // box closes.
                                if (strArray[0] == "-99" || strArray[0] == "-100")
                                {
                                    comet.Msgbox.MsgDialog mMsgDialog = new comet.Msgbox.MsgDialog(null);
                                    mMsgDialog.TipsIndex = 12;
                                    mMsgDialog.ShowDialog();

                                    // The flag is cleared before the dialog is closed and set to
                                    // null, so later messages pass the check above without
                                    // touching the closed dialog.
                                    OcrModule.iProDiaFlag = false;
                                    iProcessDialogex.Close();
                                    iProcessDialogex = null;
                                }
                                else if (strArray[0] == "100")
                                {
                                    // "100" means the work finished. The dialog closes without a
                                    // tip.
                                    OcrModule.iProDiaFlag = false;
                                    iProcessDialogex.Close();
                                    iProcessDialogex = null;
                                }
                                else
                                {
                                    // Any other first field is taken as a percentage. For example,
                                    // "42|..." sets the bar to 42. Text that is not a number
                                    // throws, and the empty catch ignores it.
                                    iProcessDialogex.OcrProgressBar.Value = Convert.ToInt32(strArray[0]);
                                }
                            }
                            catch (Exception)
                            {
                            }
                        }
                    }
                    catch (Exception)
                    {
                    }
                    break;
                default:
                    break;
            }
            // handled is never set to true and zero is returned, so WPF and Windows still process
            // the message as usual.
            return IntPtr.Zero;
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                // OCR is released first. The empty catch keeps a failure here from stopping the
                // rest of the shutdown.
                CfgHandle.loadOcr = false;
                CameraHelp.OCRDeinit(); //释放OCR识别
            }
            catch (Exception)
            {
            }
            ManualCutMark.DoubleClickMaskDelegate -= ManuualCutDoubleClick;
            if (iSkinSeletcWindow != null)
            {
                iSkinSeletcWindow.Close();
            }
            if (iIdInfoWindow != null)
            {
                iIdInfoWindow.Close();
            }
            // The settings window is closed only if it has been opened, which the
            // pVideoSetWindowHaveRun flag records. Otherwise mSetWindow may never have been
            // created.
            if (CfgHandle.pVideoSetWindowHaveRun && mSetWindow != null)
            {
                mSetWindow.Close();
            }
            if (iSupportWindow != null)
            {
                iSupportWindow.Close();
            }
            //更新正反面预览文件路径信息到配置参数
            CfgHandle.SaveNamePrefix(this);

            //更新全局的变量到配置参数
            CfgHandle.WriteConfigPramas();
            // Auto-capture is stopped and the serial port released before the cameras close.
            CfgHandle.CloseAllModuleAutoWiseFun(this);  //关闭自动皮带
            UsartHelp.DenitCOM();
            //关闭相机操作
            CameraHelp.fun_CloseCamera(this);
            CameraHelp.fun_CloseSlaveCamera(this);

            // In U-disk mode, the HID command 0x01 is sent while the device is still open.
            // CloseHidDevice comes only after it.
            if (CfgHandle.isUdiskMode)
            {
                CameraHelp.SendHidCmd(0x01);
            }
            CloseHidDevice();            //延时关闭HID等光源

            // The helper processes are ended by name, so none of them outlive the main window.
            CfgHandle.KillProcess("update");
            CfgHandle.KillProcess("recog");
            CfgHandle.KillProcess("recog_cn");
            CfgHandle.KillProcess("recog_en");
        }

        private void Window_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // The maximized state is judged only by exact equality with the work area. Any other
            // size counts as normal, which resets WindowState and redraws the max/restore icon.
            if (this.Height == SystemParameters.WorkArea.Height && this.Width == SystemParameters.WorkArea.Width)
            {
                isMaxStatus = true;
            }
            else
            {
                isMaxStatus = false;
                this.WindowState = System.Windows.WindowState.Normal;
                // Calling the Enter handler and then the Leave handler swaps the max button to the
                // image for the new isMaxStatus, and leaves the non-hover image showing.
                maxbt_MouseEnter(null, null);
                maxbt_MouseLeave(null, null);
            }
            // A window larger than the work area is resized to fill exactly the work area at 0,0.
            if (this.ActualHeight > SystemParameters.WorkArea.Height || this.ActualWidth > SystemParameters.WorkArea.Width)
            {
                this.WindowState = System.Windows.WindowState.Normal;
                // The current bounds are saved to rcNormal before the window is shrunk, so the
                // restore path in maxbt_MouseLeftButtonDown can return to them.
                rcNormal = new Rect(this.Left, this.Top, this.Width, this.Height);
                this.Left = 0;
                this.Top = 0;
                Rect rc = SystemParameters.WorkArea;
                this.Width = rc.Width;
                this.Height = rc.Height;
            }
            if (CameraHelp.MainCamObj.OpenStatus == true)
            {
                // The live preview is laid out again for the new size, but only while the main
                // camera is open.
                CameraHelp.Display_VideoShow(this);

                if (CameraHelp.SlaveCamObj.OpenStatus == true)
                {
                    // Keeps the slave preview inside the main preview: right and bottom edges
                    // first, then left and top clamped to zero.
                    if ((CameraHelp.pSlaveVideoShowObj.StartX + CameraHelp.pSlaveVideoShowObj.Width) > (CameraHelp.pVideoShowObj.StartX + CameraHelp.pVideoShowObj.Width))
                    {
                        // Example: main StartX 0 and Width 800, slave StartX 700 and Width 200.
                        // Then 900 > 800, so the slave StartX becomes 600. The zero clamps below
                        // run afterwards and win whenever the slave is wider than the main
                        // preview.
                        CameraHelp.pSlaveVideoShowObj.StartX = CameraHelp.pVideoShowObj.StartX + CameraHelp.pVideoShowObj.Width - CameraHelp.pSlaveVideoShowObj.Width;
                    }
                    if ((CameraHelp.pSlaveVideoShowObj.StartY + CameraHelp.pSlaveVideoShowObj.Height) > (CameraHelp.pVideoShowObj.StartY + CameraHelp.pVideoShowObj.Height))
                    {
                        CameraHelp.pSlaveVideoShowObj.StartY = CameraHelp.pVideoShowObj.StartY + CameraHelp.pVideoShowObj.Height - CameraHelp.pSlaveVideoShowObj.Height;
                    }
                    if (CameraHelp.pSlaveVideoShowObj.StartX < 0)
                    {
                        CameraHelp.pSlaveVideoShowObj.StartX = 0;
                    }
                    if (CameraHelp.pSlaveVideoShowObj.StartY < 0)
                    {
                        CameraHelp.pSlaveVideoShowObj.StartY = 0;
                    }
                    // The clamped position is pushed to the slave camera display only after all
                    // four edges have been checked.
                    CameraHelp.Display_SetSlavePosition(this);
                }
            }

            try
            {
                if (CameraHelp.MainCamObj.OpenStatus == true)
                {
                    // The default manual cut region is the centred half of the preview.
                    double StartXPos = CameraHelp.pVideoShowObj.StartX + CameraHelp.pVideoShowObj.Width / 4;
                    // Example: a preview at 0,0 sized 800×600 gives a cut rectangle at 200,150
                    // sized 400×300.
                    double StartYPos = CameraHelp.pVideoShowObj.StartY + CameraHelp.pVideoShowObj.Height / 4;
                    double Width = CameraHelp.pVideoShowObj.Width / 2;
                    double Height = CameraHelp.pVideoShowObj.Height / 2;
                    Rect CutRc = new Rect(StartXPos, StartYPos, Width, Height);
                    ManualCutMark.UpdateMarkAndRegion(CutRc);
                }
            }
            catch (Exception)
            {
            }
            try
            {
                // The OCR image is resized only while its preview image is visible.
                if (ImgPreview.Visibility == Visibility.Visible)
                {
                    OcrMod.OcrImageSizeChange(this);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Starts or cancels the auto-capture countdown from steadiness reports. SteadyFlag 0 means
        /// the image is moving, and 1 means it has settled.
        /// </summary>
        private void WiseCapturePro(int SteadyFlag, int SteadyCount, int cmpFrame)
        {
            try
            {
                // Any SteadyFlag other than 0 or 1 does nothing.
                if (SteadyFlag == 0)
                {
                    if (WiseCaptureTimer != null)
                    {
                        WiseCaptureTimer.Stop();
                        this.WiseCaptureCount = 0;
                        // The page-change tip is cleared only once the steady count has passed 3.
                        // The countdown text is always cleared.
                        if (SteadyCount > 3)
                        {
                            ChangePageTips.Text = "";
                        }
                        TimeTips.Text = "";
                    }
                }
                else if (SteadyFlag == 1)
                {
                    if (WiseCaptureTimer != null)
                    {
                        ChangePageTips.Text = "";
                        // The tip is cleared even when auto-capture is off. Only then does the
                        // method return, leaving the timer stopped.
                        if (!CfgHandle.iAutoWiseFlag)
                        {
                            return;
                        }
                        // Each steady report restarts the countdown from VAL_COUNT. A report of
                        // movement before zero cancels it through the branch above.
                        WiseCaptureTimer.Start();
                        TimeTips.Text = Convert.ToString(VAL_COUNT);
                        WiseCaptureCount = VAL_COUNT;
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Each tick counts down by one and shows the remaining count. At zero the countdown stops
        /// and the capture runs from a one-shot 20 ms timer.
        /// </summary>
        private void WiseCaptureTimerEvent(object sender, EventArgs e)
        {
            // With a starting count of 5, ticks show 4, 3, 2, 1 and then 0. At 0 the capture is
            // scheduled, about 1.5 s after the last steady report.
            WiseCaptureCount--;
            TimeTips.Text = Convert.ToString(WiseCaptureCount);
            if (WiseCaptureCount <= 0)
            {
                ChangePageTips.Text = "";
                TimeTips.Text = "";
                WiseCaptureTimer.Stop();
                DispatcherTimer timer = new DispatcherTimer();
                timer.Interval = new TimeSpan(0, 0, 0, 0, 20);
                timer.Tick += delegate
                {
                    timer.Stop();
                    // The auto flag is checked again after the 20 ms delay, so turning
                    // auto-capture off in that window stops the capture.
                    if (CfgHandle.iAutoWiseFlag)
                    {
                        FunCapture();
                    }
                };
                timer.Start();
            }
        }

        //标题栏双击最大化/还原
        private void TitleTop_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // A double click goes through the same toggle as the max button, which keeps rcNormal
            // and isMaxStatus consistent.
            if (e.ClickCount == 2)
            {
                maxbt_MouseLeftButtonDown(null, null);
            }
        }
        //标题栏拖动
        private void TitleTop_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                // DragMove returns only when the mouse button is released, so the checks below see
                // the window's final position.
                this.DragMove();
                // A window dropped exactly at 0,0 with the work area's size counts as maximized.
                // Any other drop restores the normal state and icon.
                if (this.Height == SystemParameters.WorkArea.Height && this.Width == SystemParameters.WorkArea.Width && this.Left == 0 && this.Top == 0)
                {
                    isMaxStatus = true;
                    maxbt_MouseEnter(null, null);
                    maxbt_MouseLeave(null, null);
                }
                else
                {
                    isMaxStatus = false;
                    this.WindowState = System.Windows.WindowState.Normal;
                    maxbt_MouseEnter(null, null);
                    maxbt_MouseLeave(null, null);
                }
            }
        }

        //语言
        private void langbt_MouseEnter(object sender, MouseEventArgs e)
        {
            // Each skin from 0 to 3 has its own hover image. Any other SkinType leaves the current
            // image in place.
            if (CfgHandle.SkinType == 0)
            {
                this.langbt.Source = new BitmapImage(new Uri("/Images/Language-b.png", UriKind.Relative));
            }
            else if (CfgHandle.SkinType == 1)
            {
                this.langbt.Source = new BitmapImage(new Uri("/Images/Language-g.png", UriKind.Relative));
            }
            else if (CfgHandle.SkinType == 2)
            {
                this.langbt.Source = new BitmapImage(new Uri("/Images/Language-b.png", UriKind.Relative));
            }
            else if (CfgHandle.SkinType == 3)
            {
                this.langbt.Source = new BitmapImage(new Uri("/Images/Language-w.png", UriKind.Relative));
            }
        }
        private void langbt_MouseLeave(object sender, MouseEventArgs e)
        {
            // On leave, each skin gets the image opposite to its hover image, so the button shows
            // a change on hover.
            if (CfgHandle.SkinType == 0)
            {
                this.langbt.Source = new BitmapImage(new Uri("/Images/Language-w.png", UriKind.Relative));
            }
            else if (CfgHandle.SkinType == 1)
            {
                this.langbt.Source = new BitmapImage(new Uri("/Images/Language-b.png", UriKind.Relative));
            }
            else if (CfgHandle.SkinType == 2)
            {
                this.langbt.Source = new BitmapImage(new Uri("/Images/Language-w.png", UriKind.Relative));
            }
            else if (CfgHandle.SkinType == 3)
            {
                this.langbt.Source = new BitmapImage(new Uri("/Images/Language-b.png", UriKind.Relative));
            }
        }
        private void langbt_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // A new language window is created on every click. The flag records that one has been
            // opened.
            iLanguageSelectWindow = new LanguageSelect();
            iLanguageSelectWindow.Owner = this;
            CfgHandle.pSelecedLanguageHaveRun = true;
            iLanguageSelectWindow.Show();
        }
        private void langbt_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
        }

        //最小化
        private void minbt_MouseEnter(object sender, MouseEventArgs e)
        {
            // Skins 0 and 2 share one image set and skins 1 and 3 share the _B set. The same split
            // is used for the min, max and close buttons.
            if (CfgHandle.SkinType == 0)
            {
                this.minbt.Source = new BitmapImage(new Uri("/Images/min_i.png", UriKind.Relative));
            }
            else if (CfgHandle.SkinType == 1)
            {
                this.minbt.Source = new BitmapImage(new Uri("/Images/min_i_B.png", UriKind.Relative));
            }
            else if (CfgHandle.SkinType == 2)
            {
                this.minbt.Source = new BitmapImage(new Uri("/Images/min_i.png", UriKind.Relative));
            }
            else if (CfgHandle.SkinType == 3)
            {
                this.minbt.Source = new BitmapImage(new Uri("/Images/min_i_B.png", UriKind.Relative));
            }
        }
        private void minbt_MouseLeave(object sender, MouseEventArgs e)
        {
            if (CfgHandle.SkinType == 0)
            {
                this.minbt.Source = new BitmapImage(new Uri("/Images/min_n.png", UriKind.Relative));
            }
            else if (CfgHandle.SkinType == 1)
            {
                this.minbt.Source = new BitmapImage(new Uri("/Images/min_n_B.png", UriKind.Relative));
            }
            else if (CfgHandle.SkinType == 2)
            {
                this.minbt.Source = new BitmapImage(new Uri("/Images/min_n.png", UriKind.Relative));
            }
            else if (CfgHandle.SkinType == 3)
            {
                this.minbt.Source = new BitmapImage(new Uri("/Images/min_n_B.png", UriKind.Relative));
            }
        }
        private void minbt_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.WindowState = System.Windows.WindowState.Minimized;
        }

        //最大化
        private void maxbt_MouseEnter(object sender, MouseEventArgs e)
        {
            // While the window is maximized, the button shows the restore ("normal") images
            // instead of the maximize ones.
            if (!isMaxStatus)
            {
                if (CfgHandle.SkinType == 0)
                {
                    this.maxbt.Source = new BitmapImage(new Uri("/Images/max_i.png", UriKind.Relative));
                }
                else if (CfgHandle.SkinType == 1)
                {
                    this.maxbt.Source = new BitmapImage(new Uri("/Images/max_i_B.png", UriKind.Relative));
                }
                else if (CfgHandle.SkinType == 2)
                {
                    this.maxbt.Source = new BitmapImage(new Uri("/Images/max_i.png", UriKind.Relative));
                }
                else if (CfgHandle.SkinType == 3)
                {
                    this.maxbt.Source = new BitmapImage(new Uri("/Images/max_i_B.png", UriKind.Relative));
                }
            }
            else
            {
                if (CfgHandle.SkinType == 0)
                {
                    this.maxbt.Source = new BitmapImage(new Uri("/Images/normal_i.png", UriKind.Relative));
                }
                else if (CfgHandle.SkinType == 1)
                {
                    this.maxbt.Source = new BitmapImage(new Uri("/Images/normal_i_B.png", UriKind.Relative));
                }
                else if (CfgHandle.SkinType == 2)
                {
                    this.maxbt.Source = new BitmapImage(new Uri("/Images/normal_i.png", UriKind.Relative));
                }
                else if (CfgHandle.SkinType == 3)
                {
                    this.maxbt.Source = new BitmapImage(new Uri("/Images/normal_i_B.png", UriKind.Relative));
                }
            }
        }
        private void maxbt_MouseLeave(object sender, MouseEventArgs e)
        {
            if (!isMaxStatus)
            {
                if (CfgHandle.SkinType == 0)
                {
                    this.maxbt.Source = new BitmapImage(new Uri("/Images/max_n.png", UriKind.Relative));
                }
                else if (CfgHandle.SkinType == 1)
                {
                    this.maxbt.Source = new BitmapImage(new Uri("/Images/max_n_B.png", UriKind.Relative));
                }
                else if (CfgHandle.SkinType == 2)
                {
                    this.maxbt.Source = new BitmapImage(new Uri("/Images/max_n.png", UriKind.Relative));
                }
                else if (CfgHandle.SkinType == 3)
                {
                    this.maxbt.Source = new BitmapImage(new Uri("/Images/max_n_B.png", UriKind.Relative));
                }
            }
            else
            {
                if (CfgHandle.SkinType == 0)
                {
                    this.maxbt.Source = new BitmapImage(new Uri("/Images/normal_n.png", UriKind.Relative));
                }
                else if (CfgHandle.SkinType == 1)
                {
                    this.maxbt.Source = new BitmapImage(new Uri("/Images/normal_n_B.png", UriKind.Relative));
                }
                else if (CfgHandle.SkinType == 2)
                {
                    this.maxbt.Source = new BitmapImage(new Uri("/Images/normal_n.png", UriKind.Relative));
                }
                else if (CfgHandle.SkinType == 3)
                {
                    this.maxbt.Source = new BitmapImage(new Uri("/Images/normal_n_B.png", UriKind.Relative));
                }
            }
        }
        public void maxbt_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Maximizing is done by sizing the window to the work area at 0,0, not by
            // WindowState.Maximized. The bounds are saved in rcNormal first so the else branch can
            // restore them.
            if (!isMaxStatus)
            {
                rcNormal = new Rect(this.Left, this.Top, this.Width, this.Height);
                this.Left = 0;
                this.Top = 0;
                Rect rc = System.Windows.SystemParameters.WorkArea;
                this.Width = rc.Width;
                this.Height = rc.Height;
                isMaxStatus = true;
                // Calling Enter and then Leave swaps the icon to match the new isMaxStatus.
                maxbt_MouseEnter(null, null);
                maxbt_MouseLeave(null, null);
            }
            else
            {
                // Restores the bounds saved by the last maximize, or by the oversize handling in
                // Window_SizeChanged.
                this.Left = rcNormal.Left;
                this.Top = rcNormal.Top;
                this.Width = rcNormal.Width;
                this.Height = rcNormal.Height;
                isMaxStatus = false;
                maxbt_MouseEnter(null, null);
                maxbt_MouseLeave(null, null);
            }
        }

        //关闭
        private void closebt_MouseEnter(object sender, MouseEventArgs e)
        {
            if (CfgHandle.SkinType == 0)
            {
                this.closebt.Source = new BitmapImage(new Uri("/Images/close_i.png", UriKind.Relative));
            }
            else if (CfgHandle.SkinType == 1)
            {
                this.closebt.Source = new BitmapImage(new Uri("/Images/close_i_B.png", UriKind.Relative));
            }
            else if (CfgHandle.SkinType == 2)
            {
                this.closebt.Source = new BitmapImage(new Uri("/Images/close_i.png", UriKind.Relative));
            }
            else if (CfgHandle.SkinType == 3)
            {
                this.closebt.Source = new BitmapImage(new Uri("/Images/close_i_B.png", UriKind.Relative));
            }
        }
        private void closebt_MouseLeave(object sender, MouseEventArgs e)
        {
            if (CfgHandle.SkinType == 0)
            {
                this.closebt.Source = new BitmapImage(new Uri("/Images/close_n.png", UriKind.Relative));
            }
            else if (CfgHandle.SkinType == 1)
            {
                this.closebt.Source = new BitmapImage(new Uri("/Images/close_n_B.png", UriKind.Relative));
            }
            else if (CfgHandle.SkinType == 2)
            {
                this.closebt.Source = new BitmapImage(new Uri("/Images/close_n.png", UriKind.Relative));
            }
            else if (CfgHandle.SkinType == 3)
            {
                this.closebt.Source = new BitmapImage(new Uri("/Images/close_n_B.png", UriKind.Relative));
            }
        }
        private void closebt_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
        }
        private void closebt_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // The window closes on mouse-up, not mouse-down. Close raises Window_Closing, which
            // does all of the device and config teardown.
            IsLogined = 0;
            if (CfgHandle.IsWaterMakeRun)
            {
                CfgHandle.IsWaterMakeRun = false;
            }
            this.Close();
        }

        //皮肤选择
        private void skinbt_MouseEnter(object sender, MouseEventArgs e)
        {
            // Only skins 0 to 2 are handled here. Under skin 3 the skin button keeps its current
            // image.
            if (CfgHandle.SkinType == 0)
            {
                this.skinbt.Source = new BitmapImage(new Uri("/Images/skin_i.png", UriKind.Relative));
            }
            else if (CfgHandle.SkinType == 1)
            {
                this.skinbt.Source = new BitmapImage(new Uri("/Images/skin_i_B.png", UriKind.Relative));
            }
            else if (CfgHandle.SkinType == 2)
            {
                this.skinbt.Source = new BitmapImage(new Uri("/Images/skin_i.png", UriKind.Relative));
            }
        }
        private void skinbt_MouseLeave(object sender, MouseEventArgs e)
        {
            if (CfgHandle.SkinType == 0)
            {
                this.skinbt.Source = new BitmapImage(new Uri("/Images/skin_n.png", UriKind.Relative));
            }
            else if (CfgHandle.SkinType == 1)
            {
                this.skinbt.Source = new BitmapImage(new Uri("/Images/skin_n_B.png", UriKind.Relative));
            }
            else if (CfgHandle.SkinType == 2)
            {
                this.skinbt.Source = new BitmapImage(new Uri("/Images/skin_n.png", UriKind.Relative));
            }
        }
        private void skinbt_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            iSkinSeletcWindow.Top = 20;
            // The skin window is placed 20 from the top, with its left edge 400 in from the main
            // window's right edge. For example, Left 100 and ActualWidth 1280 give 980.
            iSkinSeletcWindow.Left = this.Left + this.ActualWidth - 380 - 20;
            iSkinSeletcWindow.Show();
        }
        #endregion

        #region U盘模式切换函数
        public void SwitchUdiskOrCameraMode(int changeType)
        {
            // The drive count is stored before the switch command is sent, so it reflects the
            // drives present beforehand.
            string[] driverArry = Environment.GetLogicalDrives();
            TmpDriverCount = driverArry.Length;

            // The HID device is closed and opened again before the command. The HID path below
            // sends its command on this freshly opened device.
            CloseHidDevice();

            OpenHidDevice();

            // The command goes over the serial port when ch340Flag is set, and over HID otherwise.
            // It never goes over both.
            if (UsartHelp.ch340Flag)
            {
                UsartHelp.mSerialPort.Write(txbufToUdisk, 0, txbufToUdisk.Length);//串口发送切换为U盘模式命令
            }
            else
            {
                CameraHelp.SendHidCmd(1);//发送切换为U盘模式命令
            }
            // The wait dialog receives changeType unchanged.
            StartUdiskWaitDialog(changeType);
        }
        #endregion

        #region 实时显示

        private void CamCanvas_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // The preview is laid out again only while the main camera is open, the same condition
            // that Window_SizeChanged uses.
            if (CameraHelp.MainCamObj.OpenStatus == true)
            {
                CameraHelp.Display_VideoShow(this);
            }
        }
        #endregion

        #region 界面下方按钮响应函数
        //共用拍摄
        public void ShootBt_Click(object sender, RoutedEventArgs e)
        {
            // The laser is turned off over serial only on the device type that IsWenGaoTai == 1
            // selects, and only when the serial link is up.
            if (UsartHelp.ch340Flag && CameraHelp.IsWenGaoTai == 1)
            {
                UsartHelp.mSerialPort.Write(txbufToRadiumOFF, 0, txbufToRadiumOFF.Length);//串口发送关闭激光
            }
            // This check reads the previous module, so it must run before iModuleType is changed
            // below. It switches the hardware out of U-disk mode.
            if (CfgHandle.iModuleType == (int)ModuleType.Udisk)
            {
                SwitchUdiskOrCameraMode(1);
            }
            CameraHelp.SetShowReferenceLine(false);
            this.DocumentMod.Visibility = Visibility.Collapsed;
            this.BooktMod.Visibility = Visibility.Collapsed;
            this.CertMod.Visibility = Visibility.Collapsed;
            this.RecordtMod.Visibility = Visibility.Collapsed;
            this.BarQrMod.Visibility = Visibility.Collapsed;
            this.UdiskMod.Visibility = Visibility.Collapsed;
            this.AiPicMod.Visibility = Visibility.Collapsed;
            this.ShootMod.Visibility = Visibility.Visible;
            this.OcrTextMod.Visibility = Visibility.Collapsed;
            this.OcrMod.Visibility = Visibility.Collapsed;
            this.ContractMod.Visibility = Visibility.Collapsed;
            this.bt_shoot.SetResourceReference(ContentProperty, "BTtxt_Shoot");
            CameraHelp.SetInvoiceMode(false);
            this.InvoiceTips.Visibility = Visibility.Collapsed;
            // iModuleType is set before the UiHelper and CfgHandle calls, because they receive the
            // new value.
            CfgHandle.iModuleType = (int)ModuleType.Shoot;
            UiHelper.UpdateFuntionButtonUI(this, CfgHandle.iModuleType);
            UiHelper.UpdateFunImgIcon(this, CfgHandle.iModuleType);

            // The selected camera index is read here and used later when barcode and QR
            // recognition is turned off for that camera.
            int n = this.DevNameCbBox.SelectedIndex;
            this.bt_export.Visibility = Visibility.Visible;
            this.PhotoPanel.Visibility = Visibility.Collapsed;
            this.CombinePanel.Visibility = Visibility.Collapsed;
            this.iIdInfoWindow.Visibility = Visibility.Hidden;
            // Auto-capture is closed for the new module before the Shoot panel gets its change
            // event.
            CfgHandle.ChangeModule_CloseAutoWise(this, CfgHandle.iModuleType, false);
            this.ShootMod.ModuleChangeEvent();
            this.tool_ctl.bt_assistcam.Visibility = Visibility.Collapsed;

            #region 关闭辅助相机
            // Shoot mode hides the helper-camera button, so an open slave camera is closed as
            // well.
            if (CameraHelp.SlaveCamObj.OpenStatus == true)
            {
                CameraHelp.fun_CloseSlaveCamera(this);
            }
            #endregion

            #region 关闭拼接
            // Image joining is turned off in both the config flag and the camera parameters, and
            // barcode and QR recognition is disabled for the selected camera.
            CfgHandle.pJoinCameraImg = false;
            CameraHelp.SetZhanPinParams(false, 0, 0, 0, 0, 0, 0);
            CameraHelp.SetRecogBarQrCode(n, 0);
            #endregion

            #region 调整手动菜单到初始状态
            //调整初始化
            CfgHandle.ManuaMarkInitRefresh(this);
            #endregion
            this.tool_ctl.bt_set.Visibility = Visibility.Visible;
            this.tool_ctl.bt_focus.Visibility = Visibility.Visible;
            this.tool_ctl.Visibility = Visibility.Visible;
            // Decides between the live camera and a still image based on the module that was just
            // set.
            CfgHandle.ShowCameraOrImage(CfgHandle.iModuleType, this);
            this.Focus();
        }

        //文件
        public void DocumentBt_Click(object sender, RoutedEventArgs e)
        {
            // Switching modules is ignored while a recording is running.
            if (IsRecording)
            {
                return;
            }
            // Restores the function buttons that U-disk mode had hidden, and clears the flag so
            // this runs only once.
            if (this.IsUdiskBt == 1)
            {
                this.bt_shoot.Visibility = Visibility.Visible;
                this.OcrBt.Visibility = Visibility.Visible;
                this.AiPicBt.Visibility = Visibility.Visible;
                this.OCRTextBt.Visibility = Visibility.Visible;
                this.DocumentConvertBt.Visibility = Visibility.Visible;
                this.BookBt.Visibility = Visibility.Visible;
                this.CertBt.Visibility = Visibility.Visible;
                this.BarQrBt.Visibility = Visibility.Visible;
                this.RecordBt.Visibility = Visibility.Visible;
                IsUdiskBt = 0;
            }
            // Marks Document as the active mode and clears all the other mode and recognition
            // flags.
            IsDocument = 1;
            IsWhichAiPic = 0;
            IsAddWaterMake = 0;
            IsTableRecog = 0;
            IsDocumentRecog = 0;
            IsCardRecog = 0;
            ISTicketRecog = 0;
            IsWhichMode = 0;
            if (UsartHelp.ch340Flag && CameraHelp.IsWenGaoTai == 1)
            {
                UsartHelp.mSerialPort.Write(txbufToRadiumOff, 0, txbufToRadiumOff.Length);//串口发送关闭雷达模式命令
            }
            if (CfgHandle.iModuleType == (int)ModuleType.Udisk)
            {
                SwitchUdiskOrCameraMode(1);
            }
            // Leaving the OCR, OCR text, document conversion or AI picture module re-enables the
            // shoot button and starts the photo list and its counter over.
            if (CfgHandle.iModuleType == (int)ModuleType.OCR || CfgHandle.iModuleType == (int)ModuleType.OCRText || CfgHandle.iModuleType == (int)ModuleType.DocumentConvert || CfgHandle.iModuleType == (int)ModuleType.AiPic)
            {
                this.bt_shoot.IsEnabled = true;
                CfgHandle.photoOrder = 0;
                this.PhotoList.Items.Clear();
            }
            // The reference line is turned off here. Only BookBt_Click turns it on.
            CameraHelp.SetShowReferenceLine(false);
            this.DocumentMod.Visibility = Visibility.Visible;
            this.BooktMod.Visibility = Visibility.Collapsed;
            this.CertMod.Visibility = Visibility.Collapsed;
            this.BarQrMod.Visibility = Visibility.Collapsed;
            this.RecordtMod.Visibility = Visibility.Collapsed;
            this.ShootMod.Visibility = Visibility.Collapsed;
            this.AiPicMod.Visibility = Visibility.Collapsed;
            this.OcrTextMod.Visibility = Visibility.Collapsed;
            this.UdiskMod.Visibility = Visibility.Collapsed;
            this.OcrMod.Visibility = Visibility.Collapsed;
            this.ContractMod.Visibility = Visibility.Collapsed;
            this.DocConvertMod.Visibility = Visibility.Collapsed;
            this.ConvertIcon.Visibility = Visibility.Collapsed;
            this.DescriptionOfTheFunction.Visibility = Visibility.Collapsed;
            this.Remark1.Visibility = Visibility.Collapsed;
            this.Remark2.Visibility = Visibility.Collapsed;
            this.bt_shoot.Visibility = Visibility.Visible;
            this.bt_shoot.SetResourceReference(ContentProperty, "BTtxt_Shoot");
            this.bt_export.SetResourceReference(ContentProperty, "BTtxt_OCR");
            CameraHelp.SetInvoiceMode(false);
            this.InvoiceTips.Visibility = Visibility.Collapsed;
            // iModuleType is set before the UiHelper and CfgHandle calls, which receive the new
            // value.
            CfgHandle.iModuleType = (int)ModuleType.Document;
            UiHelper.UpdateFuntionButtonUI(this, CfgHandle.iModuleType);
            UiHelper.UpdateFunImgIcon(this, CfgHandle.iModuleType);
            int n = this.DevNameCbBox.SelectedIndex;
            this.bt_export.Visibility = Visibility.Visible;
            this.PhotoPanel.Visibility = Visibility.Visible;
            this.CombinePanel.Visibility = Visibility.Collapsed;
            this.iIdInfoWindow.Visibility = Visibility.Hidden;
            this.UpdateSelectBtIcon();
            CfgHandle.ChangeModule_CloseAutoWise(this, CfgHandle.iModuleType, false);
            this.DocumentMod.ModuleChangeEvent();
            // The device count is queried again, not taken from CamsCount, so a camera plugged in
            // after startup is counted. The helper-camera button appears only with two or more
            // cameras.
            int deviceCount = CameraHelp.GetDeviceCount();
            #region 相机数大于1则显示辅助相机，否则隐藏辅助相机
            if (deviceCount > 1)
            {
                this.tool_ctl.bt_assistcam.Visibility = Visibility.Visible;
            }
            else
            {
                this.tool_ctl.bt_assistcam.Visibility = Visibility.Collapsed;
            }
            #endregion
            #region 关闭拼接
            // Only the joining parameters are reset. Unlike Shoot and Book, this path leaves
            // pJoinCameraImg and any open slave camera as they are.
            CameraHelp.SetZhanPinParams(false, 0, 0, 0, 0, 0, 0);
            CameraHelp.SetRecogBarQrCode(n, 0);
            #endregion
            #region 默认拍摄文档决定视频设置是否enable
            // The join settings in the settings window are enabled only if that window exists,
            // which the flag records.
            if (CfgHandle.pVideoSetWindowHaveRun)
            {
                this.mSetWindow.JoinCamGroupBox.IsEnabled = true;
            }
            this.tool_ctl.bt_set.Visibility = Visibility.Visible;
            this.tool_ctl.bt_focus.Visibility = Visibility.Visible;
            this.tool_ctl.Visibility = Visibility.Visible;
            #region 调整手动菜单到初始状态
            //调整初始化
            CfgHandle.ManuaMarkInitRefresh(this);
            #endregion
            #endregion
            // The photo list is cleared on every switch to Document, not just when leaving the OCR
            // group of modules.
            this.PhotoList.Items.Clear();
            CfgHandle.ShowCameraOrImage(CfgHandle.iModuleType, this);
            this.Focus();
        }

        //书籍
        public void BookBt_Click(object sender, RoutedEventArgs e)
        {
            // Switching to Book is ignored while a recording is running.
            if (IsRecording)
            {
                return;
            }
            // Clears the document flag and every recognition flag, so Book mode starts with none
            // of them set.
            IsDocument = 0;
            IsAddWaterMake = 0;
            IsWhichAiPic = 0;
            IsDocumentRecog = 0;
            IsTableRecog = 0;
            IsCardRecog = 0;
            ISTicketRecog = 0;
            IsWhichMode = 0;
            if (UsartHelp.ch340Flag && CameraHelp.IsWenGaoTai == 1)
            {
                UsartHelp.mSerialPort.Write(txbufToRadiumOff, 0, txbufToRadiumOff.Length);//串口发送关闭雷达模式命令
            }
            if (CfgHandle.iModuleType == (int)ModuleType.Udisk)
            {
                SwitchUdiskOrCameraMode(1);
            }
            // Same reset as in DocumentBt_Click when arriving from the OCR, OCR text, document
            // conversion or AI picture module.
            if (CfgHandle.iModuleType == (int)ModuleType.OCR || CfgHandle.iModuleType == (int)ModuleType.OCRText || CfgHandle.iModuleType == (int)ModuleType.DocumentConvert || CfgHandle.iModuleType == (int)ModuleType.AiPic)
            {
                this.bt_shoot.IsEnabled = true;
                CfgHandle.photoOrder = 0;
                this.PhotoList.Items.Clear();
            }
            // Book mode is the only one of these three buttons that turns on the reference line.
            CameraHelp.SetShowReferenceLine(true);
            this.DocumentMod.Visibility = Visibility.Collapsed;
            this.BooktMod.Visibility = Visibility.Visible;
            this.CertMod.Visibility = Visibility.Collapsed;
            this.BarQrMod.Visibility = Visibility.Collapsed;
            this.RecordtMod.Visibility = Visibility.Collapsed;
            this.AiPicMod.Visibility = Visibility.Collapsed;
            this.OcrTextMod.Visibility = Visibility.Collapsed;
            this.ShootMod.Visibility = Visibility.Collapsed;
            this.UdiskMod.Visibility = Visibility.Collapsed;
            this.OcrMod.Visibility = Visibility.Collapsed;
            this.ContractMod.Visibility = Visibility.Collapsed;
            this.DocConvertMod.Visibility = Visibility.Collapsed;
            this.ConvertIcon.Visibility = Visibility.Collapsed;
            this.DescriptionOfTheFunction.Visibility = Visibility.Collapsed;
            this.Remark1.Visibility = Visibility.Collapsed;
            this.Remark2.Visibility = Visibility.Collapsed;
            this.bt_shoot.Visibility = Visibility.Visible;
            this.bt_shoot.SetResourceReference(ContentProperty, "BTtxt_Shoot");
            this.bt_export.SetResourceReference(ContentProperty, "BTtxt_OCR");
            CameraHelp.SetInvoiceMode(false);
            this.InvoiceTips.Visibility = Visibility.Collapsed;
            // iModuleType is set before the UiHelper refreshes and before the module change event
            // that follow.
            CfgHandle.iModuleType = (int)ModuleType.Book;
            UiHelper.UpdateFuntionButtonUI(this, CfgHandle.iModuleType);
            UiHelper.UpdateFunImgIcon(this, CfgHandle.iModuleType);
            int n = this.DevNameCbBox.SelectedIndex;
            this.bt_export.Visibility = Visibility.Visible;
            this.PhotoPanel.Visibility = Visibility.Visible;
            this.CombinePanel.Visibility = Visibility.Collapsed;
            this.iIdInfoWindow.Visibility = Visibility.Hidden;
            this.UpdateSelectBtIcon();
            CfgHandle.ChangeModule_CloseAutoWise(this, CfgHandle.iModuleType, false);
            this.BooktMod.ModuleChangeEvent();
            #region 如果是图书扫描，隐藏辅助相机
            // Book mode does not use the helper camera. The button is hidden and any open slave
            // camera is closed.
            this.tool_ctl.bt_assistcam.Visibility = Visibility.Collapsed;
            if (CameraHelp.SlaveCamObj.OpenStatus == true)
            {
                CameraHelp.fun_CloseSlaveCamera(this);
            }
            #endregion
            #region 关闭拼接
            // The join flag is cleared, so joining stays off in Book mode.
            CfgHandle.pJoinCameraImg = false;
            CameraHelp.SetRecogBarQrCode(n, 0);
            #endregion
            #region 默认图书扫描决定视频设置是否enable
            // Joining is disabled in the settings window while in Book mode, but only if that
            // window exists.
            if (CfgHandle.pVideoSetWindowHaveRun)
            {
                this.mSetWindow.JoinCamGroupBox.IsEnabled = false;
            }
            this.tool_ctl.bt_set.Visibility = Visibility.Visible;
            this.tool_ctl.bt_focus.Visibility = Visibility.Visible;
            this.tool_ctl.Visibility = Visibility.Visible;
            #region 调整手动菜单到初始状态
            //调整初始化
            CfgHandle.ManuaMarkInitRefresh(this);
            #endregion
            #endregion
            // The merge selection area is hidden when Book mode is entered.
            this.MergeSelectArea.Visibility = Visibility.Collapsed;
            this.PhotoList.Items.Clear();
            // Shows either the live camera or a still image for Book mode, then gives focus back
            // to the window.
            CfgHandle.ShowCameraOrImage(CfgHandle.iModuleType, this);
            this.Focus();
        }

        #endregion
    }
}
