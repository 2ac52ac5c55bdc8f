/*
 * Wraps a native camera library through P/Invoke and drives a WPF main window's preview from it.
 * It lists devices, video formats and resolutions in the window's combo boxes, opens a main camera
 * at the selected index and an auxiliary camera at fixed index 1, and lays out both previews on a
 * canvas. Opening registers managed callbacks held in static fields and sizes a WriteableBitmap to
 * the rotated frame. It then restores saved picture settings or resets them to defaults, depending
 * on whether the device's ID string matches the one seen last time. All state lives in static
 * fields shared by every method, and each listing step returns false when the previous combo box
 * is empty, so the steps run in order: names, formats, resolutions, open, then layout.
 */
using JALDEFEN.Object;
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace JALDEFEN
{
    #region 摄像头调用DLL暴露的函数及结构体

    /// <summary>
    /// All members are static, so there is one main-camera state and one auxiliary-camera state per
    /// process; main-camera calls mostly read the device index from DevNameCbBox.SelectedIndex,
    /// while auxiliary-camera calls always use index 1.
    /// </summary>
    public class CameraHelp
    {
        #region 摄像头属性变量
        /// <summary>
        /// Property IDs passed to GetVideoProcParms and SetVideoProcParms; ResetVideoDefaultParam
        /// uses the same numbers as literals, so a change here has to be made there too.
        /// </summary>
        private const int VideoBright = 0;              /// Property ID.
        private const int VideoContrast = 1;            /// Property ID.
        private const int VideoHun = 2;             /// Property ID.
        private const int VideoSaturation = 3;      /// Property ID.
        private const int VideoSharpness = 4;          /// Property ID.
        private const int VideoGamma = 5;           /// Property ID.
        private const int VideoBalance = 7;         /// Property ID.
        private const int VideoBacklightCs = 8;     /// Property ID.
        private const int VideoGain = 9;            /// Property ID.
        /// <summary>
        /// Shares the value 4 with VideoSharpness, but it is only passed to GetCameraCotrolParms
        /// and SetCameraCotrolParms, whose IDs form a set separate from the video-processing calls.
        /// </summary>
        private const int VideoExposure = 4;            /// Exposure Property ID for DirectShow.
        /// <summary>
        /// Rectangle covering the whole main bitmap; ToNewWBitmap resets it each time the bitmap is
        /// reallocated, with width and height swapped for quarter-turn angles 1 and 3.
        /// </summary>
        public static System.Windows.Int32Rect CamRect;
        /// <summary>
        /// Same role for the auxiliary bitmap, reset by ToNewSlaveWBitmap.
        /// </summary>
        public static System.Windows.Int32Rect SlaveCamRect;

        /// <summary>
        /// StartX, StartY, Width and Height are the preview's position and size on the canvas;
        /// ShowScale is a percentage where 100 shows one bitmap pixel per device-independent unit,
        /// and BestScale is the fit-to-canvas scale that zooming out cannot go below.
        /// </summary>
        public static JALDEFEN.Object.VideoShowObj pVideoShowObj = new JALDEFEN.Object.VideoShowObj();       // 显示图像对象
        /// <summary>
        /// Holds the main camera's open flag, rotation as quarter turns 0 to 3 in Angle, requested
        /// and actual frame size, and the picture settings that SetVideoParameter re-applies when
        /// the same device is opened again.
        /// </summary>
        public static JALDEFEN.Object.CameraObj MainCamObj = new JALDEFEN.Object.CameraObj();      // 主摄像头对象
        /// <summary>
        /// Delegates handed to native code are kept in these static fields so the garbage collector
        /// cannot reclaim them while the library still holds their function pointers;
        /// fun_OpenCamera creates each one only once and reuses it afterwards.
        /// </summary>
        public static VideoStreamCallback pVideoStreamCallback = null;      // DLL中显示图像的回调函数
        public static VideoParamCallback pVideoParamCallback = null;        // 当视频亮度参数改变时，DLL中的回调函数
        public static StillShootCallback pStillShootCallback = null;        // 一次拍照回调函数
        public static WiseCaptureCallback pWiseCaptureCALLBACK = null;      // 连拍回调函数
        public static MultiCutPhotoCallback pMultiCutPhotoCallback = null;     // 分页拍摄 作用回调函数
        public static RecordCallback pRecordCallback = null;     // 视频拍摄 作用回调函数

        public static int startTickCount = 0;
        public static int currentTickCount = 0;

        public static int ClearMemCount = 0;    // 内存清理计数
        public static int OpenCamID = 0;        // 主摄像头设备ID

        /// <summary>
        /// Holds the ID string of the last opened main device; fun_OpenCamera compares the next
        /// device's string against it to choose between SetVideoParameter and
        /// ResetVideoDefaultParam, then overwrites it.
        /// </summary>
        public static string VidPid = "VID_0000&PID_0000";

        /// <summary>
        /// Allocated by ToNewWBitmap at the rotated frame size in Bgr24 and set as CameraPreview's
        /// source; it is replaced, not resized, on every open and rotation.
        /// </summary>
        public static WriteableBitmap pCamWBitmap = null;       // 主摄像位图缓冲区
        /// <summary>
        /// Zeroed by fun_OpenCamera right before OpenDevice.
        /// </summary>
        public static int FrameCount = 0;       // 视频开启后，第几帧开始需要显示
        /// <summary>
        /// Set to 1 by both rotate methods; nothing in this class sets it back to 0.
        /// </summary>
        public static int RotateFlag = 0;       // 标志=1.表示旋转过一次，=0表示未旋转过。配合框选使用

        #endregion

        #region 辅摄像头属性变量
        /// <summary>
        /// Positioned relative to pVideoShowObj: Display_SetSlavePosition keeps this rectangle
        /// inside the main view's rectangle.
        /// </summary>
        public static JALDEFEN.Object.VideoShowObj pSlaveVideoShowObj = new JALDEFEN.Object.VideoShowObj();    // 辅摄像头显示图像对象
        public static JALDEFEN.Object.CameraObj SlaveCamObj = new JALDEFEN.Object.CameraObj();  // 辅摄像头对象
        public static VideoStreamCallback pSlaveVideoStreamCallback = null;     // DLL中显示图像的回调函数
        /// <summary>
        /// Allocated by ToNewSlaveWBitmap and set as CameraPreview2's source.
        /// </summary>
        public static WriteableBitmap pSlaveCamWBitmap = null;       // 辅摄像位图缓冲区
        /// <summary>
        /// Zeroed by fun_OpenSlaveCamera before the device opens.
        /// </summary>
        public static int SlaveFrameCount = 0;          // 视频开启后，第几帧开始需要显示
        #endregion

        // 智能拼接书籍
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate int ZhanPingCallback(int result,int bSingleDouble,IntPtr leftPath,IntPtr rightPath,int format);
        /// <summary>
        /// Created and registered once, globally, in fun_OpenCamera with
        /// MainWindow.Pro_ZhanpingCallback as handler; leftPath and rightPath arrive as native
        /// string pointers that the handler has to marshal itself.
        /// </summary>
        public static ZhanPingCallback pZhanPingCallback = null;

        /// <summary>
        /// The filepath argument is a native string pointer, not a managed string, so the handler
        /// has to marshal it itself.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate int OCRRESULTCALLBACK(bool loadResult,bool isRecogFinish,int proValue,System.IntPtr filepath);
        public static OCRRESULTCALLBACK pOcrResultCallback = null;

        // 视频流、拍照、连拍、分页、录像等回调
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate int VideoStreamCallback(IntPtr buf, int w, int h);

        /// <summary>
        /// Parameterless notification passed to SetVideoParamsCallBack; like every delegate here it
        /// is marked Cdecl to match the DllImport declarations.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate int VideoParamCallback();

        /// <summary>
        /// Receives a native pointer to the saved photo's path plus a format code;
        /// SetStillShootCallback takes no camera index, so fun_OpenCamera registers it once for all
        /// devices.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate int StillShootCallback(IntPtr path, int format);

        /// <summary>
        /// Passed directly to WiseCapture on each call rather than registered through a setter.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate int WiseCaptureCallback(int SteadyFlag, int SteadyCount, int cmpFrame);

        /// <summary>
        /// Registered per camera through SetMultiCutCallback; path is a native string pointer.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate int MultiCutPhotoCallback(IntPtr path);

        /// <summary>
        /// Handed to the library through SetRECCallBack.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate int RecordCallback(int videopts);

        #region USB设备操作
        /// <summary>
        /// OpenHidDevice takes a delegate; the caller must keep it referenced for as long as the
        /// native side may call it, as the static callback fields above do.
        /// </summary>
        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int OpenHidDevice(HidDeviceCmdCallback cb);
        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int CloseHidDevice();
        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SendHidCmd(int cmd);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate int HidDeviceCmdCallback(int Signal);

        /// <summary>
        /// The delegate passed here is called with in_out and deviceType, and needs a lasting
        /// reference just like the HID callback.
        /// </summary>
        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetUsbCheckCallback(UsbCheckCallback cb);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate int UsbCheckCallback(int in_out, int deviceType);
        #endregion

        #region 摄像头应用
        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetSlaveCamShowAtMainForm(bool flag);

        /// <summary>
        /// Win32 call; ClearMemory passes -1 for both sizes, which asks Windows to trim as many
        /// pages as possible from the process's working set.
        /// </summary>
        [DllImport("kernel32.dll", EntryPoint = "SetProcessWorkingSetSize")]
        private static extern Int32 SetProcessWorkingSetSize(IntPtr process, Int32 minSize, Int32 maxSize);//调用系统方法进行置换

        /// <summary>
        /// The methods below treat a count of zero or less as having no camera, and call this
        /// before any per-index query.
        /// </summary>
        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetDeviceCount();

        /// <summary>
        /// Returns a pointer to a native ANSI string, which fun_OpenCamera reads with
        /// Marshal.PtrToStringAnsi.
        /// </summary>
        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr GetDeviceVidPid(int camid);

        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int CheckHaveHidDevice(int camid);
        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int CheckStillDevice(int camid);
        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int CheckSupportUdiskMode(int camid);
        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int CheckSupportZhanPing(int camid);
        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern bool CheckBihaiDog();
        /// <summary>
        /// Fills the caller's byte buffer with a zero-terminated name; fun_GetCameraName passes 100
        /// bytes and treats any non-zero return as failure.
        /// </summary>
        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetDeviceName(int index, byte[] buf);
        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetCamVideoFormatCount(int camid);
        /// <summary>
        /// fun_GetVideoFormat passes a 32-byte buffer and treats any non-zero return as failure.
        /// </summary>
        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetCamVideoFormat(int camid, int vf_index, byte[] FormatName);
        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetResolutionCount(int camid, int vf_index);
        /// <summary>
        /// Fills width and height by ref and returns 0 on success, which fun_GetCamResolution
        /// checks before listing an entry.
        /// </summary>
        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetResolution(int camid, int R_index, ref int width, ref int height);
        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetCurrentPreWidthHeight(int camid, ref int width, ref int height);
        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetActualPreWidthHeight(int camid, ref int width, ref int height);
        /// <summary>
        /// fun_OpenCamera sizes the main bitmap from GetActualPaintWidthHeight, while
        /// fun_OpenSlaveCamera uses GetActualPreWidthHeight.
        /// </summary>
        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetActualPaintWidthHeight(int camid, ref int width, ref int height);


        /// <summary>
        /// The video-stream and multi-cut setters take a camera index, while the still-shot and
        /// ZhanPing setters apply globally.
        /// </summary>
        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetVideoStreamCallback(int camid, VideoStreamCallback cb);
        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetStillShootCallback(StillShootCallback cb);
        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetZhanPingCallback(ZhanPingCallback cb);
        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetMultiCutCallback(int camid, MultiCutPhotoCallback cb);
        /// <summary>
        /// Returns 0 on success; fun_OpenCamera passes IntPtr.Zero for mhwnd and
        /// fun_OpenSlaveCamera passes the hosting window's handle, both with isDisplay false.
        /// </summary>
        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int OpenDevice(int camid, int width, int height, IntPtr mhwnd, bool isDisplay);
        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int CloseDevice(int camid);
        /// <summary>
        /// Path arguments typed byte[] are encoded by the caller, as fun_CaptureSlaveImage does
        /// with Encoding.Default.
        /// </summary>
        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int CapturePhoto(int camid, byte[] imgpath);
        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int PhotoZhangPing(int camid, byte[] imgpath);
        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int CaptureMultiCutPhoto(int camid, byte[] folderpath);
        /// <summary>
        /// val is the quarter-turn count from 0 to 3 kept in CameraObj.Angle.
        /// </summary>
        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetRotateAngle(int camid, int val);
        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManualFocus(int camid);
        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetCutType(int camid, int type);
        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetFormatType(int camid, int type);
        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetColorType(int camid, int type);
        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetManualCutRect(int camid, double left, double top, double right, double bottom);
        #endregion

        #region 连拍应用
        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void StopWiseCapture(bool flag);
        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int WiseCapture(int camid, WiseCaptureCallback WiseCb, int OnOff);
        #endregion

        #region 扫描工具
        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetDeleteBlackEdge(bool flag);
        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetRecogTxtDirection(bool flag);
        #endregion

        #region 视频调节
        /// 
        /// 视频调节区
        /// 
        /// 
        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetVideoProcParms(int camid, int ParmID, ref int min, ref int max, ref int def, ref int current, ref int flag);
        /// <summary>
        /// flag is normally passed on from GetVideoProcParms, but SetVideoParameter passes
        /// MainCamObj.IsAutoBalance for white balance instead.
        /// </summary>
        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetVideoProcParms(int camid, int ParmID, int value, int flag);
        /// <summary>
        /// Uses the camera-control ID set; in this class it is called only with exposure, ID 4.
        /// </summary>
        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetCameraCotrolParms(int camid, int ParmID, ref int min, ref int max, ref int def, ref int current, ref int flag);
        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetCameraCotrolParms(int camid, int ParmID, int value, int flag);

        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ShowCameraSettingWindow(int camid);
        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetVideoParamsCallBack(int camid, VideoParamCallback cb);

        #endregion

        #region 图像二次加工

        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int MainAssistJoinImages(int camid, byte[] path, byte[] slaveImgPath, int sx, int sy, int ww, int hh, int JoinType, int sPhotoType);
        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetZhanPinParams(bool isZhanping,int bDouble,int bRemoveFinger,int delBookEdge,int isBinary,int isDelBkColor,int isDelBackgrand);
        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetZhanPingPath(byte[] LeftPath, byte[] RightPath);
        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetJpgQuality(int camid, int val);
        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetMark(int camid, int add, int type, byte[] markContent, int fontType, byte[] fontName, int fontColor, double size, int trans, int xPos, int yPos, int isAddTimeMark);
        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetRECType(int type);
        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetRECCallBack(RecordCallback cb);
        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int StartREC(int camid, byte[] path, int fps, int isAddSound, int audioIndex);
        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int StopREC();


        #endregion


        #region CV操作
        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetShowReferenceLine(bool flag);
        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int AddMergeImagePath(byte[] path);
        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int MergeImages(byte[] desPath, int direction, int sp);
        #endregion

        #region 扫描枪操作
        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetRecogBarQrCode(int camid, int type);
        /// <summary>
        /// Returns a native string pointer that the caller has to marshal.
        /// </summary>
        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr GetBarQrCodeContent(int camid);
        #endregion

        #region DPI操作
        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetDPI();
        #endregion

        #region 身份证扫描操作
        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int IsExistIdCardModule();
        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int readIdCard(byte[] headImgPath);
        /// <summary>
        /// Returns a native string pointer for the field at index.
        /// </summary>
        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr GetCardInfo(int index);
        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GenerateIdCardImage(byte[] imgPath);
        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GenerateIdCardImageEx(byte[] imgPath);
        #endregion

        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetDpi(int camid, int dType, int xDpi, int yDpi);

        #region 预览图像的开启和关闭
        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void StarPreview(int camid);

        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void StopPreview(int camid);

        #endregion
        #region 获取开启视频时的cut参数
        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void GetAutoCutMinXY(int camid, ref int sx, ref int sy, ref int ActualWidth, ref int ActualHeight);
        #endregion


        #region 二次加工图像

        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ImageSealProEx(int camid, byte[] outpath, byte[] imgpath, int angle,
                      byte[] signpath, int sgx, int sgy, int sgw, int sgh,
                      byte[] sealpath, int slx, int sly, int slw, int slh,bool isEffect);

        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void OCRInit();
        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void OCRDeinit();
        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetOcrCallBack(OCRRESULTCALLBACK cb);
        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetOcrLanguageCount();
        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr GetOcrLanguageName(int index);
        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int OcrAddImageFile(byte[] filePath);
        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int OcrRecogMultiFile(byte[] language,byte[] outPath);

        #endregion

        #endregion

        #region 初始化摄像头
        /// 
        /// 初始化摄像头
        /// 
        public static void InitCameraVideoParams()
        {
            // For any property whose reported maximum is below 100000, this value falls outside
            // [min, max] on the next SetVideoParameter, so the device's current value is adopted
            // instead of this one.
            MainCamObj.Bright = 100000;
            MainCamObj.Contrast = 100000;
            MainCamObj.Hun = 100000;
            MainCamObj.Saturation = 100000;
            MainCamObj.Sharpness = 100000;
            MainCamObj.Gamma = 100000;
            MainCamObj.Balance = 100000;
            MainCamObj.Gain = 100000;
            MainCamObj.Exposure = 100000;

            // SetVideoParameter passes IsAutoExp as the exposure flag and IsAutoBalance as the
            // white-balance flag, and ResetVideoDefaultParam also stores 1 in IsAutoExp.
            MainCamObj.IsAutoExp = 1;
            MainCamObj.IsAutoBalance = 1;
        }
        #endregion
        #region 摄像头操作
        /// 
        /// 调整位图宽高种类，防止旋转后图像变形
        /// 
        public static void ToNewWBitmap()
        {
            // Angle counts quarter turns: 0 and 2 keep the frame's width and height, while 1 and 3
            // swap them, so a 1920x1080 frame at angle 1 gets a 1080x1920 bitmap. Any other angle
            // leaves the old bitmap and CamRect untouched.
            if (MainCamObj.Angle == 0 || MainCamObj.Angle == 2)
            {
                // Dropping the reference and collecting before the new allocation lets the old
                // buffer be reclaimed first, so two full-size bitmaps need not be alive at once;
                // callers clear CameraPreview.Source beforehand because the control would
                // otherwise still hold the old bitmap.
                pCamWBitmap = null;
                ClearMemory();
                // ActualWidth and ActualHeight must already hold the device's painted size, which
                // fun_OpenCamera sets; at 96 dpi one pixel equals one device-independent unit,
                // which the ShowScale percentages rely on.
                pCamWBitmap = new WriteableBitmap(MainCamObj.ActualWidth, MainCamObj.ActualHeight, 96, 96, PixelFormats.Bgr24, null);
                CamRect = new Int32Rect(0, 0, MainCamObj.ActualWidth, MainCamObj.ActualHeight);
                ClearMemory();
            }
            if (MainCamObj.Angle == 1 || MainCamObj.Angle == 3)
            {
                pCamWBitmap = null;
                ClearMemory();
                pCamWBitmap = new WriteableBitmap(MainCamObj.ActualHeight, MainCamObj.ActualWidth, 96, 96, PixelFormats.Bgr24, null);
                CamRect = new Int32Rect(0, 0, MainCamObj.ActualHeight, MainCamObj.ActualWidth);
                ClearMemory();
            }
        }

        /// <summary>
        /// 清理内存资源
        /// </summary>
        public static void ClearMemory()
        {
            //在应用程序关键阶段启动完全垃圾回收

            GC.Collect();

            // Waiting for finalizers lets finalizable objects released by the collection free
            // their resources before the working set is trimmed.
            GC.WaitForPendingFinalizers();

            // Win32NT covers NT-based Windows; on any other platform the kernel32 call is skipped.
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                SetProcessWorkingSetSize(System.Diagnostics.Process.GetCurrentProcess().Handle, -1, -1);
            }
        }

        /// 
        /// 是否支持U盘模式
        /// 
        /// 
        public static void CheckDeviceSupport(MainWindow WIN)
        {
            // With no device attached the method returns before touching any button, so their
            // visibility stays as it was before.
            int rt = 0;
            rt = GetDeviceCount();
            if (rt <= 0)
            {
                return;
            }

            // The capability checks always query device index 0, not the camera selected in
            // DevNameCbBox.
            if (CheckSupportUdiskMode(0) == 1)
            {
                WIN.UdiskBt.Visibility = Visibility.Visible;
            }
            else
            {
                WIN.UdiskBt.Visibility = Visibility.Collapsed;
            }

            if (CheckSupportZhanPing(0) == 1)
            {
                WIN.BookBt.Visibility = Visibility.Visible;
            }
            else
            {
                WIN.BookBt.Visibility = Visibility.Collapsed;
            }

            // Only a false result changes visibility; a true result leaves the checkbox as it is.
            if(CheckBihaiDog()==false)
            {
                WIN.DocumentMod.TextDirCheckBox.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// 获取摄像头设备列表
        /// </summary>
        /// <returns></returns>
        public static bool fun_GetCameraName(MainWindow WIN)
        {
            // Fills DevNameCbBox with one entry per device in index order, so an item's position
            // is the index later passed to native calls. Returns false when there are no devices,
            // when a name lookup fails (leaving the list partly filled) or on an exception.
            try
            {
                int rt = 0;
                int camCount = GetDeviceCount();

                if (camCount <= 0)
                {
                    return false;
                }
                else
                {
                    CfgHandle.WriteMessage("fun_GetCameraName->01");
                    WIN.DevNameCbBox.Items.Clear();
                    for (int i = 0; i < camCount; i++)
                    {
                        byte[] name = new byte[100];
                        rt = GetDeviceName(i, name);
                        if (rt != 0)
                        {
                            return false;
                        }

                        int len = 0;
                        // The name ends at its first zero byte; if none of the 100 bytes is zero,
                        // len stays 0 and the entry becomes an empty string.
                        for (int j = 0; j < 100; j++)
                        {
                            if (name[j] == 0)
                            {
                                len = j;
                                break;
                            }
                        }

                        // Decodes with the same default encoding used elsewhere to encode paths
                        // sent to the library.
                        string str = System.Text.Encoding.Default.GetString(name, 0, len);
                        WIN.DevNameCbBox.Items.Add(str);
                    }
                    CfgHandle.WriteMessage("fun_GetCameraName->02");
                    if (WIN.DevNameCbBox.Items.Count > 0)
                    {
                        // Selecting the first device sets the index that fun_GetVideoFormat and
                        // fun_OpenCamera read next.
                        WIN.DevNameCbBox.SelectedIndex = 0;
                    }

                    CfgHandle.WriteMessage("fun_GetCameraName->03");

                    // The auxiliary-camera button is shown only when a second device exists,
                    // because the auxiliary camera is always opened at index 1.
                    if (GetDeviceCount() > 1)
                    {
                        WIN.tool_ctl.bt_assistcam.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        WIN.tool_ctl.bt_assistcam.Visibility = Visibility.Collapsed;
                    }

                    if (CfgHandle.pJoinCameraImg)
                    {
                        CfgHandle.pJoinCameraImg = false;
                    }


                }
            }
            catch (Exception)
            {
                // On an exception the list is emptied, so the later steps, which first check for
                // items, return false.
                WIN.DevNameCbBox.Items.Clear();
                WIN.LoadWaintGrid.Visibility = Visibility.Hidden;
                return false;
            }

            return true;
        }
        /// 
        /// 获取摄像头的视频格式名称
        /// 
        /// 
        /// 
        public static bool fun_GetVideoFormat(MainWindow WIN)
        {
            // Needs a listed device, because the selected device's index is passed to the format
            // queries.
            if (WIN.DevNameCbBox.Items.Count <= 0)
            {
                return false;
            }

            try
            {
                int rt;
                int cam_index = WIN.DevNameCbBox.SelectedIndex;
                int format_cnt = GetCamVideoFormatCount(cam_index);

                if (format_cnt <= 0)
                {
                    return false;
                }

                WIN.VideoFormatCbBox.Items.Clear();
                for (int i = 0; i < format_cnt; i++)
                {
                    // The name is cut at its first zero byte, the same way as in
                    // fun_GetCameraName.
                    byte[] name = new byte[32];

                    rt = GetCamVideoFormat(cam_index, i, name);
                    if (rt != 0)
                    {
                        return false;
                    }

                    int len = 0;
                    for (int j = 0; j < 32; j++)
                    {
                        if (name[j] == 0)
                        {
                            len = j;
                            break;
                        }
                    }

                    string str = System.Text.Encoding.Default.GetString(name, 0, len);
                    WIN.VideoFormatCbBox.Items.Add(str);

                    // MJPG is preferred; if several entries match, the last one stays selected.
                    if (str == "MJPG")
                    {
                        WIN.VideoFormatCbBox.SelectedIndex = i;
                    }

                }

                // Clearing the items resets SelectedIndex to -1, so this fallback to the first
                // format runs whenever no MJPG entry was found.
                if (WIN.VideoFormatCbBox.SelectedIndex < 0 && WIN.VideoFormatCbBox.Items.Count > 0)
                {
                    WIN.VideoFormatCbBox.SelectedIndex = 0;
                }

            }
            catch (Exception)
            {
                WIN.VideoFormatCbBox.Items.Clear();
                WIN.LoadWaintGrid.Visibility = Visibility.Hidden;
                return false;
            }

            return true;
        }
        /// 
        /// 获取显示设备的分辨率
        /// 
        /// 
        /// 
        public static bool fun_GetCamResolution(MainWindow WIN)
        {
            // Both the device and the format selections are read below, so both lists must have
            // entries.
            if (WIN.DevNameCbBox.Items.Count <= 0 || WIN.VideoFormatCbBox.Items.Count <= 0)
            {
                return false;
            }

            try
            {
                int rt;
                int index = WIN.DevNameCbBox.SelectedIndex;
                int vf_index = WIN.VideoFormatCbBox.SelectedIndex;
                int asrCount = GetResolutionCount(index, vf_index);
                if (asrCount <= 0)
                {
                    return false;
                }

                WIN.ResolutionCbBox.Items.Clear();

                // logIndex tracks the entry with the largest height and is the default when the
                // saved resolution is not offered; the strict > keeps the first of several equally
                // tall entries.
                int logIndex = 0;
                int height = 0;

                for (int i = 0; i < asrCount; i++)
                {
                    int w = 0;
                    int h = 0;
                    rt = GetResolution(index, i, ref w, ref h);
                    // A failed lookup is skipped rather than ending the list.
                    if (rt == 0)
                    {
                        // Entries are formatted as width*height, e.g. "1920*1080"; fun_OpenCamera
                        // parses this exact form and saves it to CfgHandle.openResStr, which the
                        // loop below compares against.
                        string str = Convert.ToString(w) + "*" + Convert.ToString(h);
                        WIN.ResolutionCbBox.Items.Add(str);

                        if (h > height)
                        {
                            height = h;
                            logIndex = i;
                        }
                    }
                }


                if (WIN.ResolutionCbBox.Items.Count > 0)
                {
                    int recallID = 0;
                    bool findResol = false;

                    // A saved resolution string that matches an entry exactly takes priority over
                    // the tallest-height default.
                    for(int i=0;i<WIN.ResolutionCbBox.Items.Count;i++)
                    {
                        string str = WIN.ResolutionCbBox.Items[i].ToString();
                        if(str==CfgHandle.openResStr)
                        {
                            findResol = true;
                            recallID = i;
                            break;
                        }
                    }

                    if(findResol)
                    {
                        WIN.ResolutionCbBox.SelectedIndex = recallID;
                    }
                    else 
                    {
                        WIN.ResolutionCbBox.SelectedIndex = logIndex;
                    }
                }
            }
            catch (Exception)
            {
                // Emptying the list makes fun_OpenCamera return false at its first check.
                WIN.ResolutionCbBox.Items.Clear();
                WIN.LoadWaintGrid.Visibility = Visibility.Hidden;
                return false;
            }

            return true;
        }
        /// 
        /// 开启摄像头
        /// 
        /// 
        /// 
        public static bool fun_OpenCamera(MainWindow WIN)
        {
            // Reopens the selected device at the chosen resolution: it closes the device,
            // registers callbacks, opens it, applies rotation, sizes the bitmap, applies picture
            // settings and lays out the preview. Returns false, with OpenStatus false, when no
            // resolution is listed, when OpenDevice fails (after showing MsgDialog tip 0) or on an
            // exception.
            try
            {
                // Clearing OpenStatus first makes every main-view Display_* method return early
                // while the device is torn down and reopened.
                MainCamObj.OpenStatus = false;
                System.Threading.Thread.Sleep(10);

                int rt;

                if (WIN.ResolutionCbBox.Items.Count <= 0)
                {
                    return false;
                }

                MainCamObj.OpenStatus = false;
                int index = WIN.DevNameCbBox.SelectedIndex;
                // OpenDevice is thus always called on a closed device, whether or not the camera
                // was already running.
                CloseDevice(index);

                WIN.CameraPreview.Source = null;
                ClearMemory();
                System.Threading.Thread.Sleep(50);

                //获取分辨率
                string rstr = WIN.ResolutionCbBox.SelectedItem.ToString();
                // Saved before opening, so fun_GetCamResolution reselects this entry next time
                // even if the open fails.
                CfgHandle.openResStr = rstr;
                // LastIndexOf splits "1920*1080" at position 4: Substring(0, 4) gives 1920 and
                // Substring(5, 4) gives 1080. An entry without '*' makes find -1, Substring
                // throws, and the catch returns false.
                int find = rstr.LastIndexOf('*');
                MainCamObj.OpenResWidth = Convert.ToInt32(rstr.Substring(0, find));
                MainCamObj.OpenResHeight = Convert.ToInt32(rstr.Substring(find + 1, rstr.Length - find - 1));

                // Each callback is created only once per process. The callbacks that take a camid
                // are registered again on every open, so a different device index gets them too.
                if (pVideoStreamCallback == null)
                {
                    pVideoStreamCallback = new VideoStreamCallback(WIN.Pro_VideoStreamCallback);
                }
                SetVideoStreamCallback(index, pVideoStreamCallback);

                if (pStillShootCallback == null)
                {
                    // SetStillShootCallback has no camera index, so registering once covers every
                    // device.
                    pStillShootCallback = new StillShootCallback(WIN.Pro_StillShootCallback);
                    SetStillShootCallback(pStillShootCallback);
                }

                if (pMultiCutPhotoCallback == null)
                {
                    pMultiCutPhotoCallback = new MultiCutPhotoCallback(WIN.Pro_MultiCutCallback);
                }
                SetMultiCutCallback(index, pMultiCutPhotoCallback);

                if (pZhanPingCallback == null)
                {
                    pZhanPingCallback = new ZhanPingCallback(WIN.Pro_ZhanpingCallback);
                    SetZhanPingCallback(pZhanPingCallback);
                }

                WIN.CameraPreview.Source = null;
                ClearMemory();
                FrameCount = 0;
                // Called with no window handle and isDisplay false; the preview shows whatever
                // reaches pCamWBitmap, which is attached to CameraPreview below.
                rt = OpenDevice(index, MainCamObj.OpenResWidth, MainCamObj.OpenResHeight, IntPtr.Zero, false);
                // The loading grid is hidden whether the open succeeded or failed.
                WIN.LoadWaintGrid.Visibility = Visibility.Hidden;
                CfgHandle.WriteMessage("OpenResWidth:" + Convert.ToString(MainCamObj.OpenResWidth) + ",OpenResHeight" + Convert.ToString(MainCamObj.OpenResHeight));

                if (rt == 0)
                {
                    UsartHelp.InitCOM(WIN);
                    // Angle persists across opens, so the device is told the current rotation
                    // right after it opens and before the painted size is read.
                    SetRotateAngle(index, MainCamObj.Angle);

                    int rw = 0;
                    int rh = 0;
                    GetActualPaintWidthHeight(index, ref rw, ref rh);

                    MainCamObj.ActualWidth = rw;
                    MainCamObj.ActualHeight = rh;

                    CfgHandle.WriteMessage("ActualW:" + Convert.ToString(MainCamObj.ActualWidth) + ",ActualH" + Convert.ToString(MainCamObj.ActualHeight));
                    WIN.CameraPreview.Source = null;

                    // A zero width or height leaves the preview without a bitmap, because
                    // WriteableBitmap rejects zero dimensions.
                    if (rw != 0 && rh != 0)
                    {
                        CameraHelp.ToNewWBitmap();
                        WIN.CameraPreview.Source = pCamWBitmap;
                    }

                    System.Threading.Thread.Sleep(50);

                    // OpenStatus becomes true only after the bitmap is in place, and before
                    // Display_VideoShow, which would otherwise return early.
                    MainCamObj.OpenStatus = true;

                    // 对比摄像头类型是否与上次相同，相同则沿用已保存的参数，否则恢复默认参数
                    string vp = Marshal.PtrToStringAnsi(GetDeviceVidPid(index));
                    if (vp == VidPid)
                    {
                        SetVideoParameter(index);
                    }
                    else
                    {
                        ResetVideoDefaultParam(index);
                    }

                    // Stored as the reference for the next open's comparison.
                    VidPid = vp;

                    // Layout runs after ActualWidth and ActualHeight are set, since
                    // Display_SuitableSize reads both.
                    Display_VideoShow(WIN);
                    CfgHandle.ManuaMarkInitRefresh(WIN);
                    ClearMemory();
                    // Set to the same value after each rotation.
                    ClearMemCount = 6;
                }
                else
                {                   
                    // The device is closed again on failure, so no half-open device stays behind
                    // the selected index.
                    MainCamObj.OpenStatus = false;
                    CloseDevice(index);
                    WIN.CameraPreview.Source = null;
                    ClearMemory();
                    new JALDEFEN.Msgbox.MsgDialog() { TipsIndex = 0 }.ShowDialog();
                    return false;

                }
            }
            catch (Exception)
            {
                // The catch closes the selected device even if it never opened and forces a
                // collection; it shows no message.
                MainCamObj.OpenStatus = false;

                int index = WIN.DevNameCbBox.SelectedIndex;
                CloseDevice(index);

                MainCamObj.OpenStatus = false;

                WIN.CameraPreview.Source = null;

                GC.Collect();
                return false;
            }

            return true;
        }
        /// 
        /// 关闭摄像头
        /// 
        /// 
        /// 
        public static bool fun_CloseCamera(MainWindow WIN)
        {
            // OpenStatus is cleared before CloseDevice so the Display_* methods stop acting on the
            // device; the method returns true whatever CloseDevice returns.
            MainCamObj.OpenStatus = false;
            System.Threading.Thread.Sleep(10);
            int index = WIN.DevNameCbBox.SelectedIndex;
            CloseDevice(index);

            System.Threading.Thread.Sleep(100);

            WIN.CameraPreview.Source = null;

            return true;
        }
        /// 
        /// 使视频显示合适于计数框的大小
        /// 
        public static void Display_SuitableSize(MainWindow WIN)
        {
            // Computes ShowScale so the rotated frame fits CamCanvas: a frame smaller than the
            // canvas in both directions is shown at 100, otherwise the side that reaches the
            // canvas edge first decides. Example: a 1920x1080 frame in an 800x600 canvas has ratio
            // 1.78 against 1.33, so width limits and ShowScale = 800 * 100 / 1920 = 41.67.
            if (MainCamObj.OpenStatus == false)
            {
                return;
            }

            double w = MainCamObj.ActualWidth;
            double h = MainCamObj.ActualHeight;
            // For a quarter turn the displayed width and height are the frame's height and width.
            if (MainCamObj.Angle == 1 || MainCamObj.Angle == 3)
            {
                h = MainCamObj.ActualWidth;
                w = MainCamObj.ActualHeight;
            }
            double fw = WIN.CamCanvas.ActualWidth;
            double fh = WIN.CamCanvas.ActualHeight;

            if (w < fw && h < fh)
            {
                pVideoShowObj.ShowScale = 100.0;
            }
            else
            {
                double div1 = (double)w / h;
                double div2 = fw / fh;
                if (div1 < div2)
                {
                    pVideoShowObj.ShowScale = fh * 100.0 / h;
                }
                else
                {
                    pVideoShowObj.ShowScale = fw * 100.0 / w;
                }
            }
            // BestScale remembers this fit so Display_ZoomOut and Display_BestSize can return to
            // it.
            pVideoShowObj.BestScale = pVideoShowObj.ShowScale;
        }
        /// 
        /// 显示设备居中显示
        /// 
        public static void Display_Center(MainWindow WIN)
        {
            if (MainCamObj.OpenStatus == false)
            {
                return;
            }

            // Continuing the example, 1920x1080 at 41.67 gives an 800x450 view placed at StartX 0
            // and StartY (600 - 450) / 2 = 75. When the view is larger than the canvas, the start
            // values go negative and keep the view centred.
            double w = MainCamObj.ActualWidth;
            double h = MainCamObj.ActualHeight;
            if (MainCamObj.Angle == 1 || MainCamObj.Angle == 3)
            {
                h = MainCamObj.ActualWidth;
                w = MainCamObj.ActualHeight;
            }
            double fw = WIN.CamCanvas.ActualWidth;
            double fh = WIN.CamCanvas.ActualHeight;

            pVideoShowObj.Width = w * pVideoShowObj.ShowScale / 100.0;
            pVideoShowObj.Height = h * pVideoShowObj.ShowScale / 100.0;

            pVideoShowObj.StartX = (fw - pVideoShowObj.Width) / 2.0;
            pVideoShowObj.StartY = (fh - pVideoShowObj.Height) / 2.0;
        }
        /// 
        /// 设置显示控件的位置大小
        /// 
        public static void Display_SetPosition(MainWindow WIN)
        {
            if (MainCamObj.OpenStatus == false)
            {
                return;
            }

            // Writes the Canvas.Left and Canvas.Top attached properties and the element's Width
            // and Height, so the preview image follows pVideoShowObj.
            WIN.CameraPreview.SetValue(Canvas.LeftProperty, pVideoShowObj.StartX);
            WIN.CameraPreview.SetValue(Canvas.TopProperty, pVideoShowObj.StartY);
            WIN.CameraPreview.SetValue(Canvas.WidthProperty, pVideoShowObj.Width);
            WIN.CameraPreview.SetValue(Canvas.HeightProperty, pVideoShowObj.Height);
        }

        /// 
        /// 布局显示控件大小位置
        /// 
        public static void Display_VideoShow(MainWindow WIN)
        {
            if (MainCamObj.OpenStatus == false)
            {
                return;
            }

            // The order matters: the scale must exist before Display_Center uses it, and
            // Display_Center's values must exist before Display_SetPosition applies them.
            Display_SuitableSize(WIN);

            Display_Center(WIN);

            Display_SetPosition(WIN);
        }
        /// 
        /// 中心点缩放影像
        /// 
        public static void Display_Zoom(MainWindow WIN)
        {
            if (MainCamObj.OpenStatus == false)
            {
                return;
            }

            // The view's current centre stays fixed, so zooming grows or shrinks the view around
            // it. For example, a view with StartX 0 and Width 800 has its centre at 400; at a new
            // width of 840 it starts at -20.
            double cw = pVideoShowObj.StartX + pVideoShowObj.Width / 2.0;
            double ch = pVideoShowObj.StartY + pVideoShowObj.Height / 2.0;
            double w = MainCamObj.ActualWidth;
            double h = MainCamObj.ActualHeight;

            if (MainCamObj.Angle == 1 || MainCamObj.Angle == 3)
            {
                h = MainCamObj.ActualWidth;
                w = MainCamObj.ActualHeight;
            }

            pVideoShowObj.Width = w * pVideoShowObj.ShowScale / 100.0;
            pVideoShowObj.Height = h * pVideoShowObj.ShowScale / 100.0;
            pVideoShowObj.StartX = cw - pVideoShowObj.Width / 2.0;
            pVideoShowObj.StartY = ch - pVideoShowObj.Height / 2.0;

            Display_SetPosition(WIN);
        }

        /// 
        /// 放大视频影像
        /// 
        public static void Display_ZoomIn(MainWindow WIN)
        {
            if (MainCamObj.OpenStatus == false)
            {
                return;
            }

            // Each step adds 2 percentage points, capped at 600.
            pVideoShowObj.ShowScale += 2.0;
            if (pVideoShowObj.ShowScale > 600.0)
            {
                pVideoShowObj.ShowScale = 600.0;
            }
            Display_Zoom(WIN);
        }
        /// 
        /// 缩小显示影像
        /// 
        public static void Display_ZoomOut(MainWindow WIN)
        {
            if (MainCamObj.OpenStatus == false)
            {
                return;
            }

            pVideoShowObj.ShowScale -= 2.0;
            // Zooming out stops at BestScale, so the image never gets smaller than the
            // fit-to-canvas size; when the frame already fits at 100, 100 is also the floor.
            if (pVideoShowObj.ShowScale < pVideoShowObj.BestScale)
            {
                pVideoShowObj.ShowScale = pVideoShowObj.BestScale;
            }
            Display_Zoom(WIN);
        }
        /// 
        /// 图像最适宜大小状态
        /// 
        public static void Display_BestSize(MainWindow WIN)
        {
            if (MainCamObj.OpenStatus == false)
            {
                return;
            }

            // Unlike Display_TrueSize, this re-centres the view on the canvas instead of keeping
            // the current centre.
            pVideoShowObj.ShowScale = pVideoShowObj.BestScale;
            Display_Center(WIN);
            Display_SetPosition(WIN);
        }
        /// 
        /// 图像真实大小状态
        /// 
        public static void Display_TrueSize(MainWindow WIN)
        {
            if (MainCamObj.OpenStatus == false)
            {
                return;
            }

            // Shows one bitmap pixel per device-independent unit around the current centre.
            pVideoShowObj.ShowScale = 100.0;
            Display_Zoom(WIN);
        }

        /// 
        /// 图像左转90°
        /// 
        public static void Display_RotateLeft(MainWindow WIN)
        {
            if (MainCamObj.OpenStatus == false)
            {
                return;
            }

            // Angle steps down one quarter turn and wraps from 0 to 3. The device, the bitmap and
            // the layout are then updated from the new value, in that order.
            MainCamObj.Angle = MainCamObj.Angle - 1;
            if (MainCamObj.Angle < 0)
            {
                MainCamObj.Angle = 3;
            }

            int index = WIN.DevNameCbBox.SelectedIndex;
            SetRotateAngle(index, MainCamObj.Angle);

            // The preview releases the old bitmap before ToNewWBitmap replaces it, so the control
            // no longer references the old buffer.
            WIN.CameraPreview.Source = null;
            ClearMemory();

            ToNewWBitmap();
            RotateFlag = 1;
            WIN.CameraPreview.Source = pCamWBitmap;

            // Layout is recomputed because a quarter turn swaps the displayed width and height,
            // which changes the fit scale.
            Display_VideoShow(WIN);
            // The auxiliary preview is clamped again into the main view's new rectangle.
            if (SlaveCamObj.OpenStatus == true)
            {
                Display_SetSlavePosition(WIN);
            }
            ClearMemCount = 6;
        }
        /// 
        /// 图像右转90°
        /// 
        public static void Display_RotateRight(MainWindow WIN)
        {
            if (MainCamObj.OpenStatus == false)
            {
                return;
            }

            // Angle steps up and wraps from 3 to 0; the rest follows the same sequence as
            // Display_RotateLeft.
            MainCamObj.Angle = MainCamObj.Angle + 1;
            if (MainCamObj.Angle > 3)
            {
                MainCamObj.Angle = 0;
            }

            int index = WIN.DevNameCbBox.SelectedIndex;
            SetRotateAngle(index, MainCamObj.Angle);

            WIN.CameraPreview.Source = null;
            ClearMemory();

            ToNewWBitmap();
            RotateFlag = 1;
            WIN.CameraPreview.Source = pCamWBitmap;

            Display_VideoShow(WIN);
            if (SlaveCamObj.OpenStatus == true)
            {
                Display_SetSlavePosition(WIN);
            }

            ClearMemCount = 6;
        }

        #endregion

        #region 辅摄像头操作
        /// 
        /// 调整辅摄像头位图宽高种类，防止旋转后图像变形
        /// 
        public static void ToNewSlaveWBitmap()
        {
            // Applies the same sizing rule as ToNewWBitmap to SlaveCamObj and the auxiliary
            // bitmap; any angle outside 0 to 3 leaves both untouched.
            if (SlaveCamObj.Angle == 0 || SlaveCamObj.Angle == 2)
            {
                pSlaveCamWBitmap = new WriteableBitmap(SlaveCamObj.ActualWidth, SlaveCamObj.ActualHeight, 96, 96, PixelFormats.Bgr24, null);
                SlaveCamRect = new Int32Rect(0, 0, SlaveCamObj.ActualWidth, SlaveCamObj.ActualHeight);
                ClearMemory();
            }
            if (SlaveCamObj.Angle == 1 || SlaveCamObj.Angle == 3)
            {
                pSlaveCamWBitmap = new WriteableBitmap(SlaveCamObj.ActualHeight, SlaveCamObj.ActualWidth, 96, 96, PixelFormats.Bgr24, null);
                SlaveCamRect = new Int32Rect(0, 0, SlaveCamObj.ActualHeight, SlaveCamObj.ActualWidth);
                ClearMemory();
            }
        }
        /// 
        /// 开启辅摄像头
        /// 
        /// 
        /// 
        public static bool fun_OpenSlaveCamera(MainWindow WIN)
        {
            // Opens device index 1 at a fixed 800x600, regardless of the combo boxes, after
            // checking that it lists at least one format and at least one resolution for format 0.
            // Returns false if either check or OpenDevice fails, or on an exception.
            try
            {
                int rt;

                int index = 1;
                SlaveCamObj.OpenStatus = false;
                System.Threading.Thread.Sleep(10);

                SlaveCamObj.OpenStatus = false;
                CloseDevice(index);

                WIN.CameraPreview2.Source = null;
                ClearMemory();
                System.Threading.Thread.Sleep(50);

                rt = GetCamVideoFormatCount(index);
                if (rt <= 0)
                {
                    return false;
                }

                rt = GetResolutionCount(index, 0);
                if (rt <= 0)
                {
                    return false;
                }

                SlaveCamObj.OpenResWidth = 800;
                SlaveCamObj.OpenResHeight = 600;

                // Unlike the main stream callback, this one is registered only when the delegate
                // is first created, binding it to index 1 once per process.
                if (pSlaveVideoStreamCallback == null)
                {
                    pSlaveVideoStreamCallback = new VideoStreamCallback(WIN.Pro_SlaveVideoStreamCallback);
                    SetVideoStreamCallback(index, pSlaveVideoStreamCallback);
                }

                SlaveFrameCount = 0;

                // WPF controls have no window handle of their own: FromVisual yields the
                // HwndSource of the window hosting CameraPreview2. If the control is not yet
                // connected to a window, reading Handle throws and the method returns false.
                IntPtr ptr = ((HwndSource)PresentationSource.FromVisual(WIN.CameraPreview2)).Handle;
                rt = OpenDevice(index, SlaveCamObj.OpenResWidth, SlaveCamObj.OpenResHeight, ptr, false);
                if (rt == 0)
                {
                    // The auxiliary feed is always set to no rotation.
                    SetRotateAngle(index, 0);

                    int rw = 0;
                    int rh = 0;
                    // Uses the preview size, rather than the painted size used for the main
                    // camera.
                    GetActualPreWidthHeight(index, ref rw, ref rh);

                    SlaveCamObj.ActualWidth = rw;
                    SlaveCamObj.ActualHeight = rh;

                    WIN.CameraPreview2.Source = null;

                    if (rw != 0 && rh != 0)
                    {
                        ToNewSlaveWBitmap();
                        WIN.CameraPreview2.Source = pSlaveCamWBitmap;
                    }
                    System.Threading.Thread.Sleep(50);
                    SlaveCamObj.OpenStatus = true;

                    // The auxiliary view starts at the main view's top-left corner at 160x120;
                    // Display_SetSlavePosition then applies the configured size and clamps it
                    // inside the main view.
                    pSlaveVideoShowObj.StartX = pVideoShowObj.StartX;
                    pSlaveVideoShowObj.StartY = pVideoShowObj.StartY;
                    pSlaveVideoShowObj.Width = 160.0;
                    pSlaveVideoShowObj.Height = 120;

                    Display_SetSlavePosition(WIN);
                }
                else
                {
                    SlaveCamObj.OpenStatus = false;
                    CloseDevice(index);

                    WIN.CameraPreview2.Source = null;
                    ClearMemory();
                    new JALDEFEN.Msgbox.MsgDialog() { TipsIndex = 0 }.ShowDialog();
                    return false;
                }
            }
            catch (Exception)
            {
                MainCamObj.OpenStatus = false;

                int index = WIN.DevNameCbBox.SelectedIndex;
                CloseDevice(index);

                MainCamObj.OpenStatus = false;

                WIN.CameraPreview.Source = null;

                GC.Collect();
                return false;
            }

            return true;
        }
        /// 
        /// 关闭辅摄像头
        /// 
        /// 
        /// 
        public static bool fun_CloseSlaveCamera(MainWindow WIN)
        {
            // Mirrors fun_CloseCamera for index 1 and always returns true.
            SlaveCamObj.OpenStatus = false;
            System.Threading.Thread.Sleep(10);

            int index = 1;
            CloseDevice(index);

            System.Threading.Thread.Sleep(100);

            WIN.CameraPreview2.Source = null;

            return true;
        }
        /// 
        /// 拍照获得辅摄像头图像
        /// 
        public static string fun_CaptureSlaveImage(MainWindow WIN, bool showAtList)
        {
            // fileName is filled by ref alongside the returned path.
            string fileName = "";
            string capPath = WIN.DocumentMod.GetAssistCameCapturePath(ref fileName);


            // The capture targets index 1, with the path encoded in the default encoding.
            // CapturePhoto's return value is not checked; success is judged only by whether the
            // file exists afterwards.
            byte[] szFilePath = Encoding.Default.GetBytes(capPath);
            CapturePhoto(1, szFilePath);

            if (File.Exists(capPath))
            {
                try
                {
                    // Failures while adding the thumbnail are swallowed, and the path is returned
                    // even when no file was written.
                    if (showAtList)
                    {
                        WIN.ShowAtList(capPath, 120, 90, true);
                    }
                }
                catch (Exception)
                {
                }

            }

            return capPath;
        }

        /// 
        /// 设置辅摄像头显示位置和大小
        /// 
        public static void Display_SetSlavePosition(MainWindow WIN)
        {
            // Presets 0 to 4 are fixed 4:3 boxes from 128x96 up to 320x240. Preset 5 scales with
            // the main view: an 800x450 view gives 800 * 3.5 / 31 = 90.3 by 450 * 2.5 / 22 = 51.1.
            // Any other value keeps the previous size.
            if (SlaveCamObj.OpenStatus == false)
            {
                return;
            }

            if (CfgHandle.pAssistCamSize == 0)
            {
                pSlaveVideoShowObj.Width = 128.0;
                pSlaveVideoShowObj.Height = 96.0;
            }
            else if (CfgHandle.pAssistCamSize == 1)
            {
                pSlaveVideoShowObj.Width = 160.0;
                pSlaveVideoShowObj.Height = 120.0;
            }
            else if (CfgHandle.pAssistCamSize == 2)
            {
                pSlaveVideoShowObj.Width = 192.0;
                pSlaveVideoShowObj.Height = 144.0;
            }
            else if (CfgHandle.pAssistCamSize == 3)
            {
                pSlaveVideoShowObj.Width = 240.0;
                pSlaveVideoShowObj.Height = 180.0;
            }
            else if (CfgHandle.pAssistCamSize == 4)
            {
                pSlaveVideoShowObj.Width = 320.0;
                pSlaveVideoShowObj.Height = 240.0;
            }
            else if (CfgHandle.pAssistCamSize == 5)
            {
                pSlaveVideoShowObj.Width = pVideoShowObj.Width * 3.5 / 31.0;
                pSlaveVideoShowObj.Height = pVideoShowObj.Height * 2.5 / 22.0;
            }

            // Clamping keeps the auxiliary view inside the main view: left and top first, then
            // right and bottom, so the right and bottom rule wins when the auxiliary view is
            // larger. Example: main StartX 0 and Width 800, with auxiliary StartX 700 and Width
            // 160, gives 860 > 800, so StartX becomes 640.
            if (pSlaveVideoShowObj.StartX < pVideoShowObj.StartX)
            {
                pSlaveVideoShowObj.StartX = pVideoShowObj.StartX;
            }
            if (pSlaveVideoShowObj.StartY < pVideoShowObj.StartY)
            {
                pSlaveVideoShowObj.StartY = pVideoShowObj.StartY;
            }
            if (pSlaveVideoShowObj.StartX + pSlaveVideoShowObj.Width > pVideoShowObj.StartX + pVideoShowObj.Width)
            {
                pSlaveVideoShowObj.StartX = pVideoShowObj.StartX + pVideoShowObj.Width - pSlaveVideoShowObj.Width;
            }
            if (pSlaveVideoShowObj.StartY + pSlaveVideoShowObj.Height > pVideoShowObj.StartY + pVideoShowObj.Height)
            {
                pSlaveVideoShowObj.StartY = pVideoShowObj.StartY + pVideoShowObj.Height - pSlaveVideoShowObj.Height;
            }

            WIN.CameraPreview2.SetValue(Canvas.LeftProperty, pSlaveVideoShowObj.StartX);
            WIN.CameraPreview2.SetValue(Canvas.TopProperty, pSlaveVideoShowObj.StartY);
            WIN.CameraPreview2.SetValue(Canvas.WidthProperty, pSlaveVideoShowObj.Width);
            WIN.CameraPreview2.SetValue(Canvas.HeightProperty, pSlaveVideoShowObj.Height);
        }
        #endregion

        #region 摄像头视频效果调节

        /// <summary>
        /// Re-applies the saved MainCamObj values to the device. For each property it reads the
        /// device's range, replaces a saved value outside [min, max] with the device's current
        /// value, and writes the result back. A property whose Get call fails is skipped and keeps
        /// its saved value. Always returns true.
        /// </summary>
        public static bool SetVideoParameter(int camid)
        {
            int ret = -1;

            // The same locals are reused for every property; each successful Get overwrites all
            // five before they are read.
            int min = 0;
            int max = 0;
            int def = 0;
            int cur = 0;
            int flag = 0;
            
            ret = GetVideoProcParms(camid, VideoBright, ref min, ref max, ref def, ref cur, ref flag);
            if (ret == 0)
            {
                // Example: a saved brightness of 100000 with a device range of -64 to 64 and a
                // current value of 0 is replaced by 0 before it is written.
                if (MainCamObj.Bright < min || MainCamObj.Bright > max)
                {
                    MainCamObj.Bright = cur;
                }

                SetVideoProcParms(camid, VideoBright, MainCamObj.Bright, flag);
            }

            ret = GetVideoProcParms(camid, VideoContrast, ref min, ref max, ref def, ref cur, ref flag);
            if (ret == 0)
            {
                if (MainCamObj.Contrast < min || MainCamObj.Contrast > max)
                {
                    MainCamObj.Contrast = cur;
                }
                SetVideoProcParms(camid, VideoContrast, MainCamObj.Contrast, flag);
            }

            ret = GetCameraCotrolParms(camid, VideoExposure, ref min, ref max, ref def, ref cur, ref flag);
            if (ret == 0)
            {
                if (MainCamObj.Exposure < min || MainCamObj.Exposure > max)
                {
                    MainCamObj.Exposure = cur;
                }
                // Exposure is written with IsAutoExp as the flag instead of the flag the device
                // reported.
                SetCameraCotrolParms(camid, VideoExposure, MainCamObj.Exposure, MainCamObj.IsAutoExp);
            }

            ret = GetVideoProcParms(camid, VideoHun, ref min, ref max, ref def, ref cur, ref flag);
            if (ret == 0)
            {
                if (MainCamObj.Hun < min || MainCamObj.Hun > max)
                {
                    MainCamObj.Hun = cur;
                }
                SetVideoProcParms(camid, VideoHun, MainCamObj.Hun, flag);
            }

            ret = GetVideoProcParms(camid, VideoSaturation, ref min, ref max, ref def, ref cur, ref flag);
            if (ret == 0)
            {
                if (MainCamObj.Saturation < min || MainCamObj.Saturation > max)
                {
                    MainCamObj.Saturation = cur;
                }
                SetVideoProcParms(camid, VideoSaturation, MainCamObj.Saturation, flag);
            }

            ret = GetVideoProcParms(camid, VideoSharpness, ref min, ref max, ref def, ref cur, ref flag);
            if (ret == 0)
            {
                if (MainCamObj.Sharpness < min || MainCamObj.Sharpness > max)
                {
                    MainCamObj.Sharpness = cur;
                }
                SetVideoProcParms(camid, VideoSharpness, MainCamObj.Sharpness, flag);
            }

            ret = GetVideoProcParms(camid, VideoGamma, ref min, ref max, ref def, ref cur, ref flag);
            if (ret == 0)
            {
                if (MainCamObj.Gamma < min || MainCamObj.Gamma > max)
                {
                    MainCamObj.Gamma = cur;
                }
                SetVideoProcParms(camid, VideoGamma, MainCamObj.Gamma, flag);
            }

            ret = GetVideoProcParms(camid, VideoBacklightCs, ref min, ref max, ref def, ref cur, ref flag);
            if (ret == 0)
            {
                if (MainCamObj.BacklightCs < min || MainCamObj.BacklightCs > max)
                {
                    MainCamObj.BacklightCs = cur;
                }
                SetVideoProcParms(camid, VideoBacklightCs, MainCamObj.BacklightCs, flag);
            }

            ret = GetVideoProcParms(camid, VideoGain, ref min, ref max, ref def, ref cur, ref flag);
            if (ret == 0)
            {
                if (MainCamObj.Gain < min || MainCamObj.Gain > max)
                {
                    MainCamObj.Gain = cur;
                }
                SetVideoProcParms(camid, VideoGain, MainCamObj.Gain, flag);
            }

            ret = GetVideoProcParms(camid, VideoBalance, ref min, ref max, ref def, ref cur, ref flag);
            if (ret == 0)
            {
                if (MainCamObj.Balance < min || MainCamObj.Balance > max)
                {
                    MainCamObj.Balance = cur;
                }
                // White balance likewise uses IsAutoBalance as its flag.
                SetVideoProcParms(camid, VideoBalance, MainCamObj.Balance, MainCamObj.IsAutoBalance);
            }

            return true;
        }

        /// <summary>
        /// Writes each property's device default to the device and into MainCamObj; fun_OpenCamera
        /// calls it when the device ID string differs from the last one. The numeric IDs are those
        /// of the constants above (0 brightness, 1 contrast, 2 Hun, 3 saturation, 4 sharpness, 5
        /// gamma, 8 backlight, 9 gain), and ID 4 in the camera-control call is exposure. Always
        /// returns true.
        /// </summary>
        public static bool ResetVideoDefaultParam(int camid)
        {
            int ret = -1;

            int min = 0;
            int max = 0;
            int def = 0;
            int cur = 0;
            int flag = 0;

            ret = GetVideoProcParms(camid, 0, ref min, ref max, ref def, ref cur, ref flag);
            if (ret == 0)
            {
                // No range check is made here; def is written exactly as the device reported it.
                SetVideoProcParms(camid, 0, def, flag);
                MainCamObj.Bright = def;
            }

            ret = GetVideoProcParms(camid, 1, ref min, ref max, ref def, ref cur, ref flag);
            if (ret == 0)
            {
                SetVideoProcParms(camid, 1, def, flag);
                MainCamObj.Contrast = def;
            }

            ret = GetCameraCotrolParms(camid, 4, ref min, ref max, ref def, ref cur, ref flag);
            if (ret == 0)
            {
                // Exposure is reset with flag 1, and IsAutoExp is set to match, so
                // SetVideoParameter passes the same flag next time.
                flag = 1;
                SetCameraCotrolParms(camid, 4, def, flag);
                MainCamObj.Exposure = def;
                MainCamObj.IsAutoExp = 1;
            }

            ret = GetVideoProcParms(camid, 2, ref min, ref max, ref def, ref cur, ref flag);
            if (ret == 0)
            {
                MainCamObj.Hun = def;
                SetVideoProcParms(camid, 2, MainCamObj.Hun, flag);
            }

            ret = GetVideoProcParms(camid, 3, ref min, ref max, ref def, ref cur, ref flag);
            if (ret == 0)
            {
                MainCamObj.Saturation = def;
                SetVideoProcParms(camid, 3, MainCamObj.Saturation, flag);
            }

            ret = GetVideoProcParms(camid, 4, ref min, ref max, ref def, ref cur, ref flag);
            if (ret == 0)
            {
                MainCamObj.Sharpness = def;
                SetVideoProcParms(camid, 4, MainCamObj.Sharpness, flag);
            }

            ret = GetVideoProcParms(camid, 5, ref min, ref max, ref def, ref cur, ref flag);
            if (ret == 0)
            {
                MainCamObj.Gamma = def;
                SetVideoProcParms(camid, 5, MainCamObj.Gamma, flag);
            }

            ret = GetVideoProcParms(camid, 8, ref min, ref max, ref def, ref cur, ref flag);
            if (ret == 0)
            {
                MainCamObj.BacklightCs = def;
                SetVideoProcParms(camid, 8, MainCamObj.BacklightCs, flag);
            }

            ret = GetVideoProcParms(camid, 9, ref min, ref max, ref def, ref cur, ref flag);
            if (ret == 0)
            {
                MainCamObj.Gain = def;
                SetVideoProcParms(camid, 9, MainCamObj.Gain, flag);
            }

            return true;
        }

        #endregion


    }
}
