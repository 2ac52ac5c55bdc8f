/*
 * Runs the main window's life cycle and title-bar chrome. This covers startup wiring of cameras,
 * configuration, OCR engine, HID device and timers, shutdown teardown, resize handling and the
 * auto-capture countdown. Window_Loaded runs the startup sequence, and Ocrcallbackset repeats
 * nearly the same sequence on the UI thread when OcrCallback reports the OCR engine's load result.
 * WiseCapturePro arms or stops the shared WiseCaptureTimer, whose ticks in WiseCaptureTimerEvent
 * count WiseCaptureCount down and finally trigger FunCapture. WndProc turns copy-data messages
 * into progress-dialog updates, while the title-bar handlers share isMaxStatus and rcNormal to
 * emulate maximize and restore by resizing to the work area, swapping button images by
 * CfgHandle.SkinType.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using System.Windows.Interop;
using System.Runtime.InteropServices;
using JALDEFEN.Msgbox;
using JALDEFEN.ProcessDialog;
using System.Drawing.Printing;
using JALDEFEN.OcrFun;
using ExcelHelp;

namespace JALDEFEN
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Closed in Window_Closing when it is non-null.
        /// </summary>
        private SupportWindow iSupportWindow;

        /// <summary>
        /// Reacts to a steadiness report. SteadyFlag 0 stops the countdown and clears its tips,
        /// SteadyFlag 1 restarts it from 5 when auto capture is on, and any other flag value does
        /// nothing. Both paths do nothing while WiseCaptureTimer is still null, which holds until
        /// Window_Loaded or Ocrcallbackset creates it.
        /// </summary>
        private void WiseCapturePro(int SteadyFlag, int SteadyCount, int cmpFrame)
        {
            // Any exception thrown while updating the timer or the tip texts is swallowed, so the
            // call never propagates an error to its caller.
            try
            {
                if (SteadyFlag == 0)
                {
                    if (WiseCaptureTimer != null)
                    {
                        WiseCaptureTimer.Stop();
                        // Resetting the count means the next SteadyFlag 1 starts a fresh countdown
                        // rather than resuming an old one.
                        this.WiseCaptureCount = 0;

                        // The page-change tip is cleared only after more than three steady
                        // reports; SteadyCount 4 clears it while 3 leaves it showing. The
                        // countdown text is cleared either way.
                        if (SteadyCount > 3)
                        {
                            ChangePageTips.Text = "";
                        }
                        TimeTips.Text = "";
                    }  
                }
                else if(SteadyFlag == 1)
                {
                    if (WiseCaptureTimer != null)
                    {
                        ChangePageTips.Text = "";
                        // With auto capture switched off, the tip is still cleared but the timer
                        // is not started, so no capture follows.
                        if (!CfgHandle.iAutoWiseFlag)
                        {
                            return;
                        }

                        // A count of 5 with the 300 ms interval set at startup gives five ticks,
                        // about 1.5 seconds, before WiseCaptureTimerEvent schedules the capture.
                        WiseCaptureTimer.Start();
                        TimeTips.Text = Convert.ToString(5);
                        WiseCaptureCount = 5;
                    }
                    else
                    {
                        return;
                    }        
                    
                }
            }
            catch (Exception)
            {
            }

           
        }

        /// <summary>
        /// Each tick of WiseCaptureTimer lowers the countdown and shows it. Starting from 5, the
        /// display reads 4, 3, 2 and 1, and the tick that reaches 0 ends the countdown.
        /// </summary>
        private void WiseCaptureTimerEvent(object sender, EventArgs e)
        {
            WiseCaptureCount--;
            TimeTips.Text = Convert.ToString(WiseCaptureCount);
            if (WiseCaptureCount <= 0)
            {
                ChangePageTips.Text = "";
                TimeTips.Text = "";
                // The repeating timer is stopped first so the capture fires only once. FunCapture
                // is then deferred by 20 ms through a one-shot timer that stops itself on its
                // first tick.
                WiseCaptureTimer.Stop();
                DispatcherTimer timer = new DispatcherTimer();
                timer.Interval = new TimeSpan(0, 0, 0, 0, 20);
                timer.Tick += delegate
                {
                    timer.Stop();
                    // The flag is read again when the one-shot timer fires, so switching auto
                    // capture off during those last 20 ms still suppresses the capture.
                    if (CfgHandle.iAutoWiseFlag)
                    {
                        FunCapture();
                    }
                };
                timer.Start();
            }
        }

        //WndProc方法用以响应某个消息
        private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            MainWindow mMainWindow = (MainWindow)this.Owner;
            // Installed through HwndSource.AddHook. Only the Windows copy-data message 0x004A is
            // acted on, and every other message falls through with handled left as passed in.
            switch (msg)
            {
                case 0x004A://发送进程响应消息地址
                    try
                    {
                        // The sender's payload is marshalled into a COPYDATASTRUCT and split on
                        // '|'. Only the first field is used, but at least two fields are required,
                        // so a bare "57" is ignored while "57|x" sets the progress bar to 57.
                        OcrHelp.COPYDATASTRUCT st = (OcrHelp.COPYDATASTRUCT)Marshal.PtrToStructure(lParam, typeof(OcrHelp.COPYDATASTRUCT));
                        string[] strArray = st.lpData.Split('|');
                        // Messages are acted on only while OcrModule.iProDiaFlag is set. The
                        // branches below clear it, so any later message becomes a no-op until the
                        // flag is set again.
                        if (strArray.Length > 1 && OcrModule.iProDiaFlag)
                        {
                            try
                            {
                                // -99 and -100 are handled identically: the tip 12 dialog is shown
                                // modally, which blocks here until it is dismissed, and then the
                                // progress dialog is closed. iProcessDialogex keeps its reference
                                // in these two branches.
                                if (strArray[0] == "-99")
                                {
                                    MsgDialog mMsgDialog = new MsgDialog();
                                    mMsgDialog.TipsIndex = 12;
                                    mMsgDialog.ShowDialog();

                                    OcrModule.iProDiaFlag = false;
                                    iProcessDialogex.Close();
                                }
                                else if (strArray[0] == "-100")
                                {
                                    MsgDialog mMsgDialog = new MsgDialog();
                                    mMsgDialog.TipsIndex = 12;
                                    mMsgDialog.ShowDialog();

                                    OcrModule.iProDiaFlag = false;
                                    iProcessDialogex.Close();
                                }
                                else if (strArray[0] == "100")
                                {
                                    // 100 closes the progress dialog without showing a message and
                                    // drops the reference.
                                    OcrModule.iProDiaFlag = false;
                                    iProcessDialogex.Close();
                                    iProcessDialogex = null;
                                }
                                else
                                {
                                    // Any other first field is parsed as the progress value. A
                                    // non-numeric field throws FormatException, which the inner
                                    // catch swallows, leaving the bar unchanged.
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

            return hwnd;
        }
        /// <summary>
        /// Startup sequence run when the window loads; each WriteMessage call marks a numbered step
        /// in CfgHandle's log. Ocrcallbackset repeats most of these steps when the OCR engine
        /// reports back.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            CfgHandle.WriteMessage("Window_Loaded->01");
            string vstr = VersionLabel.Content.ToString();
            // Takes four characters starting at index 1 of the version label, so "V2.05" gives
            // "2.05". The label must hold at least five characters, or Substring throws.
            CfgHandle.VersionStr = vstr.Substring(1,4);

            // The skin selection window is owned by this window, so it stays above it;
            // Window_Closing closes it.
            iSkinSeletcWindow = new SkinSeletcWindow();
            iSkinSeletcWindow.Owner = this;
            CfgHandle.WriteMessage("Window_Loaded->02");
            //设置监听
            HwndSource source = HwndSource.FromHwnd(new WindowInteropHelper(this).Handle);
            if (source != null)
            {
                source.AddHook(WndProc);
            }
            CfgHandle.WriteMessage("Window_Loaded->03");
            try
            {
                //删除日志文件
                string tempFileName = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\" + "comet.txt";
                if (File.Exists(tempFileName))
                {
                    File.Delete(tempFileName);
                }
            }
            catch (Exception)
            {

            }
            CfgHandle.WriteMessage("Window_Loaded->04");
            // Camera parameters and module defaults are set before the configuration file is
            // loaded, so loaded values override the defaults. The skin and language are then
            // applied to the UI.
            CameraHelp.InitCameraVideoParams();
            CfgHandle.SetDefaultParmObj();       //设置模块默认的对象值
            CfgHandle.ConfigPramasInit();        //加载程序配置文件数据
            UiHelper.MainUiSkinChange(this);
            CfgHandle.WriteMessage("Window_Loaded->05");
            CfgHandle.SwitchFormLanguage(this);  //程序界面语言切换
            // With no camera, a message is shown and Close is requested, but the method keeps
            // running. The deferred timer below checks CamsCount again, so OCR and HID start are
            // skipped in that case.
            CamsCount = CameraHelp.GetDeviceCount();
            if (CamsCount <= 0)
            {
                MsgDialog mMsgDialog = new MsgDialog();
                mMsgDialog.TipsIndex = 25;
                mMsgDialog.ShowDialog();
                Close();
            }
            CfgHandle.WriteMessage("Window_Loaded->06");
            CfgHandle.SetControlValueInit(this); //控件默认值设置
    
            // Subscribed with += only. Ocrcallbackset removes the handler before adding it, so the
            // handler stays registered once when both methods run.
            ManualCutMark.DoubleClickMaskDelegate += ManuualCutDoubleClick;

            CameraHelp.CheckDeviceSupport(this);
            // The null check registers the USB callback only once and keeps the delegate in
            // pUsbCheckCallback for the window's lifetime.
            if (pUsbCheckCallback == null)
            {
                pUsbCheckCallback = new CameraHelp.UsbCheckCallback(Pro_UsbCheckCallback);
                CameraHelp.SetUsbCheckCallback(pUsbCheckCallback);  //设置USB插拔回回调函数
            }
            // One-shot timer that stops itself on its first tick, 250 ms later. This way the OCR
            // process start, engine load, language loading and HID open all run after Loaded has
            // returned.
            DispatcherTimer timer = new DispatcherTimer();
            timer.Interval = new TimeSpan(0, 0, 0, 0, 250);
            timer.Tick += delegate
            {
                timer.Stop();
                
                if (CamsCount > 0)
                {
                    try
                    {
                        // An exception anywhere in OCR start or language loading is swallowed, so
                        // the HID check and camera name lookup below still run.
                        OcrHelp.StartOcrProcessExC();
                        OcrHelp.loadEngine();
                        DocumentMod.LoadOcrLanguage();
                        BooktMod.LoadOcrLanguage();
                        OcrMod.LoadOcrLanguage();
                        CfgHandle.OcrLoadFailToDoUi(this);
                    }
                    catch (Exception)
                    {

                    }

                    // The HID device is opened only when the check returns exactly 1 and at least
                    // one camera was counted.
                    if (CameraHelp.CheckHaveHidDevice(0) == 1)   //判断是否有自动计数设备
                    {
                        OpenHidDevice();
                    }
                }
                // The camera name is fetched even when no camera was counted.
                CameraHelp.fun_GetCameraName(this);
            };
            timer.Start();

            // The null check lets this method and Ocrcallbackset share one WiseCaptureTimer;
            // without it, a second timer with its own tick handler would be created.
            if (WiseCaptureTimer == null)
            {
                WiseCaptureTimer = new DispatcherTimer();
                WiseCaptureTimer.Tick += new EventHandler(WiseCaptureTimerEvent);
                WiseCaptureTimer.Interval = new TimeSpan(0, 0, 0, 0, 300);
            }

            // A new PrintDocument replaces any earlier one each time this runs, with its PrintPage
            // event wired to printDocument_PrintPage.
            printDocument = new System.Drawing.Printing.PrintDocument();
            printDocument.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.printDocument_PrintPage);

            CfgHandle.WriteMessage("Window_Loaded->07");
            CfgHandle.WriteMessage("Window_Loaded->08");
        }
        /// <summary>
        /// Registers OcrCallback with the camera library before calling OCRInit, so the callback is
        /// in place for any result the init reports.
        /// </summary>
        public void startOcrInit()
        {
            CameraHelp.OCRRESULTCALLBACK OcrCbObj = new CameraHelp.OCRRESULTCALLBACK(OcrCallback);
            CameraHelp.SetOcrCallBack(OcrCbObj);
            CameraHelp.OCRInit();
        }

        public delegate void OcrDelegate(Boolean loadResult, Boolean isRecogFinish, int proValue, IntPtr filepath);

        /// <summary>
        /// Hands the result to the UI thread. BeginInvoke queues Ocrcallbackset on the window's
        /// dispatcher with the same four arguments and returns 0 at once, without waiting for the
        /// handler to run.
        /// </summary>
        public int OcrCallback(Boolean loadResult, Boolean isRecogFinish, int proValue, IntPtr filepath)
        {
            OcrDelegate Ocrindar = new OcrDelegate(Ocrcallbackset);
            this.Dispatcher.BeginInvoke(Ocrindar, new object[] { loadResult, isRecogFinish, proValue, filepath });
            return 0;
        }

        /// <summary>
        /// Runs on the UI thread with the OCR load result. Both branches repeat the Window_Loaded
        /// steps and differ only in the value stored in CfgHandle.loadOcr. Compared with
        /// Window_Loaded, they delete a differently named file, wait 500 ms instead of 250 ms
        /// before the HID check, and load the OCR languages at the end rather than inside the
        /// timer.
        /// </summary>
        private void Ocrcallbackset(Boolean loadResult, Boolean isRecogFinish, int proValue, IntPtr filepath)
        {
            if (loadResult == true)
            {
                // Window_Closing resets this flag to false before deinitializing the engine.
                CfgHandle.loadOcr = true;
                CfgHandle.WriteMessage("Window_Loaded->01");
                string vstr = VersionLabel.Content.ToString();
                CfgHandle.VersionStr = vstr.Substring(1, 4);
                iSkinSeletcWindow = new SkinSeletcWindow();
                iSkinSeletcWindow.Owner = this;
                CfgHandle.WriteMessage("Window_Loaded->02");
                //设置监听
                HwndSource source = HwndSource.FromHwnd(new WindowInteropHelper(this).Handle);
                if (source != null)
                {
                    source.AddHook(WndProc);
                }
                CfgHandle.WriteMessage("Window_Loaded->03");
                try
                {
                    //删除日志文件
                    string tempFileName = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\" + "JALDEFEN.txt";
                    if (File.Exists(tempFileName))
                    {
                        File.Delete(tempFileName);
                    }
                }
                catch (Exception)
                {

                }
                CfgHandle.WriteMessage("Window_Loaded->04");
                CameraHelp.InitCameraVideoParams();
                CfgHandle.SetDefaultParmObj();       //设置模块默认的对象值
                CfgHandle.ConfigPramasInit();        //加载程序配置文件数据
                UiHelper.MainUiSkinChange(this);
                CfgHandle.WriteMessage("Window_Loaded->05");
                CfgHandle.SwitchFormLanguage(this);  //程序界面语言切换
                CamsCount = CameraHelp.GetDeviceCount();
                if (CamsCount <= 0)
                {
                    MsgDialog mMsgDialog = new MsgDialog();
                    mMsgDialog.TipsIndex = 25;
                    mMsgDialog.ShowDialog();
                    Close();
                }
                CfgHandle.WriteMessage("Window_Loaded->06");
                CfgHandle.SetControlValueInit(this); //控件默认值设置
                // Removing before adding keeps exactly one subscription, even though Window_Loaded
                // already added the handler; removing a handler that is not attached is a no-op.
                ManualCutMark.DoubleClickMaskDelegate -= ManuualCutDoubleClick;
                ManualCutMark.DoubleClickMaskDelegate += ManuualCutDoubleClick;

                CameraHelp.CheckDeviceSupport(this);
                if (pUsbCheckCallback == null)
                {
                    pUsbCheckCallback = new CameraHelp.UsbCheckCallback(Pro_UsbCheckCallback);
                    CameraHelp.SetUsbCheckCallback(pUsbCheckCallback);  //设置USB插拔回回调函数
                }

                // Same one-shot pattern as in Window_Loaded, but it does not start the OCR process
                // or load the engine.
                DispatcherTimer timer = new DispatcherTimer();
                timer.Interval = new TimeSpan(0, 0, 0, 0, 500);
                timer.Tick += delegate
                {
                    timer.Stop();
                    if (CamsCount > 0)
                    {
                        if (CameraHelp.CheckHaveHidDevice(0) == 1)   //判断是否有自动计数设备
                        {
                            OpenHidDevice();
                        }
                    }
                    CameraHelp.fun_GetCameraName(this);
                };
                timer.Start();

                // Reuses the WiseCaptureTimer created by Window_Loaded when one exists.
                if (WiseCaptureTimer == null)
                {
                    WiseCaptureTimer = new DispatcherTimer();
                    WiseCaptureTimer.Tick += new EventHandler(WiseCaptureTimerEvent);
                    WiseCaptureTimer.Interval = new TimeSpan(0, 0, 0, 0, 300);
                }

                // Replaces the PrintDocument created in Window_Loaded with a new one wired to the
                // same handler.
                printDocument = new System.Drawing.Printing.PrintDocument();
                printDocument.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.printDocument_PrintPage);
                CfgHandle.WriteMessage("Window_Loaded->07");
                CfgHandle.WriteMessage("Window_Loaded->08");

                // Language lists are loaded for all three modules after the UI setup, in both
                // branches.
                DocumentMod.LoadOcrLanguage();
                BooktMod.LoadOcrLanguage();
                OcrMod.LoadOcrLanguage();
            }
            else
            {
                // On a failed load, the same setup runs with loadOcr false, so the window still
                // comes up and the camera and HID steps still run.
                CfgHandle.loadOcr = false;
                CfgHandle.WriteMessage("Window_Loaded->01");
                string vstr = VersionLabel.Content.ToString();
                CfgHandle.VersionStr = vstr.Substring(1, 4);
                iSkinSeletcWindow = new SkinSeletcWindow();
                iSkinSeletcWindow.Owner = this;
                CfgHandle.WriteMessage("Window_Loaded->02");
                //设置监听
                HwndSource source = HwndSource.FromHwnd(new WindowInteropHelper(this).Handle);
                if (source != null)
                {
                    source.AddHook(WndProc);
                }
                CfgHandle.WriteMessage("Window_Loaded->03");
                try
                {
                    //删除日志文件
                    string tempFileName = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\" + "JALDEFEN.txt";
                    if (File.Exists(tempFileName))
                    {
                        File.Delete(tempFileName);
                    }
                }
                catch (Exception)
                {

                }
                CfgHandle.WriteMessage("Window_Loaded->04");
                CameraHelp.InitCameraVideoParams();
                CfgHandle.SetDefaultParmObj();       //设置模块默认的对象值
                CfgHandle.ConfigPramasInit();        //加载程序配置文件数据
                UiHelper.MainUiSkinChange(this);
                CfgHandle.WriteMessage("Window_Loaded->05");
                CfgHandle.SwitchFormLanguage(this);  //程序界面语言切换
                CamsCount = CameraHelp.GetDeviceCount();
                if (CamsCount <= 0)
                {
                    MsgDialog mMsgDialog = new MsgDialog();
                    mMsgDialog.TipsIndex = 25;
                    mMsgDialog.ShowDialog();
                    Close();
                }
                CfgHandle.WriteMessage("Window_Loaded->06");
                CfgHandle.SetControlValueInit(this); //控件默认值设置
                ManualCutMark.DoubleClickMaskDelegate -= ManuualCutDoubleClick;
                ManualCutMark.DoubleClickMaskDelegate += ManuualCutDoubleClick;

                CameraHelp.CheckDeviceSupport(this);
                if (pUsbCheckCallback == null)
                {
                    pUsbCheckCallback = new CameraHelp.UsbCheckCallback(Pro_UsbCheckCallback);
                    CameraHelp.SetUsbCheckCallback(pUsbCheckCallback);  //设置USB插拔回回调函数
                }

                DispatcherTimer timer = new DispatcherTimer();
                timer.Interval = new TimeSpan(0, 0, 0, 0, 500);
                timer.Tick += delegate
                {
                    timer.Stop();
                    if (CamsCount > 0)
                    {
                        if (CameraHelp.CheckHaveHidDevice(0) == 1)   //判断是否有自动计数设备
                        {
                            OpenHidDevice();
                        }
                    }
                    CameraHelp.fun_GetCameraName(this);
                };
                timer.Start();

                if (WiseCaptureTimer == null)
                {
                    WiseCaptureTimer = new DispatcherTimer();
                    WiseCaptureTimer.Tick += new EventHandler(WiseCaptureTimerEvent);
                    WiseCaptureTimer.Interval = new TimeSpan(0, 0, 0, 0, 300);
                }

                printDocument = new System.Drawing.Printing.PrintDocument();
                printDocument.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.printDocument_PrintPage);

                CfgHandle.WriteMessage("Window_Loaded->07");
                CfgHandle.WriteMessage("Window_Loaded->08");

                DocumentMod.LoadOcrLanguage();
                BooktMod.LoadOcrLanguage();
                OcrMod.LoadOcrLanguage();
            }      
        }

        /// <summary>
        /// Teardown order: the OCR engine first, then the owned and auxiliary windows, then
        /// settings are saved before hardware is shut down, and helper processes are killed last.
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                // loadOcr is cleared before OCRDeinit. A failure in deinit is swallowed so the
                // rest of the teardown still runs.
                CfgHandle.loadOcr = false;
                CameraHelp.OCRDeinit(); //释放OCR识别
            }
            catch (Exception)
            {

            }
            // Unsubscribing here pairs with the += in Window_Loaded and the -=/+= in
            // Ocrcallbackset.
            ManualCutMark.DoubleClickMaskDelegate -= ManuualCutDoubleClick;
            if (iSkinSeletcWindow != null)
            {
                iSkinSeletcWindow.Close();
            }
            if (iIdInfoWindow != null)
            {
                iIdInfoWindow.Close();
            }
            // The video settings window is closed only when CfgHandle reports it as running, since
            // tool_ctl.mSetWindow is reached without a null check.
            if (CfgHandle.pVideoSetWindowHaveRun)
            {
                tool_ctl.mSetWindow.Close();
            }
            if (iSupportWindow != null)
            {
                iSupportWindow.Close();
            }
            //更新正反面预览文件路径信息到配置参数
            CfgHandle.SaveNamePrefix(this);

            //更新全局的变量到配置参数
            CfgHandle.WriteConfigPramas();
             // Auto belt functions, the serial port and both cameras are shut down only after the
             // name prefixes and configuration have been written.
             CfgHandle.CloseAllModuleAutoWiseFun(this);  //关闭自动皮带
            UsartHelp.DenitCOM();
            //关闭相机操作
            CameraHelp.fun_CloseCamera(this);
            CameraHelp.fun_CloseSlaveCamera(this);

            // The HID command is sent only in U-disk mode, and before CloseHidDevice, while the
            // device is still open.
            if (CfgHandle.isUdiskMode)
            {
                CameraHelp.SendHidCmd(0x01);//优化点
            }
            CloseHidDevice();            //延时关闭HID等光源

            // Processes named update, recog, recog_cn and recog_en are killed last, after the OCR
            // engine has been deinitialized.
            CfgHandle.KillProcess("update");
            CfgHandle.KillProcess("recog");
            CfgHandle.KillProcess("recog_cn");
            CfgHandle.KillProcess("recog_en");

            
        }

        /// <summary>
        /// Keeps isMaxStatus in step with the window size and keeps the window within the work
        /// area. It also lays out the camera video and slave preview again, recentres the manual
        /// cut mark and resizes the OCR preview.
        /// </summary>
        private void Window_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // "Maximized" here means the window exactly matches the work area; with a 1920x1040
            // work area, only 1920x1040 counts. Any other size counts as restored and refreshes
            // the max button image.
            if (this.Height == SystemParameters.WorkArea.Height && this.Width == SystemParameters.WorkArea.Width)
            {
                isMaxStatus = true;
            }
            else
            {
                isMaxStatus = false;
                this.WindowState = System.Windows.WindowState.Normal;
                maxbt_MouseEnter(null, null);
                maxbt_MouseLeave(null, null);
            }
            // An actual size beyond the work area is undone: the current bounds are saved in
            // rcNormal and the window is snapped to the work area at 0,0. That resize raises this
            // handler again, where the exact match sets isMaxStatus.
            if (this.ActualHeight > SystemParameters.WorkArea.Height || this.ActualWidth > SystemParameters.WorkArea.Width)
            {
                this.WindowState = System.Windows.WindowState.Normal;
                rcNormal = new Rect(this.Left, this.Top, this.Width, this.Height);
                this.Left = 0;
                this.Top = 0;
                Rect rc = SystemParameters.WorkArea;
                this.Width = rc.Width;
                this.Height = rc.Height;
            }
            // Video layout runs only while the main camera is open. The slave preview is then
            // clamped so it lies inside the main video rectangle.
            if (CameraHelp.MainCamObj.OpenStatus == true)
            {
                CameraHelp.Display_VideoShow(this);

                if (CameraHelp.SlaveCamObj.OpenStatus == true)
                {
                    // Right-edge clamp: with main StartX 100 and Width 800 the limit is 900, so a
                    // slave at StartX 700 with Width 300 moves to 600. The bottom edge is handled
                    // the same way.
                    if ((CameraHelp.pSlaveVideoShowObj.StartX + CameraHelp.pSlaveVideoShowObj.Width) > (CameraHelp.pVideoShowObj.StartX + CameraHelp.pVideoShowObj.Width))
                    {
                        CameraHelp.pSlaveVideoShowObj.StartX = CameraHelp.pVideoShowObj.StartX + CameraHelp.pVideoShowObj.Width - CameraHelp.pSlaveVideoShowObj.Width;
                    }
                    if ((CameraHelp.pSlaveVideoShowObj.StartY + CameraHelp.pSlaveVideoShowObj.Height) > (CameraHelp.pVideoShowObj.StartY + CameraHelp.pVideoShowObj.Height))
                    {
                        CameraHelp.pSlaveVideoShowObj.StartY = CameraHelp.pVideoShowObj.StartY + CameraHelp.pVideoShowObj.Height - CameraHelp.pSlaveVideoShowObj.Height;
                    }

                    // A slave wider or taller than the main view can end up with a negative origin
                    // after the edge clamps, so the origin is floored at 0.
                    if (CameraHelp.pSlaveVideoShowObj.StartX < 0)
                    {
                        CameraHelp.pSlaveVideoShowObj.StartX = 0;
                    }

                    if (CameraHelp.pSlaveVideoShowObj.StartY < 0)
                    {
                        CameraHelp.pSlaveVideoShowObj.StartY = 0;
                    }
                    CameraHelp.Display_SetSlavePosition(this);
                }
            }
             
            try
            {
                if (CameraHelp.MainCamObj.OpenStatus == true)
                {

                    // The cut mark is a centred rectangle at half the video size; video at 0,0
                    // sized 800x600 gives a mark at 200,150 sized 400x300.
                    double StartXPos = CameraHelp.pVideoShowObj.StartX + CameraHelp.pVideoShowObj.Width / 4;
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
                // The OCR preview image is resized only while it is visible, and failures are
                // ignored.
                if (ImgPreview.Visibility == Visibility.Visible)
                {
                    OcrMod.OcrImageSizeChange(this);
                }
                
            }
            catch (Exception)
            {
                
            }
        }

        #region 程序标题栏相关消息事件
        /// <summary>
        /// Double-clicking the title bar toggles the emulated maximize through the same handler as
        /// the max button.
        /// </summary>
        private void TitleTop_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (e.ClickCount == 2)
            {
                maxbt_MouseLeftButtonDown(null, null);
            }
        }
        private void TitleTop_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // DragMove returns when the mouse is released, so the checks below see the final
            // position. Only a window at 0,0 that exactly fills the work area stays maximized; any
            // other drop sets isMaxStatus false and the Normal state.
            if (e.LeftButton == System.Windows.Input.MouseButtonState.Pressed)
            {
                this.DragMove();
                if (this.Height == SystemParameters.WorkArea.Height && this.Width == SystemParameters.WorkArea.Width
                    && this.Left == 0 && this.Top == 0)
                {
                    isMaxStatus = true;
                    // Calling enter and then leave leaves the button showing the not-hovered image
                    // for the new state.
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

        private void langbt_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {

        }

        private void langbt_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {

        }

        private void langbt_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
        }

        /// <summary>
        /// Skin types 0 and 2 use the plain hover image, and types 1 and 3 use the _B image; any
        /// other SkinType leaves the image unchanged.
        /// </summary>
        private void minbt_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (CfgHandle.SkinType == 0)
            {
                minbt.Source = new BitmapImage(new Uri("/Images/min_i.png", UriKind.Relative));
            }
            else if (CfgHandle.SkinType == 1)
            {
                minbt.Source = new BitmapImage(new Uri("/Images/min_i_B.png", UriKind.Relative));
            }
            else if (CfgHandle.SkinType == 2)
            {
                minbt.Source = new BitmapImage(new Uri("/Images/min_i.png", UriKind.Relative));
            }
            else if (CfgHandle.SkinType == 3)
            {
                minbt.Source = new BitmapImage(new Uri("/Images/min_i_B.png", UriKind.Relative));
            }
        }

        /// <summary>
        /// Not-hovered image, with the same skin mapping as minbt_MouseEnter.
        /// </summary>
        private void minbt_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (CfgHandle.SkinType == 0)
            {
                minbt.Source = new BitmapImage(new Uri("/Images/min_n.png", UriKind.Relative));
            }
            else if (CfgHandle.SkinType == 1)
            {
                minbt.Source = new BitmapImage(new Uri("/Images/min_n_B.png", UriKind.Relative));
            }
            else if (CfgHandle.SkinType == 2)
            {
                minbt.Source = new BitmapImage(new Uri("/Images/min_n.png", UriKind.Relative));
            }
            else if (CfgHandle.SkinType == 3)
            {
                minbt.Source = new BitmapImage(new Uri("/Images/min_n_B.png", UriKind.Relative));
            }
        }

        private void minbt_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            this.WindowState = System.Windows.WindowState.Minimized;
        }

        /// <summary>
        /// Chooses between icons by isMaxStatus: while not maximized the button shows max_* images,
        /// and while maximized it shows normal_* images. Skins map as for minbt.
        /// </summary>
        private void maxbt_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (isMaxStatus == false)
            {
                if (CfgHandle.SkinType == 0)
                {
                    maxbt.Source = new BitmapImage(new Uri("/Images/max_i.png", UriKind.Relative));
                }
                else if (CfgHandle.SkinType == 1)
                {
                    maxbt.Source = new BitmapImage(new Uri("/Images/max_i_B.png", UriKind.Relative));
                }
                else if (CfgHandle.SkinType == 2)
                {
                    maxbt.Source = new BitmapImage(new Uri("/Images/max_i.png", UriKind.Relative));
                }
                else if (CfgHandle.SkinType == 3)
                {
                    maxbt.Source = new BitmapImage(new Uri("/Images/max_i_B.png", UriKind.Relative));
                }
            }
            else
            {
                if (CfgHandle.SkinType == 0)
                {
                    maxbt.Source = new BitmapImage(new Uri("/Images/normal_i.png", UriKind.Relative));
                }
                else if (CfgHandle.SkinType == 1)
                {
                    maxbt.Source = new BitmapImage(new Uri("/Images/normal_i_B.png", UriKind.Relative));
                }
                else if (CfgHandle.SkinType == 2)
                {
                    maxbt.Source = new BitmapImage(new Uri("/Images/normal_i.png", UriKind.Relative));
                }
                else if (CfgHandle.SkinType == 3)
                {
                    maxbt.Source = new BitmapImage(new Uri("/Images/normal_i_B.png", UriKind.Relative));
                }
            }
        }

        /// <summary>
        /// Same mapping as maxbt_MouseEnter, using the not-hovered _n images.
        /// </summary>
        private void maxbt_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (isMaxStatus == false)
            {
                if (CfgHandle.SkinType == 0)
                {
                    maxbt.Source = new BitmapImage(new Uri("/Images/max_n.png", UriKind.Relative));
                }
                else if (CfgHandle.SkinType == 1)
                {
                    maxbt.Source = new BitmapImage(new Uri("/Images/max_n_B.png", UriKind.Relative));
                }
                else if (CfgHandle.SkinType == 2)
                {
                    maxbt.Source = new BitmapImage(new Uri("/Images/max_n.png", UriKind.Relative));
                }
                else if (CfgHandle.SkinType == 3)
                {
                    maxbt.Source = new BitmapImage(new Uri("/Images/max_n_B.png", UriKind.Relative));
                }
            }
            else
            {
                if (CfgHandle.SkinType == 0)
                {
                    maxbt.Source = new BitmapImage(new Uri("/Images/normal_n.png", UriKind.Relative));
                }
                else if (CfgHandle.SkinType == 1)
                {
                    maxbt.Source = new BitmapImage(new Uri("/Images/normal_n_B.png", UriKind.Relative));
                }
                else if (CfgHandle.SkinType == 2)
                {
                    maxbt.Source = new BitmapImage(new Uri("/Images/normal_n.png", UriKind.Relative));
                }
                else if (CfgHandle.SkinType == 3)
                {
                    maxbt.Source = new BitmapImage(new Uri("/Images/normal_n_B.png", UriKind.Relative));
                }
            }
        }

        /// <summary>
        /// Toggles the emulated maximize by filling SystemParameters.WorkArea rather than setting
        /// WindowState.Maximized. The previous bounds go into rcNormal, and restoring relies on
        /// rcNormal holding the bounds saved by an earlier maximize here or by Window_SizeChanged.
        /// </summary>
        public void maxbt_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (isMaxStatus == false)
            {
                rcNormal = new Rect(this.Left, this.Top, this.Width, this.Height);
                this.Left = 0;
                this.Top = 0;
                Rect rc = SystemParameters.WorkArea;
                this.Width = rc.Width;
                this.Height = rc.Height;
                isMaxStatus = true;
                maxbt_MouseEnter(null, null);
                maxbt_MouseLeave(null, null);
            }
            else
            {
                this.Left = rcNormal.Left;
                this.Top = rcNormal.Top;
                this.Width = rcNormal.Width;
                this.Height = rcNormal.Height;
                isMaxStatus = false;
                maxbt_MouseEnter(null, null);
                maxbt_MouseLeave(null, null);
            }
        }

        /// <summary>
        /// Hover image for the close button, with the same skin mapping as minbt.
        /// </summary>
        private void closebt_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (CfgHandle.SkinType == 0)
            {
                closebt.Source = new BitmapImage(new Uri("/Images/close_i.png", UriKind.Relative));
            }
            else if (CfgHandle.SkinType == 1)
            {
                closebt.Source = new BitmapImage(new Uri("/Images/close_i_B.png", UriKind.Relative));
            }
            else if (CfgHandle.SkinType == 2)
            {
                closebt.Source = new BitmapImage(new Uri("/Images/close_i.png", UriKind.Relative));
            }
            else if (CfgHandle.SkinType == 3)
            {
                closebt.Source = new BitmapImage(new Uri("/Images/close_i_B.png", UriKind.Relative));
            }
        }

        private void closebt_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (CfgHandle.SkinType == 0)
            {
                closebt.Source = new BitmapImage(new Uri("/Images/close_n.png", UriKind.Relative));
            }
            else if (CfgHandle.SkinType == 1)
            {
                closebt.Source = new BitmapImage(new Uri("/Images/close_n_B.png", UriKind.Relative));
            }
            else if (CfgHandle.SkinType == 2)
            {
                closebt.Source = new BitmapImage(new Uri("/Images/close_n.png", UriKind.Relative));
            }
            else if (CfgHandle.SkinType == 3)
            {
                closebt.Source = new BitmapImage(new Uri("/Images/close_n_B.png", UriKind.Relative));
            }
        }

        private void closebt_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
        }

        /// <summary>
        /// The window closes on button release over the button; Close raises Window_Closing and its
        /// teardown.
        /// </summary>
        private void closebt_MouseLeftButtonUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Only SkinType 0 to 2 are mapped here; type 3 and any other value keep the current image.
        /// </summary>
        private void skinbt_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (CfgHandle.SkinType == 0)
            {
                skinbt.Source = new BitmapImage(new Uri("/Images/skin_i.png", UriKind.Relative));
            }
            else if (CfgHandle.SkinType == 1)
            {
                skinbt.Source = new BitmapImage(new Uri("/Images/skin_i_B.png", UriKind.Relative));
            }
            else if (CfgHandle.SkinType == 2)
            {
                skinbt.Source = new BitmapImage(new Uri("/Images/skin_i.png", UriKind.Relative));
            }
        }
        #endregion
    }
}
