/*
 * Receives callbacks from the camera helper, the serial port and the HID device, and hands the UI
 * part of each to the window's Dispatcher with BeginInvoke. The Pro_* entry points do only cheap
 * checks and then queue the matching *Pro method. Video frames are copied into the
 * WriteableBitmaps held by CameraHelp. USB arrival starts a short polling timer that waits for the
 * device count to change, while removal closes the cameras and re-enumerates them. Serial frames
 * and HID codes are mapped onto the same click handlers the toolbar uses. Capture results may be
 * converted to PDF or sent through OCR before being added to the preview list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using RisCaptureLib;
using Spire.Pdf.Exporting.XPS.Schema;
using System.Media;
using System.Windows.Media.Effects;
using System.Drawing.Printing;
using System.Windows.Markup;
using OCRHelper;
using System.Data;
using JALDEFEN.Msgbox;
using JALDEFEN.ProcessDialog;
using System.Windows.Forms;
using JALDEFEN.WaitDialog;
using JALDEFEN.AddSeal;
using NPOI.SS.UserModel;
using FontHelper;
using File = System.IO.File;
using Binding = System.Windows.Data.Binding;
using Clipboard = System.Windows.Clipboard;
using ContextMenu = System.Windows.Controls.ContextMenu;
using Image = System.Windows.Controls.Image;
using Label = System.Windows.Controls.Label;
using PrintDocument = System.Drawing.Printing.PrintDocument;
using TextBox = System.Windows.Controls.TextBox;
using OpenCvSharp;
using System.Windows.Media.Media3D;
using System.Windows.Interop;
using System.Windows.Shell;
using Microsoft.Win32;
using System.Reflection.Emit;
using System.Diagnostics.Eventing.Reader;
using System.Linq;
using System.Windows.Media.TextFormatting;

namespace JALDEFEN
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow
    {
        private const int VAL_COUNT = 5;
        /// <summary>
        /// Set in the constructor to the work-area rectangle the window is sized to while its state
        /// is Normal.
        /// </summary>
        private System.Windows.Rect rcNormal;

        DateTime dt1 = DateTime.Now;
        DateTime dt2 = DateTime.Now;

        System.Windows.Forms.PrintDialog printDialog = new System.Windows.Forms.PrintDialog();
        Spire.Pdf.PdfDocument pdfDocument = new Spire.Pdf.PdfDocument();

        WaitDialog.WaitDialog iWaitDialog;
        /// <summary>
        /// Holds a callback delegate in a field so the instance stays referenced for as long as the
        /// window does.
        /// </summary>
        private CameraHelp.UsbCheckCallback pUsbCheckCallback;


        private int WiseCaptureCount = 0;

        private System.Windows.Threading.DispatcherTimer WiseCaptureTimer = null;

        private int stillPhotoTimerCount = 0;
        private bool iStillPhotoStatus = false;

        private int waitExCount = 0;
        WaitDialogEx iWaitDialogEx;
        int TmpDriverCount = 0;
        public RecTimeWindow iRecTimeWindow;
        public OtherSetWindow iOtherSetWindow;
        public IdInfoWindow iIdInfoWindow = new IdInfoWindow();
        private bool iRenameFlag = false;
        public static string zpFilePath;
        public static string ZPleftPath;
        public static string ZPrightPath;
        public static bool IsRecording = false;//是否录制视频
        /// <summary>
        /// Set by the USB poll when it sees the device count change; VideoStreamPro then holds back
        /// drawing on device 0 until more than 8 frames have arrived, and clears it after the first
        /// frame it draws.
        /// </summary>
        private bool isCheckDeviceInput = false;//是否校验设备插入
        /// <summary>
        /// Counts ticks of the USB polling timer in UsbCheckPro; a nonzero value means a poll is
        /// still running, and later arrival events are ignored while it is.
        /// </summary>
        private int checkCount = 0;

        /// <summary>
        /// Created once in OpenHidDevice and reused by every later open, so the helper always
        /// receives the same delegate instance.
        /// </summary>
        private CameraHelp.HidDeviceCmdCallback pHidDeviceCmdCallback;
        public static int OcrMsg = 0;//0为识别   1为取消识别
        public JALDEFEN.AddSeal.AddSealDialog iAddSealWindow;

        private bool Ro_BtDown = false;


        /// <summary>
        /// Single receive buffer reused by every serial read; the pattern checks look only at its
        /// leading seven bytes.
        /// </summary>
        private byte[] rbuf = new byte[64];
        /// <summary>
        /// Fixed frames written back to the serial port when a capture frame arrives; which of them
        /// are sent depends on CfgHandle.pShootVoice.
        /// </summary>
        private byte[] txbufToVioceClose = { 0x55, 0x66, 0x12, 0x4C };
        private byte[] txbufToVioceOpen = { 0x55, 0x66, 0x13, 0x4C };
        private byte[] txbufToViocePCcontrol = { 0x55, 0x66, 0x14, 0x4C };

        private List<string> AddFileList = new List<string>();
        private byte[] txbufToUdisk = { 0x11, 0x22, 0x00, 0x4C };//U盘
        byte[] txbufToRadium = { 0x55, 0x66, 0x15, 0x4C };

        private byte[] txbufToRecordConttol = { 0x55, 0x66, 0x16, 0x4C };//录制控制

        private PrintDocument printDocument;

        SupportWindow iSupportWindow = null;
        public SkinSeletcWindow iSkinSeletcWindow;

        /// <summary>
        /// Last device count read from CameraHelp.GetDeviceCount; the USB poll compares against it
        /// to detect that a device has actually appeared.
        /// </summary>
        private int CamsCount = 0;

        /// <summary>
        /// When set, ZhanpingPro schedules UpdateItemOrderText after adding new results, so the
        /// preview list numbering is redone.
        /// </summary>
        private bool isInsertImage = false;
        private int InsertPosition = 0;
        public JALDEFEN.ProcessDialog.ProcessDlg iProcessDialogex;
        public bool isMaxStatus = false;
        private System.Windows.Point StartPosition;
        private System.Windows.Point EndPosition;
        private bool isMouseDown = false;
        private double wBefore;
        private double hBefore;
        private bool IsCanMove = false;
        private bool IsSeal = false;
        private System.Windows.Point pBefore = default(System.Windows.Point);
        private System.Windows.Point eBefore = default(System.Windows.Point);
        private int minImgValue = 40;

        public MainWindow()
        {
            InitializeComponent();
            // The window is placed and sized to the work area by hand instead of being maximized,
            // so the taskbar area stays uncovered.
            Left = 0;
            Top = 0;
            Width = SystemParameters.WorkArea.Width;
            Height = SystemParameters.WorkArea.Height;
            this.WindowState = WindowState.Normal;
            rcNormal = new System.Windows.Rect(Left, Top, Width, Height);
        }

        public int Pro_RecordCallback(int videoFps)
        {
            // Turns the recorder's value into whole seconds and queues RecordPro to show it.
            // Integer division drops any fraction.
            int timeFps = CfgHandle.RecordParmObj.RecFps;
            int timeCount;
            if (CfgHandle.RecordParmObj.RecFormat == 1)
            {
                // With RecFormat 1 the value is treated as milliseconds, so 12000 gives 12
                // seconds, and the frame rate is not used.
                timeCount = videoFps / 1000;
            }
            else
            {
                // For example, with RecFps 25 a value of 750 gives 30 seconds, and 760 also gives
                // 30.
                timeCount = videoFps / timeFps;
            }
            // BeginInvoke returns at once, so the callback always reports 0 without waiting for
            // the label to update.
            this.Dispatcher.BeginInvoke(new RecordProDelegate(RecordPro), timeCount);
            return 0;
        }

        void RecordPro(int timeCount)
        {
            // The label only exists while the record-time window is open, so updates arriving at
            // other times are dropped.
            if (CfgHandle.pRecTimeWindowHaveRun)
            {
                // Splits seconds into hours, minutes and seconds: 3725 gives hour 1, min 2, sec 5,
                // each passed to CfgHandle.SuffixSupplyZero with width 2. Hours are not capped, so
                // a long recording keeps counting past 24.
                int hour = timeCount / 60 / 60;
                int min = (timeCount - hour * 60 * 60) / 60;
                int sec = timeCount - hour * 60 * 60 - min * 60;
                iRecTimeWindow.TimeLabel.Content = CfgHandle.SuffixSupplyZero(hour, 2) + ":" + CfgHandle.SuffixSupplyZero(min, 2) + ":" + CfgHandle.SuffixSupplyZero(sec, 2);
            }
        }

        private int Pro_UsbCheckCallback(int in_out, int deviceType)
        {
            // Only queues the work; device handling runs later on the UI thread in UsbCheckPro.
            this.Dispatcher.BeginInvoke(new UsbCheckProDelegate(UsbCheckPro), in_out, deviceType);

            return 0;
        }
        void UsbCheckPro(int in_out, int deviceType)
        {
            // in_out 1 takes the arrival branch; any other value is treated as removal. deviceType
            // 3 is handled as the HID device and is simply reopened or closed.
            if (in_out == 1)
            {
                if (deviceType == 3)
                {
                    CloseHidDevice();
                    OpenHidDevice();
                }
                else
                {
                    // A poll from an earlier arrival is still running, so this event is absorbed
                    // by it instead of starting a second timer.
                    if (checkCount > 0)//正在校准设备插入
                    {
                        return;
                    }
                    checkCount = 0;
                    // Polls every 500 ms because the new camera may not be counted yet when the
                    // arrival event fires.
                    DispatcherTimer timer = new DispatcherTimer();
                    timer.Interval = new TimeSpan(0, 0, 0, 0, 500);
                    timer.Tick += delegate
                    {
                        checkCount++;
                        // After 20 ticks of 500 ms, about 10 seconds, the poll gives up without
                        // changing CamsCount.
                        if (checkCount > 20)//已超过 10 秒时间
                        {
                            timer.Stop();
                            checkCount = 0;
                            return;
                        }
                        var count = CameraHelp.GetDeviceCount();
                        if (CamsCount != count)//发现设备数发生变化
                        {
                            // The HID device is reopened only if the helper reports one present,
                            // so a camera-only change does not reset the HID listener.
                            if (CameraHelp.CheckHaveHidDevice(0) == 1)//调整操作时机
                            {
                                CloseHidDevice();
                                OpenHidDevice();
                            }
                            // Storing the new count first means the next arrival compares against
                            // the updated number; the poll then stops and resets checkCount so
                            // later events can start a new one.
                            CamsCount = count;
                            isCheckDeviceInput = true;//设置已校验设备状态
                            CameraHelp.fun_GetCameraName(this);//实现先有USB设备输入
                            timer.Stop();
                            checkCount = 0;//校验设备插入完成
                        }
                    };
                    timer.Start();
                }
            }
            else
            {
                if (deviceType == 3)
                {
                    CloseHidDevice();
                }
                else
                {
                    // Both cameras are closed before re-enumerating, since either may have been on
                    // the removed device.
                    if (CameraHelp.MainCamObj.OpenStatus)
                    {
                        CameraHelp.fun_CloseCamera(this);
                    }
                    if (CameraHelp.SlaveCamObj.OpenStatus)
                    {
                        CameraHelp.fun_CloseSlaveCamera(this);
                    }
                    // These two buttons are hidden on removal; nothing in this method shows them
                    // again.
                    BookBt.Visibility = System.Windows.Visibility.Collapsed;
                    UdiskBt.Visibility = System.Windows.Visibility.Collapsed;
                    //重置匹配录像机
                    CameraHelp.fun_GetCameraName(this);
                    CfgHandle.SetControlValueInit(this);
                    // Resynchronises CamsCount with the devices still present, so the next arrival
                    // poll detects the new device against this count.
                    CamsCount = CameraHelp.GetDeviceCount();

                    // Clearing the counter also lets a poll still running from an earlier arrival
                    // count from zero again, giving it another 10 seconds.
                    checkCount = 0;//校验设备插入完成
                }
            }
        }

        public void serialPort_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            // Only queues serialPort_receive; the bytes are read later on the UI thread, so
            // several queued calls may find the buffer already drained.
            this.Dispatcher.BeginInvoke(new MyInvoke(this.serialPort_receive), new object[0]);
        }

        /*
         * 接收串口1通讯数据
         */
        private void serialPort_receive()
        {
            // Nothing left to read, for example because an earlier queued call consumed it.
            if (UsartHelp.mSerialPort.BytesToRead <= 0)
                return;

            // Reads up to 64 bytes into rbuf starting at index 0. The returned count is not
            // checked, and the tests below read fixed leading positions.
            UsartHelp.mSerialPort.Read(rbuf, 0, rbuf.Length);

            // The tests are independent ifs, but no two patterns share all their tested bytes, so
            // at most one branch fires per read. This first group matches seven-byte frames and
            // maps them onto the toolbar handlers, passing null sender and arguments.
            if (rbuf[0] == 0xff && rbuf[1] == 0xaa && rbuf[2] == 0xc5 && rbuf[3] == 0x81 && rbuf[4] == 0xec && rbuf[5] == 0x13 && rbuf[6] == 0x4c)//顺时针旋转
            {
                tool_ctl.bt_rotatel_Click(null, null);
            }
            if (rbuf[0] == 0xff && rbuf[1] == 0xaa && rbuf[2] == 0xc5 && rbuf[3] == 0x81 && rbuf[4] == 0xee && rbuf[5] == 0x11 && rbuf[6] == 0x4c)//逆时针旋转
            {
                tool_ctl.bt_rotater_Click(null, null);
            }
            if (rbuf[0] == 0xff && rbuf[1] == 0xaa && rbuf[2] == 0xc5 && rbuf[3] == 0x81 && rbuf[4] == 0xe0 && rbuf[5] == 0x1f && rbuf[6] == 0x4c)//放大
            {
                tool_ctl.bt_zoomin_Click(null, null);
            }
            if (rbuf[0] == 0xff && rbuf[1] == 0xaa && rbuf[2] == 0xc5 && rbuf[3] == 0x81 && rbuf[4] == 0xe2 && rbuf[5] == 0x1d && rbuf[6] == 0x4c)//缩小
            {
                tool_ctl.bt_zoomout_Click(null, null);
            }
            if (rbuf[0] == 0xff && rbuf[1] == 0xaa && rbuf[2] == 0xc5 && rbuf[3] == 0x81 && rbuf[4] == 0xea && rbuf[5] == 0x15 && rbuf[6] == 0x4c)//原大
            {
                tool_ctl.bt_truesize_Click(null, null);
            }
            if (rbuf[0] == 0xff && rbuf[1] == 0xaa && rbuf[2] == 0xc5 && rbuf[3] == 0x81 && rbuf[4] == 0xe8 && rbuf[5] == 0x17 && rbuf[6] == 0x4c)//适应
            {
                tool_ctl.bt_bestsize_Click(null, null);
            }
            if (rbuf[0] == 0xff && rbuf[1] == 0xaa && rbuf[2] == 0xc5 && rbuf[3] == 0x81 && rbuf[4] == 0xe6 && rbuf[5] == 0x19 && rbuf[6] == 0x4c)//补光灯关
            {
                CameraHelp.CloseDevice(0);
                // After CloseDevice(0), re-runs the resolution selection handler with nulls, as if
                // the combo box had changed.
                ResolutionCbBox_SelectionChanged(null, null);
            }
            if (rbuf[0] == 0xff && rbuf[1] == 0xaa && rbuf[2] == 0xc5 && rbuf[3] == 0x81 && rbuf[4] == 0xe4 && rbuf[5] == 0x1b && rbuf[6] == 0x4c)//拍照按钮启动
            {
                bt_shoot_Click(null, null);
            }

            // This group compares only the first four bytes and tells its frames apart by the
            // third byte, with 0xbc in the fourth.
            if (rbuf[0] == 0x55 && rbuf[1] == 0x66 && rbuf[2] == 0x01 && rbuf[3] == 0xbc)//顺时针旋转
            {
                tool_ctl.bt_rotatel_Click(null, null);
            }
            if (rbuf[0] == 0x55 && rbuf[1] == 0x66 && rbuf[2] == 0x02 && rbuf[3] == 0xbc)//逆时针旋转
            {
                tool_ctl.bt_rotater_Click(null, null);
            }
            if (rbuf[0] == 0x55 && rbuf[1] == 0x66 && rbuf[2] == 0x03 && rbuf[3] == 0xbc)//放大
            {
                tool_ctl.bt_zoomin_Click(null, null);
            }
            if (rbuf[0] == 0x55 && rbuf[1] == 0x66 && rbuf[2] == 0x04 && rbuf[3] == 0xbc)//缩小
            {
                tool_ctl.bt_zoomout_Click(null, null);
            }
            if (rbuf[0] == 0x55 && rbuf[1] == 0x66 && rbuf[2] == 0x05 && rbuf[3] == 0xbc)//原大
            {
                tool_ctl.bt_truesize_Click(null, null);
            }
            if (rbuf[0] == 0x55 && rbuf[1] == 0x66 && rbuf[2] == 0x06 && rbuf[3] == 0xbc)//适应
            {
                tool_ctl.bt_bestsize_Click(null, null);
            }
            if (rbuf[0] == 0x55 && rbuf[1] == 0x66 && rbuf[2] == 0x07 && rbuf[3] == 0xbc)//自动聚焦
            {
                tool_ctl.bt_focus_Click(null, null);
            }
            if (rbuf[0] == 0x55 && rbuf[1] == 0x66 && rbuf[2] == 0x08 && rbuf[3] == 0xbc)//拍摄按钮启动
            {
                bt_shoot_Click(null, null);
            }

            // The frames ending in 0x4C form a separate set. Here the capture is logged,
            // DocumentBt_Click runs first when iModuleType is 4, and the sound frames are written
            // before shooting, so the device receives them before the capture.
            if (rbuf[0] == 0x55 && rbuf[1] == 0x66 && rbuf[2] == 0x01 && rbuf[3] == 0x4c)//拍摄按钮启动
            {
                CfgHandle.WriteMessage("serialPort->Capture");
                if (CfgHandle.iModuleType == 4)
                    DocumentBt_Click(null, null);

                // With sound enabled, two frames are written back to back in this order; otherwise
                // a single frame is sent.
                if (CfgHandle.pShootVoice == true)
                {
                    //控制器开启
                    UsartHelp.mSerialPort.Write(txbufToVioceOpen, 0, txbufToVioceOpen.Length);

                    //上位机控制
                    UsartHelp.mSerialPort.Write(txbufToViocePCcontrol, 0, txbufToViocePCcontrol.Length);
                }
                else
                {
                    //关闭提示音
                    UsartHelp.mSerialPort.Write(txbufToVioceClose, 0, txbufToVioceClose.Length);
                }
                bt_shoot_Click(null, null);
            }
            if (rbuf[0] == 0x55 && rbuf[1] == 0x66 && rbuf[2] == 0x02 && rbuf[3] == 0x4C)//放大
            {
                tool_ctl.bt_zoomin_Click(null, null);
            }
            if (rbuf[0] == 0x55 && rbuf[1] == 0x66 && rbuf[2] == 0x03 && rbuf[3] == 0x4C)//缩小
            {
                tool_ctl.bt_zoomout_Click(null, null);
            }
            if (rbuf[0] == 0x55 && rbuf[1] == 0x66 && rbuf[2] == 0x04 && rbuf[3] == 0x4C)//逆时针旋转
            {
                tool_ctl.bt_rotater_Click(null, null);
            }
            if (rbuf[0] == 0x55 && rbuf[1] == 0x66 && rbuf[2] == 0x05 && rbuf[3] == 0x4C)//录制控制
            {
                // Toggles recording and then shoots a still, in that order.
                RecordBt_Click(null, null);
                bt_shoot_Click(null, null);//录制后拍摄
            }
        }

        private int Pro_HidDeviceCmdCallback(int cmd)
        {
            // Only queues the command; HidDeviceCmdPro runs it on the UI thread.
            this.Dispatcher.BeginInvoke(new HidDeviceCmdDelegate(HidDeviceCmdPro), cmd);
            return 0;
        }

        void HidDeviceCmdPro(int cmd)
        {
            // Maps HID codes onto the same handlers as the serial frames; unknown codes are
            // ignored. 0x54 matches the serial capture frame but skips the logging and the sound
            // frames.
            switch (cmd)
            {
                case 0x52:
                    tool_ctl.bt_zoomout_Click(null, null);
                    break;
                case 0x53:
                    tool_ctl.bt_zoomin_Click(null, null);
                    break;
                case 0x54:
                    if (CfgHandle.iModuleType == 4)
                        DocumentBt_Click(null, null);
                    bt_shoot_Click(null, null);
                    break;
                case 0x57:
                    tool_ctl.bt_rotater_Click(null, null);
                    break;
                case 0x51:
                    tool_ctl.bt_truesize_Click(null, null);
                    break;
                case 0x55:
                    tool_ctl.bt_bestsize_Click(null, null);
                    break;
                case 0x58:
                    // Toggles recording and then takes a still, in the same order as the serial
                    // recording frame.
                    RecordBt_Click(null, null);
                    bt_shoot_Click(null, null);
                    break;
            }
        }

        /// <summary>
        /// 点击后开启HID监听
        /// </summary>
        /// <returns></returns>
        public int OpenHidDevice()
        {
            // The delegate is built only on the first call and reused by every later reopen.
            if (pHidDeviceCmdCallback == null)
            {
                pHidDeviceCmdCallback = new CameraHelp.HidDeviceCmdCallback(Pro_HidDeviceCmdCallback);
            }
            // Returns the helper's status unchanged to the caller.
            var ret = CameraHelp.OpenHidDevice(pHidDeviceCmdCallback);
            return ret;
        }

        /// <summary>
        /// 断开按钮，断开HID监听
        /// </summary>
        /// <returns></returns>
        public int CloseHidDevice()
        {
            // The status from the helper is passed back as is; UsbCheckPro calls this before
            // OpenHidDevice to reopen the listener.
            var ret = CameraHelp.CloseHidDevice();
            return ret;
        }

        public int Pro_VideoStreamCallback(IntPtr buf, int width, int height)
        {
            // Counts every delivered frame. The first frame stores the start tick for CameraHelp.
            CameraHelp.FrameCount++;
            if (CameraHelp.FrameCount == 1)
            {
                CameraHelp.startTickCount = System.Environment.TickCount;
            }
            // Frames are skipped while OcrMod.isOpenImage is set. Only the pointer is queued, not
            // a copy of the pixels.
            if (CameraHelp.MainCamObj.OpenStatus && CameraHelp.FrameCount > 0 && !OcrMod.isOpenImage)
            {
                var imgW = width;
                var imgH = height;
                // Angle 1 or 3 swaps width and height before comparing. For example, a 1920x1080
                // frame with Angle 1 is checked as 1080x1920 against ActualWidth and ActualHeight,
                // so frames of a stale size are dropped.
                if (CameraHelp.MainCamObj.Angle == 1 || CameraHelp.MainCamObj.Angle == 3)
                {
                    imgW = height;
                    imgH = width;
                }
                if (CameraHelp.MainCamObj.ActualWidth == imgW && CameraHelp.MainCamObj.ActualHeight == imgH)
                {
                    this.Dispatcher.BeginInvoke(new VideoStreamProDelegate(VideoStreamPro), buf, width, height);
                }
            }
            return 0;
        }

        void VideoStreamPro(IntPtr buf, int width, int height)
        {
            // While RotateFlag is nonzero, each frame decrements it and is discarded after freeing
            // memory, so frames from before a rotation are not drawn.
            if (CameraHelp.RotateFlag != 0)
            {
                CameraHelp.RotateFlag--;
                CameraHelp.ClearMemory();
                return;
            }
            // ClearMemCount requests a fixed number of memory clears, one per frame, but the frame
            // is still drawn.
            if (CameraHelp.ClearMemCount > 0)
            {
                CameraHelp.ClearMemCount--;
                CameraHelp.ClearMemory();
            }
            // Size and state are checked again because camera settings can change between queuing
            // and running.
            if (CameraHelp.MainCamObj.OpenStatus)
            {
                var imgW = width;
                var imgH = height;
                if (CameraHelp.MainCamObj.Angle == 1 || CameraHelp.MainCamObj.Angle == 3)
                {
                    imgW = height;
                    imgH = width;
                }
                if (CameraHelp.MainCamObj.ActualWidth == imgW && CameraHelp.MainCamObj.ActualHeight == imgH)
                {
                    var camSelectedIndex = DevNameCbBox.SelectedIndex;
                    // Device index 0 draws from the second frame on, or after more than 8 frames
                    // following a detected insertion while OCR is not running. Other devices wait
                    // for more than 5 frames.
                    if (camSelectedIndex == 0)
                    {
                        if (isCheckDeviceInput == false)
                        {
                            if (CameraHelp.FrameCount > 1 && buf != IntPtr.Zero)
                            {
                                // The byte count assumes 3 bytes per pixel: 1920x1080 gives
                                // 6,220,800 bytes, written into CamRect with the bitmap's own
                                // stride.
                                CameraHelp.pCamWBitmap.WritePixels(CameraHelp.CamRect, buf, width * height * 3, CameraHelp.pCamWBitmap.BackBufferStride);
                            }
                        }
                        else if (CameraHelp.FrameCount > 8 && buf != IntPtr.Zero && OcrHelp.isOcrProcess == false)
                        {
                            isCheckDeviceInput = false;
                            CameraHelp.pCamWBitmap.WritePixels(CameraHelp.CamRect, buf, width * height * 3, CameraHelp.pCamWBitmap.BackBufferStride);
                        }
                    }
                    else
                    {
                        if (CameraHelp.FrameCount > 5 && buf != IntPtr.Zero)
                        {
                            CameraHelp.pCamWBitmap.WritePixels(CameraHelp.CamRect, buf, width * height * 3, CameraHelp.pCamWBitmap.BackBufferStride);
                        }
                    }
                }
            }
        }

        public int Pro_SlaveVideoStreamCallback(IntPtr buf, int width, int height)
        {
            // The slave counter is clamped at 30, so it never grows without bound on a
            // long-running stream.
            CameraHelp.SlaveFrameCount++;
            if (CameraHelp.SlaveFrameCount > 30)
            {
                CameraHelp.SlaveFrameCount = 30;
            }
            if (CameraHelp.SlaveCamObj.OpenStatus && CameraHelp.SlaveFrameCount > 0)
            {
                var imgW = width;
                var imgH = height;
                if (CameraHelp.SlaveCamObj.Angle == 1 || CameraHelp.SlaveCamObj.Angle == 3)
                {
                    imgW = height;
                    imgH = width;
                }
                if (CameraHelp.SlaveCamObj.ActualWidth == imgW && CameraHelp.SlaveCamObj.ActualHeight == imgH)
                {
                    this.Dispatcher.BeginInvoke(new VideoStreamProDelegate(SlaveVideoStreamPro), buf, width, height);
                }
            }
            return 0;
        }
        /// <summary>
        /// Same size check as the main stream. Frames are drawn only after more than 6 have
        /// arrived, into the slave bitmap and SlaveCamRect.
        /// </summary>
        void SlaveVideoStreamPro(IntPtr buf, int width, int height)
        {
            if (CameraHelp.SlaveCamObj.OpenStatus)
            {
                var imgW = width;
                var imgH = height;
                if (CameraHelp.SlaveCamObj.Angle == 1 || CameraHelp.SlaveCamObj.Angle == 3)
                {
                    imgW = height;
                    imgH = width;
                }
                if (CameraHelp.SlaveCamObj.ActualWidth == imgW && CameraHelp.SlaveCamObj.ActualHeight == imgH)
                {
                    if (CameraHelp.SlaveFrameCount > 6 && buf != IntPtr.Zero)
                    {
                        CameraHelp.pSlaveCamWBitmap.WritePixels(CameraHelp.SlaveCamRect, buf, width * height * 3, CameraHelp.pSlaveCamWBitmap.BackBufferStride);
                    }
                }
            }
        }

        public int Pro_ZhanpingCallback(int result, int bSingleDouble, IntPtr leftPath, IntPtr rightPath, int format)
        {
            // The two path pointers are queued as they are and read as ANSI strings later on the
            // UI thread.
            this.Dispatcher.BeginInvoke(new ZhanpingProDelegate(ZhanpingPro), result, bSingleDouble, leftPath, rightPath, format);
            return 0;
        }

        void ZhanpingPro(int result, int bSingleDouble, IntPtr leftPath, IntPtr rightPath, int format)
        {
            string filePath = Marshal.PtrToStringAnsi(leftPath);
            string filePath1 = Marshal.PtrToStringAnsi(rightPath);
            bool flag = true;
            // With result 0, CfgHandle.NumberToBack runs when the expected output is missing: the
            // left file for a single capture, or both files for a double capture.
            if (result == 0)
            {
                if (bSingleDouble == 0)
                {
                    if (!File.Exists(filePath))
                    {
                        CfgHandle.NumberToBack(this);
                    }
                }
                else if (!File.Exists(filePath) && !File.Exists(filePath1))
                {
                    CfgHandle.NumberToBack(this);
                }
            }
            // The wait dialog is closed before any conversion, so the OCR progress dialog below is
            // not stacked under it.
            this.StopWaitDialog();

            if (!flag)
            {
                MsgDialog iMsgDialog = new MsgDialog();
                iMsgDialog.TipsIndex = (int)Msgtips.Msg_NotHaveImage;
                iMsgDialog.ShowDialog();
                return;
            }

            // These start as the captured paths and are replaced below only when a conversion
            // changes the extension.
            string zpFilePath = filePath;
            string zpFilePath2 = filePath1;
            #region 非连拍-执行转换
            // Conversion runs only outside multi-page mode; otherwise the captured images are
            // listed as they are.
            if (!CfgHandle.IsMultiPageMode(this))
            {
                // Format 4 writes a PDF beside each image with the extension swapped, for example
                // p1.jpg to p1.pdf. Paths go to the native helper as bytes in the system default
                // ANSI code page.
                if (CfgHandle.BookParmObj.Format == 4)//PDF
                {
                    int index = filePath.LastIndexOf(@".");
                    // A path with no dot after its first character, including an empty one, gives
                    // an index of 0 or less and is left unconverted.
                    if (index > 0)
                    {
                        zpFilePath = filePath.Substring(0, index);
                        zpFilePath += ".pdf";//PDF
                        byte[] out_path = Encoding.Default.GetBytes(zpFilePath);
                        byte[] input_path = Encoding.Default.GetBytes(filePath);
                        PdfHelp.JpgToPdf(out_path, input_path);
                    }
                    index = filePath1.LastIndexOf(@".");
                    if (index > 0)
                    {
                        zpFilePath2 = filePath1.Substring(0, index);
                        zpFilePath2 += ".pdf";//PDF
                        byte[] out_path = Encoding.Default.GetBytes(zpFilePath2);
                        byte[] input_path = Encoding.Default.GetBytes(filePath1);
                        PdfHelp.JpgToPdf(out_path, input_path);
                    }
                }

                // Formats 5 to 8 go through OCR, with 5 giving .txt, 6 giving .doc, 7 giving .xls
                // and 8 giving .pdf. The .pdf default already covers 8.
                if (CfgHandle.BookParmObj.Format >= 5 && CfgHandle.BookParmObj.Format <= 8)//word excel pdf textpdf
                {
                    var strExt = ".pdf";
                    if (CfgHandle.BookParmObj.Format == 5)
                    {
                        strExt = ".txt";
                    }
                    if (CfgHandle.BookParmObj.Format == 6)
                    {
                        strExt = ".doc";
                    }
                    if (CfgHandle.BookParmObj.Format == 7)
                    {
                        strExt = ".xls";
                    }
                    if (CfgHandle.BookParmObj.Format == 8)
                    {
                        strExt = ".pdf";
                    }
                    //显示图片
                    int index = filePath.LastIndexOf(@".");
                    if (index > 0)
                    {
                        zpFilePath = filePath.Substring(0, index);
                        zpFilePath += strExt;
                    }
                    index = filePath1.LastIndexOf(@".");
                    if (index > 0)
                    {
                        zpFilePath2 = filePath1.Substring(0, index);
                        zpFilePath2 += strExt;
                    }
                    //ocr识别
                    if (System.IO.File.Exists(filePath))
                    {
                        List<string> fileArray = new List<string>();
                        fileArray.Add(filePath);
                        if (fileArray.Count > 0)
                        {
                            string path = CfgHandle.GetModule_OcrLanguage(this);
                            // With no OCR language configured, the method shows a message and
                            // returns, so neither result is added to the list.
                            if (path == "")
                            {
                                MsgDialog iMsgDialogTmp = new MsgDialog();
                                iMsgDialogTmp.TipsIndex = (int)Msgtips.Msg_NotHaveLanguageTraining;
                                iMsgDialogTmp.ShowDialog();
                                return;
                            }
                            List<string> filesTmp = new List<string>();
                            filesTmp.Add(filePath);
                            String[] filesT1mp = filesTmp.ToArray();
                            string filesArratTmp = string.Join(",", filesT1mp);
                            byte[] fileArratTmp = Encoding.Default.GetBytes(filesArratTmp);
                            byte[] language = Encoding.Default.GetBytes(path);
                            byte[] outPath = Encoding.Default.GetBytes(zpFilePath);
                            CameraHelp.OcrAddImageFile(fileArratTmp);
                            CameraHelp.OcrRecogMultiFile(language, outPath);
                            OcrModule.iProDiaFlag = true;
                            iProcessDialogex = new JALDEFEN.ProcessDialog.ProcessDlg();
                            iProcessDialogex.Owner = this;
                            iProcessDialogex.ShowDialog();

                            // The source image is deleted only after the progress dialog closes,
                            // so it stays on disk for the whole recognition.
                            System.IO.File.Delete(filePath);
                        }
                    }
                    // The right image goes through the same steps, writing to zpFilePath2.
                    if (System.IO.File.Exists(filePath1))
                    {
                        List<string> fileArray = new List<string>();
                        fileArray.Add(filePath1);
                        if (fileArray.Count > 0)
                        {
                            string path = CfgHandle.GetModule_OcrLanguage(this);
                            if (path == "")
                            {
                                MsgDialog iMsgDialogTmp = new MsgDialog();
                                iMsgDialogTmp.TipsIndex = (int)Msgtips.Msg_NotHaveLanguageTraining;
                                iMsgDialogTmp.ShowDialog();
                                return;
                            }
                            List<string> filesTmp = new List<string>();
                            filesTmp.Add(filePath1);
                            String[] filesT1mp = filesTmp.ToArray();
                            string filesArratTmp = string.Join(",", filesT1mp);
                            byte[] fileArratTmp = Encoding.Default.GetBytes(filesArratTmp);
                            byte[] outPath = Encoding.Default.GetBytes(zpFilePath2);
                            byte[] language = Encoding.Default.GetBytes(path);
                            CameraHelp.OcrAddImageFile(fileArratTmp);
                            CameraHelp.OcrRecogMultiFile(language, outPath);
                            OcrModule.iProDiaFlag = true;
                            iProcessDialogex = new JALDEFEN.ProcessDialog.ProcessDlg();
                            iProcessDialogex.Owner = this;
                            iProcessDialogex.ShowDialog();

                            System.IO.File.Delete(filePath1);
                            // In OCR mode the right-hand result is added to the list below.
                        }
                    }
                }
            }
            #endregion

            #region 添加至预览列表
            // Both paths are passed on, converted or not, so a double capture adds two entries.
            this.ShowAtList(zpFilePath);

            this.ShowAtList(zpFilePath2);
            #endregion

            #region 插入情况下，按序号调整图片
            // A one-shot 30 ms timer defers renumbering until after this method and the list
            // additions have finished on the dispatcher.
            if (isInsertImage)
            {
                System.Windows.Threading.DispatcherTimer myDispatcherTimer1 = new System.Windows.Threading.DispatcherTimer();
                myDispatcherTimer1.Interval = new TimeSpan(0, 0, 0, 0, 30);
                myDispatcherTimer1.Tick += new EventHandler((sender, e) => { myDispatcherTimer1.Stop(); UpdateItemOrderText(); });
                myDispatcherTimer1.Start();
            }
            #endregion

            if (CfgHandle.iAutoWiseFlag)
            {
                // SetResourceReference binds the tip text to a resource key, so it follows later
                // resource changes such as a language switch.
                ChangePageTips.SetResourceReference(TextBlock.TextProperty, "Tips_ChangePage");//翻页提示
            }

            File.Delete(MainWindow.zpFilePath);
        }
        public int Pro_WiseCaptureCallback(int SteadyFlag, int SteadyCount, int cmpFrame)
        {
            // Only queues the stability values; WiseCapturePro handles them on the UI thread.
            this.Dispatcher.BeginInvoke(new WiseCaptureProDelegate(WiseCapturePro), SteadyFlag, SteadyCount, cmpFrame);
            return 0;
        }
    }
}
