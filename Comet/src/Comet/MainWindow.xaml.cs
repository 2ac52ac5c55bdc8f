/*
 * Connects native camera, USB, HID and serial-port events to the WPF main window. Native callbacks
 * for video frames, recording progress, flattening results, USB changes and HID commands return 0
 * at once. Each one posts its arguments through Dispatcher.BeginInvoke to a companion method that
 * works on the controls. The frame handlers write three-byte-per-pixel buffers into preview
 * bitmaps, but only when the frame size matches the camera's rotated size and enough frames have
 * passed. The flattening handler converts saved images to PDF or runs OCR according to the
 * configured format, then lists the results. Serial frames and HID codes call the same click
 * handlers as the toolbar, and the constructor sizes the window to the work area and hooks up the
 * resize thumbs once the window has loaded.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Runtime.InteropServices;
using System.Resources;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Media.Effects;
using Newtonsoft.Json;
using System.Windows.Threading;
using Image = System.Windows.Controls.Image;
using Matrix = System.Windows.Media.Matrix;
using Point = System.Windows.Point;
using System.Windows.Forms;
using System.Windows.Interop;
using Aliyun.OSS;
using RisCaptureLib;
using Spire.Pdf;
using System.Web.Script.Serialization;
using comet.Enums;

namespace comet
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : Window
    {   
        /// <summary>
        /// The constructor uses these two imports to hide and then show the console window attached
        /// to the process.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "GetConsoleWindow")]  //定义API函数
         public static extern IntPtr GetConsoleWindow();
        [DllImport("user32.dll", EntryPoint = "ShowWindow")]          //定义API函数
         public static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);   //显示或隐藏窗口

       const int SW_HIDE = 0;                                  //定义的隐藏常数为0
       const int SW_SHOW = 5;                                  //定义的显示常数为5
        #region 全局参数
        /// <summary>
        /// Bounds set by the constructor: origin 0,0 and the full work-area width and height.
        /// </summary>
        Rect rcNormal;
        private comet.WaitDialog.WaitDialog iWaitDialog = new comet.WaitDialog.WaitDialog();
        CameraHelp.UsbCheckCallback pUsbCheckCallback = null;
        int WiseCaptureCount = 0;
        System.Windows.Threading.DispatcherTimer WiseCaptureTimer;
        const int VAL_COUNT = 5;
        int stillPhotoTimerCount = 0;
        bool iStillPhotoStatus = false;
        int waitExCount = 0;
        comet.WaitDialog.WaitDialogEx iWaitDialogEx = null;
        int processExCount = 0;
        public comet.ProcessDialog.ProcessDlg iProcessDialogex = null;
        int TmpDriverCount = 0;
        public RecTimeWindow iRecTimeWindow = null;
        public OtherSetWindow iOtherSetWindow = null;
        public LoginWindow iLoginWindow = null;
        public comet.AddSeal.AddSealDialog iAddSealWindow = new comet.AddSeal.AddSealDialog();
        public MessageBoardModule iMessgageBoardWindow = null;
        public LanguageSelect iLanguageSelectWindow = null;
        private bool iRenameFlag = false;
        private bool Ro_BtDown = false;
        DateTime dt1 = DateTime.Now;
        DateTime dt2 = DateTime.Now;
        System.Drawing.Printing.PrintDocument printDocument;
        System.Windows.Forms.PrintDialog printDialog = new System.Windows.Forms.PrintDialog();
        PdfDocument pdfDocument = new PdfDocument();

        SupportWindow iSupportWindow = null;
        public IdInfoWindow iIdInfoWindow = new IdInfoWindow();
        public SkinSeletcWindow iSkinSeletcWindow = null;
        /// <summary>
        /// Device count last seen by UsbCheckPro. While it polls, a different count from
        /// GetDeviceCount triggers the camera list refresh.
        /// </summary>
        int CamsCount = 0;

        public MailModule iMailWidow = null;   
        public EditModule iEditModule = null;
        public ShortcutKey iShortcutKey = null;
        public static bool isreturnUdisk = false;
        bool isInsertImage = false;
        int InsertPosition = -1;
        public WaterMake iWaterMake = null;
        public VideoSetWindow mSetWindow = null;
        string appId = "YOUR_APP_ID";
        string secretCode = "YOUR_SECRET_CODE";
        int IsDocument = 1;
        public int IsAddWaterMake = 0;
        public int IsWhichAiPic = 0;
        public int IsDocumentRecog = 1;
        public int IsTableRecog = 0;
        public int IsCardRecog = 0;
        public int ISTicketRecog = 0;
        public int IsWhichMode = 1;
        public int IsLogined = 0;
        public bool IsPro = false;

        /// <summary>
        /// ZhanpingPro deletes the file at this path after listing its results. It has to use the
        /// name MainWindow.zpFilePath there, because a local variable with the same name hides this
        /// field.
        /// </summary>
        public static string zpFilePath = System.Windows.Forms.Application.StartupPath + @"\work";
        public static string ZPleftPath = null;
        public static string ZPrightPath = null;
        public static bool IsRecording = false;
        /// <summary>
        /// Set by UsbCheckPro when the device count changes after an insertion. VideoStreamPro
        /// clears it when it draws the first frame after frame 8 while no OCR is running.
        /// </summary>
        bool isCheckDeviceInput = false;
        /// <summary>
        /// Tick count of the device-polling timer in UsbCheckPro. Any nonzero value means a poll is
        /// already running.
        /// </summary>
        int checkCount = 0;
        /// <summary>
        /// Receive buffer reused for every serial read. It is cleared before each read so that
        /// bytes left from a longer earlier frame cannot complete a match against a shorter one.
        /// </summary>
        byte[] rbuf = new byte[64];
        /// <summary>
        /// Four-byte outgoing serial commands. Most share the same first two bytes and last byte
        /// and differ only in the third.
        /// </summary>
        byte[] txbufToVioceOpen = new byte[] { 0x55, 0x66, 0x13, 0x4c };
        byte[] txbufToVioceClose = new byte[] { 0x55, 0x66, 0x12, 0x4c };
        byte[] txbufToViocePCcontrol = new byte[] { 0x55, 0x66, 0x14, 0x4c };
        byte[] txbufToUdisk = new byte[] { 0x11, 0x22, 0x00, 0x4c };
        byte[] txbufToRadium = new byte[] { 0x55, 0x66, 0x15, 0x4c };
        byte[] txbufToRadiumOFF = new byte[] { 0x55, 0x66, 0x19, 0x4c };
        byte[] txbufToRecordConttolOff = new byte[] { 0x55, 0x66, 0x26, 0x4c };
        byte[] txbufToRecordConttolOn = new byte[] { 0x55, 0x66, 0x16, 0x4c };
        byte[] txbufToRecord = new byte[] { 0x55, 0x66, 0x20, 0x4c };
        byte[] txbufToControlLedOn = new byte[] { 0x55, 0x66, 0x17, 0x4c };
        byte[] txbufToControlLedOff = new byte[] { 0x55, 0x66, 0x18, 0x4c };
        byte[] txbufToRadiumOn = new byte[] { 0x55, 0x66, 0x21, 0x4c };
        byte[] txbufToRadiumOff = new byte[] { 0x55, 0x66, 0x22, 0x4c };
        /// <summary>
        /// Stays 1 except while a serial recording frame runs RecordBt_Click and bt_shoot_Click,
        /// when it is 0.
        /// </summary>
        int IdRecord = 1;
        /// <summary>
        /// Created once by OpenHidDevice and kept in this field, so the delegate handed to native
        /// code stays reachable while the HID device is open.
        /// </summary>
        CameraHelp.HidDeviceCmdCallback pHidDeviceCmdCallback = null;
        
        #endregion

        public static int OcrMsg = 0;

        public bool  isMaxStatus = false;
        public int IsUdiskBt = 0;

        #region 拼合图像自定义变量
        List<string> MultiCutPathList = new List<string>();
        Point StartPosition = new Point();
        Point EndPosition = new Point();
        bool isMouseDown = false;                           //mouseDown
        #endregion
        #region 图片合集添加图片
        List<string> AddFileList = new List<string>();      // 添加图片合集
        #endregion
        #region
        Point pBefore = new Point();
        Point eBefore = new Point();
        double wBefore = 0;
        double hBefore = 0;
        int minImgValue = 40;

        bool IsCanMove = false;
        bool IsSeal = false;

        int pageSizeWidth = 0;
        int pageSizeHeight = 0;
        #endregion

        #region 卡片合并

        #endregion

        #region 页码添加
        bool SecondIn = false;
        #endregion

        #region 丝印添加
       
        #endregion

        /// <summary>
        /// Turned on and off only by serial frames in serialPort_receive; it starts as true.
        /// </summary>
        bool isCheck = true;

        bool ThreeFlag = false;

        #region public function

        /// <summary>
        /// Native recording-progress callback that runs off the UI thread. It posts the second
        /// count to RecordPro and returns 0 without waiting for the label to update.
        /// </summary>
        public int Pro_RecordCallback(int videoFps)
        {
            // Converts the native progress value into elapsed whole seconds. With a frame count,
            // 750 frames at a RecordFps of 25 gives 30 s. For RecFormat 1 the value is taken as
            // milliseconds instead, so 30500 gives 30 s. Integer division drops any partial
            // second.
            int videoFpsTmp = CameraHelp.RecordFps;
            int timeCount = videoFps / videoFpsTmp;
            if(CfgHandle.RecordParmObj.RecFormat==1)
            {
                timeCount = videoFps / 1000;
            }
            this.Dispatcher.BeginInvoke(new RecordProDelegate(RecordPro), timeCount);
            return 0;
        }
        /// <summary>
        /// Turns elapsed seconds into hours, minutes and seconds for the recording-time window, and
        /// only when that window has been run. For example, 3725 gives Hour 1, Minute
        /// (3725-3600)/60 = 2 and Second 3725-3600-120 = 5, each passed to SuffixSupplyZero with
        /// width 2.
        /// </summary>
        private void RecordPro(int timeCount)
        {
            if (CfgHandle.pRecTimeWindowHaveRun)
            {
                int Hour, Minute, Second;
                Hour = timeCount / 60 / 60;
                Minute = (timeCount - Hour * 60 * 60) / 60;
                Second = timeCount - Hour * 60 * 60 - Minute * 60;
                iRecTimeWindow.TimeLabel.Content = CfgHandle.SuffixSupplyZero(Hour, 2) + ":" + CfgHandle.SuffixSupplyZero(Minute, 2) + ":" + CfgHandle.SuffixSupplyZero(Second, 2);
            }
        }
        /// <summary>
        /// Native callback for main-camera frames, which runs off the UI thread. It only filters
        /// and posts: the buffer pointer, not the pixels, goes to VideoStreamPro, which reads from
        /// it later on the UI thread.
        /// </summary>
        public int Pro_VideoStreamCallback(IntPtr buf, int width, int height)
        {
            // Counts frames from the native stream; the first frame records the start tick.
            CameraHelp.FrameCount++;
            if (CameraHelp.FrameCount == 1)
            {
                CameraHelp.startTickCount = System.Environment.TickCount;
            }
            // No frame is forwarded while the main camera is closed or while OcrMod has an image
            // open (isOpenImage).
            if (CameraHelp.MainCamObj.OpenStatus && CameraHelp.FrameCount > 0 && !OcrMod.isOpenImage)
            {
                var imgW = width;
                var imgH = height;
                // Angles 1 and 3 are quarter turns, so width and height swap. Frames whose size
                // does not match the preview bitmap are dropped.
                if (CameraHelp.MainCamObj.Angle == 1 || CameraHelp.MainCamObj.Angle == 3)
                {
                    imgW = height;
                    imgH = width;
                }
                // Example: a camera at Angle 1 with ActualWidth 1080 and ActualHeight 1920
                // receives a 1920x1080 frame. The frame is swapped to 1080x1920, matches, and is
                // posted with its original width and height.
                if (CameraHelp.MainCamObj.ActualWidth == imgW && CameraHelp.MainCamObj.ActualHeight == imgH)
                {
                    this.Dispatcher.BeginInvoke(new VideoStreamProDelegate(VideoStreamPro), buf, width, height);
                }
            }
            return 0;
        }

        /// <summary>
        /// Runs on the UI thread and repeats the open-state and size checks. The rotation or
        /// resolution may have changed between the native callback and this dispatched call.
        /// </summary>
        void VideoStreamPro(IntPtr buf, int width, int height)
        {
            // After a rotation, RotateFlag frames are skipped and memory is cleared.
            if (CameraHelp.RotateFlag != 0)
            {
                CameraHelp.RotateFlag--;
                CameraHelp.ClearMemory();
                return;
            }
            // Each of the next ClearMemCount frames also clears memory, but unlike the rotation
            // case the frame is still drawn.
            if (CameraHelp.ClearMemCount > 0)
            {
                CameraHelp.ClearMemCount--;
                CameraHelp.ClearMemory();
            }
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
                    // The skip thresholds depend only on whether the first device in DevNameCbBox
                    // (index 0) or another one is selected.
                    var camSelectedIndex = DevNameCbBox.SelectedIndex;
                    if (camSelectedIndex == 0)
                    {
                        // The first frame is always skipped. After a new device is inserted,
                        // frames up to 8 are skipped and none are drawn while OCR runs. Other
                        // cameras skip the first 5.
                        if (isCheckDeviceInput == false)
                        {
                            if (CameraHelp.FrameCount > 1 && buf != IntPtr.Zero)
                            {
                                // 3 bytes per pixel, no row padding.
                                CameraHelp.pCamWBitmap.WritePixels(CameraHelp.CamRect, buf, width * height * 3, CameraHelp.pCamWBitmap.BackBufferStride);
                            }
                        }
                        else if (CameraHelp.FrameCount > 8 && buf != IntPtr.Zero && OcrHelp.isOcrProcess == false)
                        {
                            // Clearing the flag on the first drawn frame sends later frames back
                            // to the normal branch, which only needs FrameCount above 1.
                            isCheckDeviceInput = false;
                            CameraHelp.pCamWBitmap.WritePixels(CameraHelp.CamRect, buf, width * height * 3, CameraHelp.pCamWBitmap.BackBufferStride);
                        }
                    }
                    else
                    {
                        // The byte count passed is width*height*3, so 1280x720 gives 2,764,800
                        // bytes. CamRect and the bitmap's back-buffer stride decide where the
                        // pixels go.
                        if (CameraHelp.FrameCount > 5 && buf != IntPtr.Zero)
                        {
                            CameraHelp.pCamWBitmap.WritePixels(CameraHelp.CamRect, buf, width * height * 3, CameraHelp.pCamWBitmap.BackBufferStride);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same filtering as the main-camera callback, but for the second camera, with its own
        /// frame counter. There is no OCR-image check and no start tick.
        /// </summary>
        public int Pro_SlaveVideoStreamCallback(IntPtr buf, int width, int height)
        {
            CameraHelp.SlaveFrameCount++;
            // Capped at 30 so it cannot overflow; the draw threshold of more than 6 is still met.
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
        /// Draws into pSlaveCamWBitmap only from the seventh counted frame on (SlaveFrameCount &gt;
        /// 6). Because the counter stops at 30, every later matching frame is drawn.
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

        /// <summary>
        /// Native flattening-result callback. The two path pointers are posted as IntPtr values and
        /// read only when ZhanpingPro runs on the UI thread, so the strings must still be valid at
        /// that point.
        /// </summary>
        public int Pro_ZhanpingCallback(int result, int bSingleDouble, IntPtr leftPath, IntPtr rightPath, int format)
        {
            this.Dispatcher.BeginInvoke(new ZhanpingProDelegate(ZhanpingPro), result, bSingleDouble, leftPath, rightPath, format);
            return 0;
        }

        /// <summary>
        /// Handles one flattening result in order. It rolls back numbering when nothing was saved,
        /// closes the wait dialog, and converts or OCRs the left and right files by
        /// BookParmObj.Format outside multi-page mode. It then lists both outputs, fixes the order
        /// after an insert and deletes the capture at MainWindow.zpFilePath.
        /// </summary>
        void ZhanpingPro(int result, int bSingleDouble, IntPtr leftPath, IntPtr rightPath, int format)
        {
            // The native side passes ANSI path strings, read here on the UI thread.
            string filePath = Marshal.PtrToStringAnsi(leftPath);
            string filePath1 = Marshal.PtrToStringAnsi(rightPath);
            if (result == 0)
            {
                // If a successful flattening left no file, the page number is rolled back so the
                // next capture reuses it. In double mode only when both files are missing.
                if (bSingleDouble == 0)
                {
                    if (!System.IO.File.Exists(filePath))
                    {
                        CfgHandle.NumberToBack(this);
                    }
                }
                else if (!System.IO.File.Exists(filePath) && !System.IO.File.Exists(filePath1))
                {
                    CfgHandle.NumberToBack(this);
                }
            }
            // Runs whatever the result, before any conversion starts.
            this.StopWaitDialog();

            string zpFilePath = filePath;
            string zpFilePath2 = filePath1;
            #region 非连拍-执行转换
            // In multi-page mode neither conversion block runs, and the paths from the native code
            // are listed as they are.
            if (!CfgHandle.IsMultiPageMode(this))
            {
                // Format 4 writes a PDF next to each image with the same base name; for example,
                // scan\page1.jpg gives scan\page1.pdf. Unlike formats 5 to 8, the image is kept.
                if (CfgHandle.BookParmObj.Format == 4)//PDF
                {
                    int index = filePath.LastIndexOf(@".");
                    // index > 0 needs at least one character before the last dot. A name with no
                    // dot, or with the dot first, is not converted and keeps its original path.
                    if (index > 0)
                    {
                        zpFilePath = filePath.Substring(0, index);
                        zpFilePath += ".pdf";//PDF
                        // Both paths go to the native converter as bytes in the system default
                        // ANSI code page.
                        byte[] out_path = System.Text.Encoding.Default.GetBytes(zpFilePath);
                        byte[] input_path = System.Text.Encoding.Default.GetBytes(filePath);
                        PdfHelp.JpgToPdf(out_path, input_path);
                    }
                    index = filePath1.LastIndexOf(@".");
                    if (index > 0)
                    {
                        zpFilePath2 = filePath1.Substring(0, index);
                        zpFilePath2 += ".pdf";//PDF
                        byte[] out_path = System.Text.Encoding.Default.GetBytes(zpFilePath2);
                        byte[] input_path = System.Text.Encoding.Default.GetBytes(filePath1);
                        PdfHelp.JpgToPdf(out_path, input_path);
                    }
                }

                // Formats 5 to 8 go through OCR (txt, doc, xls, searchable pdf with the same base
                // name); the source image is deleted afterwards.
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
                    foreach (string[] pair in new[] { new[] { filePath, zpFilePath }, new[] { filePath1, zpFilePath2 } })
                    {
                        if (!System.IO.File.Exists(pair[0]))
                        {
                            continue;
                        }
                        string path = CfgHandle.GetModule_OcrLanguage(this);
                        // An empty language path means no training data is set.
                        if (path == "")
                        {
                            comet.Msgbox.MsgDialog iMsgDialogTmp = new comet.Msgbox.MsgDialog(null);
                            iMsgDialogTmp.TipsIndex = 14;
                            iMsgDialogTmp.ShowDialog();
                            // Returning here also skips listing, reordering and deleting the
                            // capture for both sides.
                            return;
                        }
                        byte[] fileArratTmp = System.Text.Encoding.Default.GetBytes(pair[0]);
                        byte[] language = System.Text.Encoding.Default.GetBytes(path);
                        byte[] outPath = System.Text.Encoding.Default.GetBytes(pair[1]);
                        // Queues the single image, starts recognition into the output path, and
                        // sets OcrModule.iProDiaFlag before the progress dialog opens.
                        CameraHelp.OcrAddImageFile(fileArratTmp);
                        CameraHelp.OcrRecogMultiFile(language, outPath);
                        OcrModule.iProDiaFlag = true;
                        iProcessDialogex = new comet.ProcessDialog.ProcessDlg();
                        iProcessDialogex.Owner = this;
                        // Modal until OCR finishes, so the image is deleted only after the output
                        // exists.
                        iProcessDialogex.ShowDialog();

                        System.IO.File.Delete(pair[0]);
                    }
                }
            }
            #endregion

            #region 添加至预览列表
            // Each side's path is the converted name when its source had a usable dot and a
            // conversion block ran; otherwise it is the path the native code returned.
            ShowAtList(zpFilePath, 120, 90, true);
            ShowAtList(zpFilePath2, 120, 90, true);
            #endregion

            #region 插入情况下，按序号调整图片
            if (isInsertImage)
            {
                // One-shot 30 ms timer: it stops itself before calling UpdateItemOrderText, so the
                // renumbering runs once after the dispatcher work now queued, including the list
                // additions above.
                System.Windows.Threading.DispatcherTimer myDispatcherTimer1 = new System.Windows.Threading.DispatcherTimer();
                myDispatcherTimer1.Interval = new TimeSpan(0, 0, 0, 0, 30);
                myDispatcherTimer1.Tick += new EventHandler((sender, e) => { myDispatcherTimer1.Stop(); UpdateItemOrderText(); });
                myDispatcherTimer1.Start();
            }
            #endregion

            // With auto capture on, the tip text is bound again to the page-turn resource string.
            if (CfgHandle.iAutoWiseFlag)
            {
                ChangePageTips.SetResourceReference(TextBlock.TextProperty, "Tips_ChangePage");//翻页提示
            }

            // The whole capture that was flattened is no longer needed.
            System.IO.File.Delete(MainWindow.zpFilePath);
        }

        public int Pro_WiseCaptureCallback(int SteadyFlag, int SteadyCount, int cmpFrame)
        {
            // The steady-frame result is handled on the UI thread for auto capture.
            this.Dispatcher.BeginInvoke(new WiseCaptureProDelegate(WiseCapturePro), SteadyFlag, SteadyCount, cmpFrame);
            return 0;
        }

        /// <summary>
        /// Native callback for USB device changes; it posts in_out and deviceType to UsbCheckPro on
        /// the UI thread.
        /// </summary>
        private int Pro_UsbCheckCallback(int in_out, int deviceType)
        {
            this.Dispatcher.BeginInvoke(new UsbCheckProDelegate(UsbCheckPro), in_out, deviceType);
            return 0;
        }
        
        /// <summary>
        /// When in_out is 1, it reopens the HID device (deviceType 3) or polls for new cameras; any
        /// other value closes the HID device or the cameras.
        /// </summary>
        void UsbCheckPro(int in_out, int deviceType)
        {
            if (in_out == 1)
            {
                if (deviceType == 3)
                {
                    CloseHidDevice();
                    OpenHidDevice();
                }
                else 
                {
                    // A running poll means checkCount is above 0, so a second insertion does not
                    // start a second timer.
                    if (checkCount > 0) return;
                    else
                    {
                        checkCount = 0;
                        System.Windows.Threading.DispatcherTimer timer = new System.Windows.Threading.DispatcherTimer();
                        // Polls every 500 ms and stops itself on tick 21, about 10 seconds, unless
                        // GetDeviceCount differs from CamsCount first.
                        timer.Interval = new TimeSpan(0, 0, 0, 0, 500);
                        timer.Tick += (object sender, EventArgs e) =>
                        {
                            checkCount++;
                            if (checkCount > 20)
                            {
                                timer.Stop();
                                checkCount = 0;
                                return;
                            }
                            int newCamsCount = CameraHelp.GetDeviceCount();
                            if (CamsCount != newCamsCount)
                            {
                                // A new camera can bring its own HID interface, so the HID device
                                // is reopened when CheckHaveHidDevice(0) reports one.
                                if (CameraHelp.CheckHaveHidDevice(0) == 1)
                                {
                                    CloseHidDevice();
                                    OpenHidDevice();
                                }
                                CamsCount = newCamsCount;
                                // Makes VideoStreamPro hold back frames up to the ninth from the
                                // new device before drawing.
                                isCheckDeviceInput = true;
                                CameraHelp.fun_GetCameraName(this);
                                timer.Stop();
                                checkCount = 0;
                            }
                        };
                        timer.Start();
                    }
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
                    // Each camera is closed only if it is open, so a removal with nothing open
                    // just refreshes the controls.
                    if (CameraHelp.MainCamObj.OpenStatus == true)
                    {
                        CameraHelp.fun_CloseCamera(this);
                    }
                    if (CameraHelp.SlaveCamObj.OpenStatus == true)
                    {
                        CameraHelp.fun_CloseSlaveCamera(this);
                    }

                    BookBt.Visibility = Visibility.Collapsed;
                    UdiskBt.Visibility = Visibility.Collapsed;
                    CameraHelp.fun_GetCameraName(this);
                    CfgHandle.SetControlValueInit(this);
                    // Refreshed so the next poll compares against the count without the removed
                    // device.
                    CamsCount = CameraHelp.GetDeviceCount();
                    checkCount = 0;
                }
            }
        }

        /// <summary>
        /// SerialPort raises DataReceived on a secondary thread, so reading and the button actions
        /// happen in serialPort_receive on the UI thread.
        /// </summary>
        public void serialPort_DataReceived(object sender, System.IO.Ports.SerialDataReceivedEventArgs e)
        {
            this.Dispatcher.BeginInvoke(new MyInvoke(serialPort_receive), null);
        }
        /// <summary>
        /// Reads up to 64 bytes and compares only the start of the buffer against fixed frames:
        /// seven-byte frames, and four-byte frames ending in 0xbc or 0x4c. The patterns differ from
        /// each other, so one read runs at most one branch, and any bytes after the first frame are
        /// not examined.
        /// </summary>
        private void serialPort_receive()
        {
            if (UsartHelp.mSerialPort.BytesToRead > 0)
            {
                Array.Clear(rbuf, 0, rbuf.Length);
                // Read can return fewer than 64 bytes. Thanks to the Array.Clear above, the bytes
                // not filled stay 0.
                UsartHelp.mSerialPort.Read(rbuf, 0, 64);
                if ((rbuf[0] == 0xff) && (rbuf[1] == 0xaa) && (rbuf[2] == 0xc5) &&
                    (rbuf[3] == 0x81) && (rbuf[4] == 0xec) && (rbuf[5] == 0x13) && (rbuf[6] == 0x4c))
                {
                    tool_ctl.bt_rotatel_Click(null, null);
                }
                if ((rbuf[0] == 0xff) && (rbuf[1] == 0xaa) && (rbuf[2] == 0xc5) &&
                    (rbuf[3] == 0x81) && (rbuf[4] == 0xee) && (rbuf[5] == 0x11) && (rbuf[6] == 0x4c))
                {
                    tool_ctl.bt_rotater_Click(null, null);
                }
                if ((rbuf[0] == 0xff) && (rbuf[1] == 0xaa) && (rbuf[2] == 0xc5) &&
                    (rbuf[3] == 0x81) && (rbuf[4] == 0xe0) && (rbuf[5] == 0x1f) && (rbuf[6] == 0x4c))
                {
                    tool_ctl.bt_zoomin_Click(null, null);
                }
                if ((rbuf[0] == 0xff) && (rbuf[1] == 0xaa) && (rbuf[2] == 0xc5) &&
                    (rbuf[3] == 0x81) && (rbuf[4] == 0xe2) && (rbuf[5] == 0x1d) && (rbuf[6] == 0x4c))
                {
                    tool_ctl.bt_zoomout_Click(null, null);
                }
                if ((rbuf[0] == 0xff) && (rbuf[1] == 0xaa) && (rbuf[2] == 0xc5) &&
                    (rbuf[3] == 0x81) && (rbuf[4] == 0xea) && (rbuf[5] == 0x15) && (rbuf[6] == 0x4c))
                {
                    tool_ctl.bt_truesize_Click(null, null);
                }
                if ((rbuf[0] == 0xff) && (rbuf[1] == 0xaa) && (rbuf[2] == 0xc5) &&
                    (rbuf[3] == 0x81) && (rbuf[4] == 0xe8) && (rbuf[5] == 0x17) && (rbuf[6] == 0x4c))
                {
                    tool_ctl.bt_bestsize_Click(null, null);
                }
                if ((rbuf[0] == 0xff) && (rbuf[1] == 0xaa) && (rbuf[2] == 0xc5) &&
                    (rbuf[3] == 0x81) && (rbuf[4] == 0xe6) && (rbuf[5] == 0x19) && (rbuf[6] == 0x4c))
                {
                    // Closes device 0, then calls ResolutionCbBox_SelectionChanged with null
                    // arguments as if the selection had changed.
                    CameraHelp.CloseDevice(0);
                    ResolutionCbBox_SelectionChanged(null, null);
                }
                if ((rbuf[0] == 0xff) && (rbuf[1] == 0xaa) && (rbuf[2] == 0xc5) &&
                    (rbuf[3] == 0x81) && (rbuf[4] == 0xe4) && (rbuf[5] == 0x1b) && (rbuf[6] == 0x4c))
                {
                    CfgHandle.WriteMessage("serialPort->Capture");
                    bt_shoot_Click(null, null);
                }
                // Four-byte frames ending in 0xbc map their third byte to toolbar actions, a focus
                // action or a capture.
                if ((rbuf[0] == 0x55) && (rbuf[1] == 0x66) && (rbuf[2] == 0x01) &&
                    (rbuf[3] == 0xbc))
                {
                    tool_ctl.bt_rotatel_Click(null, null);
                }
                if ((rbuf[0] == 0x55) && (rbuf[1] == 0x66) && (rbuf[2] == 0x02) &&
                    (rbuf[3] == 0xbc))
                {
                    tool_ctl.bt_rotater_Click(null, null);
                }
                if ((rbuf[0] == 0x55) && (rbuf[1] == 0x66) && (rbuf[2] == 0x03) &&
                    (rbuf[3] == 0xbc))
                {
                    tool_ctl.bt_zoomin_Click(null, null);
                }
                if ((rbuf[0] == 0x55) && (rbuf[1] == 0x66) && (rbuf[2] == 0x04) &&
                   (rbuf[3] == 0xbc))
                {
                    tool_ctl.bt_zoomout_Click(null, null);
                }
                if ((rbuf[0] == 0x55) && (rbuf[1] == 0x66) && (rbuf[2] == 0x05) &&
                    (rbuf[3] == 0xbc))
                {
                    tool_ctl.bt_truesize_Click(null, null);
                }
                if ((rbuf[0] == 0x55) && (rbuf[1] == 0x66) && (rbuf[2] == 0x06) &&
                    (rbuf[3] == 0xbc))
                {
                    tool_ctl.bt_bestsize_Click(null, null);
                }
                if ((rbuf[0] == 0x55) && (rbuf[1] == 0x66) && (rbuf[2] == 0x07) &&
                    (rbuf[3] == 0xbc))
                {
                    tool_ctl.bt_focus_Click(null, null);
                }
                if ((rbuf[0] == 0x55) && (rbuf[1] == 0x66) && (rbuf[2] == 0x08) &&
                    (rbuf[3] == 0xbc))
                {
                    CfgHandle.WriteMessage("serialPort->Capture");
                    bt_shoot_Click(null, null);
                }

                // Frames ending in 0x4c use a different mapping of the third byte than the 0xbc
                // frames above.
                if ((rbuf[0] == 0x55) && (rbuf[1] == 0x66) && (rbuf[2] == 0x01) &&
                   (rbuf[3] == 0x4c))
                {
                    CfgHandle.WriteMessage("serialPort->Capture");
                    // In the Document module, DocumentBt_Click runs first and the capture follows.
                    if(CfgHandle.iModuleType==(int)ModuleType.Document)
                    {
                        DocumentBt_Click(null, null);
                    }
                    bt_shoot_Click(null, null);
                }
                if ((rbuf[0] == 0x55) && (rbuf[1] == 0x66) && (rbuf[2] == 0x02) &&
                   (rbuf[3] == 0x4c))
                {
                    tool_ctl.bt_zoomin_Click(null, null);
                }
                if ((rbuf[0] == 0x55) && (rbuf[1] == 0x66) && (rbuf[2] == 0x03) &&
                   (rbuf[3] == 0x4c))
                {
                    tool_ctl.bt_zoomout_Click(null, null);
                }
                if ((rbuf[0] == 0x55) && (rbuf[1] == 0x66) && (rbuf[2] == 0x04) &&
                   (rbuf[3] == 0x4c))
                {
                    tool_ctl.bt_rotater_Click(null, null);
                }
                if ((rbuf[0] == 0x55) && (rbuf[1] == 0x66) && (rbuf[2] == 0x05) &&
                   (rbuf[3] == 0x4c))
                {
                    // The combo box and the config are both set so the recording source agrees
                    // before recording starts. Frames 0x05 and 0x06 choose source 1, and 0x07 and
                    // 0x08 choose source 0.
                    if (CfgHandle.RecordParmObj.RecSource != 1)
                    {
                        RecordtMod.RecSrcCbBox.SelectedIndex = 1;
                        CfgHandle.RecordParmObj.RecSource = 1;
                    }
                    // IdRecord is 0 only while RecordBt_Click and bt_shoot_Click run, and it is
                    // set back to 1 afterwards.
                    IdRecord = 0;
                    RecordBt_Click(null, null);
                    bt_shoot_Click(null, null);
                    IdRecord = 1;
                }
                if ((rbuf[0] == 0x55) && (rbuf[1] == 0x66) && (rbuf[2] == 0x06) &&
                   (rbuf[3] == 0x4c))
                {
                    if (CfgHandle.RecordParmObj.RecSource != 1)
                    {
                        RecordtMod.RecSrcCbBox.SelectedIndex = 1;
                        CfgHandle.RecordParmObj.RecSource = 1;
                    }
                    IdRecord = 0;
                    RecordBt_Click(null, null);
                    bt_shoot_Click(null, null);
                    IdRecord = 1;
                }
                if ((rbuf[0] == 0x55) && (rbuf[1] == 0x66) && (rbuf[2] == 0x07) &&
                   (rbuf[3] == 0x4c))
                {
                    if (CfgHandle.RecordParmObj.RecSource != 0)
                    {
                        RecordtMod.RecSrcCbBox.SelectedIndex = 0;
                        CfgHandle.RecordParmObj.RecSource = 0;
                    }
                    IdRecord = 0;
                    RecordBt_Click(null, null);
                    bt_shoot_Click(null, null);
                    IdRecord = 1;
                }
                if((rbuf[0] == 0x55) && (rbuf[1] == 0x66) && (rbuf[2] == 0x08) &&
                   (rbuf[3] == 0x4c))
                {
                    if (CfgHandle.RecordParmObj.RecSource != 0)
                    {
                        RecordtMod.RecSrcCbBox.SelectedIndex = 0;
                        CfgHandle.RecordParmObj.RecSource = 0;
                    }
                    IdRecord = 0;
                    RecordBt_Click(null, null);
                    bt_shoot_Click(null, null);
                    IdRecord = 1;
                }
                if((rbuf[0] == 0x55) && (rbuf[1] == 0x66) && (rbuf[2] == 0x09) &&
                  (rbuf[3] == 0x4c))
                {
                    isCheck = true;
                }

                if ((rbuf[0] == 0x55) && (rbuf[1] == 0x66) && (rbuf[2] == 0x0a) &&
                  (rbuf[3] == 0x4c))
                {
                    isCheck = false;
                }

            }
        }

        /// <summary>
        /// Native HID command callback; it posts the command code to HidDeviceCmdPro on the UI
        /// thread.
        /// </summary>
        int Pro_HidDeviceCmdCallback(int cmd)
        {
            this.Dispatcher.BeginInvoke(new HidDeviceCmdDelegate(HidDeviceCmdPro), cmd);
            return 0;
        }
        /// <summary>
        /// Maps HID codes to toolbar actions. Code 0x56 and unknown codes do nothing. Code 0x58
        /// records and then shoots with IdRecord left at 1, unlike the serial recording frames.
        /// </summary>
        private void HidDeviceCmdPro(int cmd)
        {
            switch (cmd)
            {
                case 0x52:
                    tool_ctl.bt_zoomout_Click(null, null);
                    break;
                case 0x53:
                    tool_ctl.bt_zoomin_Click(null, null);
                    break;
                case 0x54:
                    if(CfgHandle.iModuleType==(int)ModuleType.Document)
                    {
                        DocumentBt_Click(null, null);
                    }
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
                case 0x56:
                    break;
                case 0x58:
                    RecordBt_Click(null, null);
                    bt_shoot_Click(null, null);
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// Opens the HID device with the delegate, which is created on the first call and reused
        /// after that. It returns the native result, where 0 means success.
        /// </summary>
        public int OpenHidDevice()
        {
            if (pHidDeviceCmdCallback == null)
            {
                pHidDeviceCmdCallback = new CameraHelp.HidDeviceCmdCallback(Pro_HidDeviceCmdCallback);
            }
            int val = CameraHelp.OpenHidDevice(pHidDeviceCmdCallback);
            if (val == 0)
            {
                // Only after a successful open: command 3 is sent when pShootVoice is on, command
                // 2 when it is off, and each is logged.
                if (CfgHandle.pShootVoice)
                {
                    CameraHelp.SendHidCmd(3);
                    CfgHandle.WriteMessage("SendHidCmd(3)");
                }
                else
                {
                    CameraHelp.SendHidCmd(2);
                    CfgHandle.WriteMessage("SendHidCmd(2)");
                }
            }
            return val;
        }
        /// <summary>
        /// Returns the native close result unchanged.
        /// </summary>
        public int CloseHidDevice()
        {
            return CameraHelp.CloseHidDevice();
        }
        /// <summary>
        /// True only for code points in the CJK Unified Ideographs block U+4E00 to U+9FFF. For
        /// example, U+4E2D gives true and 'A' (0x41) gives false. Surrogate halves fall outside the
        /// range and give false.
        /// </summary>
        public bool IsChineseCharacter(char c)
        {
            int code = c;
            return code >= 0x4e00 && code <= 0x9fff;
        }
        public MainWindow()
        {
            // Hides and then shows the console window attached to the process.
            IntPtr windowHandle = GetConsoleWindow();
            ShowWindow(windowHandle, SW_HIDE);
            ShowWindow(windowHandle, SW_SHOW);
            pBefore = new Point();
            // InitializeComponent must run before any named element such as HelloLabel is used.
            // The thumbs are bound only on Loaded, once the template parts exist.
            InitializeComponent();
            Loaded += (s, e) =>
            {
                InitResizeThumbs();
            };
            // Covers the work area from the top-left corner, so the taskbar stays visible, in the
            // Normal state that ResizeWindow needs.
            Left = 0;
            Top = 0;
            Width = SystemParameters.WorkArea.Width;
            Height = SystemParameters.WorkArea.Height;
            WindowState = WindowState.Normal;
            rcNormal = new Rect(Left, Top, Width, Height);
            HelloLabel.MouseEnter += HelloLabel_MouseEnter;
        }
        /// <summary>
        /// Drag handler shared by all six thumbs, chosen by thumb name. Dragging a top or left edge
        /// changes the size by the delta and moves Top or Left by the same amount, so the opposite
        /// edge stays in place. No change may take a dimension to 100 or below.
        /// </summary>
        private void ResizeWindow(object sender, System.Windows.Controls.Primitives.DragDeltaEventArgs e)
        {
            Thumb thumb = sender as Thumb;
            // Maximized or minimized windows ignore drags, and so does any sender that is not a
            // Thumb.
            if (thumb == null || WindowState != WindowState.Normal)
            {
                return;
            }
            switch (thumb.Name)
            {
                case "TopThumb":
                    // Example: with Height 500 and Top 0, dragging TopThumb down by 20 gives
                    // Height 480 and Top 20. Dragging up by -20 gives Height 520 and Top -20.
                    if (Height - e.VerticalChange > 100)
                    {
                        this.Height -= e.VerticalChange;
                        Top += e.VerticalChange;
                    }
                    break;
                case "RightThumb":
                    if (Width + e.HorizontalChange > 100)
                    {
                        this.Width += e.HorizontalChange;

                    }
                    break;
                // Corner thumbs check each axis on its own, so one axis can stop at the limit
                // while the other keeps changing.
                case "TopLeftThumb":
                    if (Width - e.HorizontalChange > 100)
                    {
                        this.Width -= e.HorizontalChange;
                        Left += e.HorizontalChange;
                    }
                    if (Height - e.VerticalChange > 100)
                    {
                        this.Height -= e.VerticalChange;
                        Top += e.VerticalChange;
                    }
                    break;
                case "TopRightThumb":
                    if (Width + e.HorizontalChange > 100)
                    {
                        this.Width += e.HorizontalChange;
                    }
                    if (Height - e.VerticalChange > 100)
                    {
                        this.Height -= e.VerticalChange;
                        Top += e.VerticalChange;
                    }
                    break;
                case "BottomLeftThumb":
                    if (Width - e.HorizontalChange > 100)
                    {
                        this.Width -= e.HorizontalChange;
                        Left += e.HorizontalChange;
                    }
                    if (Height + e.VerticalChange > 100)
                    {
                        this.Height += e.VerticalChange;
                    }
                    break;
                case "BottomRightThumb":
                    if (Width + e.HorizontalChange > 100)
                    {
                        this.Width += e.HorizontalChange;
                    }
                    if (Height + e.VerticalChange > 100)
                    {
                        this.Height += e.VerticalChange;
                    }
                    break;
            }
        }

        /// <summary>
        /// Attaches the handler when the thumb exists; otherwise it shows the modal message with
        /// index 47 and leaves that thumb unbound.
        /// </summary>
        private void BindThumbEvent(Thumb thumb, System.Windows.Controls.Primitives.DragDeltaEventHandler handler)
        {
            if (thumb != null)
            {
                thumb.DragDelta += handler;
            }
            else
            {
                comet.Msgbox.MsgDialog iMsgDialog = new comet.Msgbox.MsgDialog(null);
                iMsgDialog.TipsIndex = 47;
                iMsgDialog.ShowDialog();
            }
        }
        /// <summary>
        /// Binds only the top, right and four corner thumbs; no left-edge or bottom-edge thumb is
        /// bound here.
        /// </summary>
        private void InitResizeThumbs()
        {
            BindThumbEvent(TopThumb, ResizeWindow);
            BindThumbEvent(RightThumb, ResizeWindow);
            BindThumbEvent(TopLeftThumb, ResizeWindow);
            BindThumbEvent(TopRightThumb, ResizeWindow);
            BindThumbEvent(BottomLeftThumb, ResizeWindow);
            BindThumbEvent(BottomRightThumb, ResizeWindow);
        }
        #endregion

    }
    
}
