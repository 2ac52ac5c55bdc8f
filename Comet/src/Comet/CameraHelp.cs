/*
 * Declares the native CameraPro library interface (functions, callback delegate types and
 * parameter IDs) and drives a main camera and an assistant camera in a WPF window through static
 * helpers. The combo-box helpers depend on one another's selections: fun_GetCameraName fills and
 * selects a device, fun_GetVideoFormat reads that device index, fun_GetCamResolution reads both,
 * and fun_OpenCamera opens whatever resolution ends up selected. All state is static and shared.
 * MainCamObj and SlaveCamObj hold device settings and frame sizes, pVideoShowObj and
 * pSlaveVideoShowObj hold the on-canvas geometry, and the p...Callback fields hold delegates
 * handed to native code. Opening a camera builds a Bgr24 WriteableBitmap sized to the rotated
 * frame and makes it the preview Image's source. The Display_ methods then scale and place that
 * Image, and each returns at once while the relevant camera's OpenStatus is false.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Windows.Media;
using System.Windows.Interop;
using System.Diagnostics;
using System.Windows.Forms;
using comet.Msgbox;
using comet.Object;

namespace comet
{
    public class CameraHelp
    {
        /// <summary>
        /// Parameter IDs in the GetVideoProcParms/SetVideoProcParms space. SetVideoParameter and
        /// ResetVideoDefaultParam pass the same numbers as literals (0, 1, 2, 3, 4, 5, 7, 8, 9)
        /// rather than through these names.
        /// </summary>
        private const int VideoBright = 0;
        private const int VideoContrast = 1;
        private const int VideoHun = 2;
        private const int VideoSaturation = 3;
        private const int VideoSharpness = 4;
        private const int VideoGamma = 5;
        private const int VideoBalance = 7;
        private const int VideoBacklightCs = 8;
        private const int VideoGain = 9;
        /// <summary>
        /// Unlike the IDs above, this one belongs to the GetCameraCotrolParms/SetCameraCotrolParms
        /// space, where SetVideoParameter also uses 4 for exposure. It can share its value with
        /// VideoSharpness because the two ID spaces are queried through different functions.
        /// </summary>
        private const int VideoExposure = 4;

        /// <summary>
        /// Rectangle covering the whole of pCamWBitmap. ToNewWBitmap and PageSizeChangeWBitmap
        /// replace it whenever they replace the bitmap, so the two always have the same size.
        /// SlaveCamRect plays the same role for pSlaveCamWBitmap.
        /// </summary>
        public static System.Windows.Int32Rect CamRect;
        public static System.Windows.Int32Rect SlaveCamRect;

        /// <summary>
        /// ClearMemory calls this with -1 for both sizes, which the Win32 API defines as a request
        /// to trim as many pages as possible from the process working set.
        /// </summary>
        [DllImport("kernel32.dll")]
        private static extern int SetProcessWorkingSetSize(IntPtr process, int minSize, int maxSize);

        /// <summary>
        /// All delegate types here are marked Cdecl to match the CameraPro imports, so native code
        /// calls the resulting function pointers with the same convention it uses for its own
        /// exports.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate int HidDeviceCmdCallback(int Signal);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate int UsbCheckCallback(int in_out, int deviceType);

        //设备识别 回调函数
        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int OpenHidDevice(HidDeviceCmdCallback cb);

        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int CloseHidDevice();

        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SendHidCmd(int cmd);

        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetUsbCheckCallback(UsbCheckCallback cb);

        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetSlaveCamShowAtMainForm(bool flag);

        //SDK /////////////////////////////////////////////////////////////////////
        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetDeviceCount();

        /// <summary>
        /// Returns a pointer to an ANSI string. This file reads it with Marshal.PtrToStringAnsi and
        /// compares the result against exact "VID_....&amp;PID_...." strings, so any difference in
        /// case or format means no match.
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
        public static extern int CheckSupportWenGaoTai(int camid);

        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern bool CheckBihaiDog();

        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern bool CheckGarmevanDog();

        /// <summary>
        /// The caller owns and sizes the buffer; fun_GetCameraName passes 100 bytes per device and
        /// treats any nonzero return as failure.
        /// </summary>
        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetDeviceName(int index, byte[] buf);

        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetCamVideoFormatCount(int camid);

        /// <summary>
        /// fun_GetVideoFormat passes a 32-byte buffer for each format name and treats a nonzero
        /// return as failure.
        /// </summary>
        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetCamVideoFormat(int camid, int vf_index, byte[] FormatName);

        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetResolutionCount(int camid, int vf_index);

        /// <summary>
        /// Fills width and height for one resolution index; fun_GetCamResolution treats 0 as
        /// success and skips any entry that returns anything else.
        /// </summary>
        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetResolution(int camid, int R_index, ref int width, ref int height);

        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetCurrentPreWidthHeight(int camid, ref int width, ref int height);

        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetActualPreWidthHeight(int camid, ref int width, ref int height);

        /// <summary>
        /// fun_OpenCamera sizes the main bitmap from this paint size. fun_OpenSlaveCamera uses
        /// GetActualPreWidthHeight for the assistant camera instead.
        /// </summary>
        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetActualPaintWidthHeight(int camid, ref int width, ref int height);

        /// <summary>
        /// Registered per device index. fun_OpenCamera binds it to WIN.Pro_VideoStreamCallback for
        /// the selected device, and fun_OpenSlaveCamera binds it to
        /// WIN.Pro_SlaveVideoStreamCallback for device 1.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate int VideoStreamCallback(IntPtr buf, int w, int h);

        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetVideoStreamCallback(int camid, VideoStreamCallback cb);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate int StillShootCallback(IntPtr path, int format);
        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetStillShootCallback(StillShootCallback cb);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate int ZhanPingCallback(int result, int bSingleDouble, IntPtr leftPath, IntPtr rightPath, int format);
        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetZhanPingCallback(ZhanPingCallback cb);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate int MultiCutPhotoCallback(IntPtr path);
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate int MultiCutPhotoCallbackEx(IntPtr path, bool finish);
        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetMultiCutCallback(int camid, MultiCutPhotoCallback cb);

        /// <summary>
        /// Both open paths treat a return of 0 as success. The main camera passes IntPtr.Zero here,
        /// while the assistant camera passes the handle of the window hosting CameraPreview2.
        /// </summary>
        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int OpenDevice(int camid, int width, int height, IntPtr mhwnd, bool isDisplay);

        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int CloseDevice(int camid);

        /// <summary>
        /// The path is a byte array produced with Encoding.Default. fun_CaptureSlaveImage ignores
        /// the return value and checks whether the file exists instead.
        /// </summary>
        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int CapturePhoto(int camid, byte[] imgpath);

        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int PhotoZhangPing(int camid, byte[] imgpath);

        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int CheckZiZhiZhanPingDog();

        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int CaptureMultiCutPhoto(int camid, byte[] folderpath);

        /// <summary>
        /// Receives the Angle value this file keeps in the range 0..3. Angles 1 and 3 are the ones
        /// for which every bitmap and layout calculation here swaps width and height.
        /// </summary>
        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetRotateAngle(int camid, int val);

        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ManualFocus(int camid);

        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetCutType(int camid, int type);

        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetFormatType(int camid, int type);

        //黑白彩色 值 "0" 黑白	"1" 彩色	"2" 去色
        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetColorType(int camid, int type);

        //彩色、黑白、去色
        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ImageDocOptimizeFromFile(byte[] srcPath, byte[] dstPath, int colorType, int delBlackEdge);

        //手动裁切四点坐标
        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetManualCutRect(double left, double top, double right, double bottom);

        //关闭连拍功能
        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void StopWiseCapture(bool flag);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate int WiseCaptureCallback(int SteadyFlag, int SteadyCount, int cmpFrame);
        //连拍
        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int WiseCapture(int camid, WiseCaptureCallback WiseCb, int OnOff);

        //黑边处理
        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetDeleteBlackEdge(bool flag);

        //文字识别文本旋转
        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetRecogTxtDirection(bool flag);

        //pro特点控制参数控制函数

        //亮度 取值范围：-10 000，10 000，其他以 10 递增。
        //对比度	取值范围：0，1，2，3，4 选项值含义如下：0：Low，1：Normal，2：High
        //色调	取值范围：-10 000，10 000， 其他以 10 递增。
        //饱和度	取值范围：-10 000，10 000， 其他以 10 递增。
        //锐度	取值范围：-10 000，10 000， 其他以 10 递增。
        //Gamma	取值范围：-10 000，10 000， 其他以 10 递增。
        //白平衡	是否开启白平衡自动调整，0 为关闭，1 为开启。 	取值范围：0，1
        //白平衡不打开下 白平衡色温	取值范围：-10 000，10 000， 其他以 10 递增。
        //背光补偿	取值范围：-10 000，10 000， 其他以 10 递增。
        //增益	取值范围：0，1，2，3选项值含义如下： 0：Low，1：Normal，2：High,3:max
        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetVideoProcParms(int camid, int ParmID, ref int min, ref int max, ref int def, ref int current, ref int flag);

        /// <summary>
        /// The last argument is the flag read back by GetVideoProcParms. The only exception is
        /// white balance (ID 7), where SetVideoParameter passes MainCamObj.IsAutoBalance instead.
        /// </summary>
        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetVideoProcParms(int camid, int ParmID, int value, int flag);

        //摄像头 pro特点控制参数控制函数

        //	曝光时间	1) 如果选择自动曝光模式，那么执行曝光调整时，此时 Value 返回的是实际的曝光时间。
        //	2) 如果选择手动曝光模式，那么取值范围在-10，-1 及 1，10 ，其他以 1 递增 值对应的意义如下：-10：Long exposure，-1：Short exposure 1：Long exposure，10：Short exposure
        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetCameraCotrolParms(int camid, int ParmID, ref int min, ref int max, ref int def, ref int current, ref int flag);

        /// <summary>
        /// For exposure (ID 4), SetVideoParameter passes MainCamObj.IsAutoExp as the flag, and
        /// ResetVideoDefaultParam passes 1.
        /// </summary>
        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetCameraCotrolParms(int camid, int ParmID, int value, int flag);


        //图像调整 弹框
        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ShowCameraSettingWindow(int camid);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate int VideoParamCallback();
        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetVideoParamsCallBack(int camid, VideoParamCallback cb);



        //多图片合成
        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int MainAssistJoinImages(int camid, byte[] path, byte[] slaveImgPath, int sx, int sy, int ww, int hh, int JoinType, int sPhotoType);

        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetZhanPinParams(bool isZhanping, int bDouble, int bRemoveFinger, int delBookEdge, int isBinary, int isDelBkColor, int isDelBackgrand);

        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetZhanPingPath(byte[] LeftPath, byte[] RightPath);

        //图像保存质量
        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetJpgQuality(int camid, int val);

        //文字和图片盖章
        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetMark(int camid, int add, int type, byte[] markContent, int fontType, byte[] fontName, int fontColor, double size, int trans, int xPos, int yPos, int isAddTimeMark);

        //录像参数设置
        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetRECType(int type);

        //录像接口
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate int RecordCallback(int videopts);
        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetRECCallBack(RecordCallback cb);

        //开始录像
        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int StartREC(int camid, byte[] path, int fps, int isAddSound, int audioIndex);

        //结束录像
        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int StopREC();

        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetShowReferenceLine(bool flag);

        //图片合成
        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int AddMergeImagePath(byte[] path);

        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int MergeImages(byte[] desPath, int direction, int sp);

        //条码识别与二维码识别
        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetRecogBarQrCode(int camid, int type);

        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr GetBarQrCodeContent(int camid);

        //DPI
        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetDPI();

        //IC卡
        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int IsExistIdCardModule();

        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int readIdCard(byte[] headImgPath);

        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr GetCardInfo(int index);

        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GenerateIdCardImage(byte[] imgPath);

        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GenerateIdCardImageEx(byte[] imgPath);





        //设置DPI
        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetDpi(int camid, int dType, int xDpi, int yDpi);

        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void StarPreview(int camid);

        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void StopPreview(int camid);

        //获得切边后的宽高
        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void GetAutoCutMinXY(int camid, ref int sx, ref int sy, ref int ActualWidth, ref int ActualHeight);

        //印控拼图
        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int ImageSealProEx(int camid, byte[] outpath, byte[] imgpath, int angle, byte[] signpath, int sgx, int sgy, int sgw, int sgh, byte[] sealpath, int slx, int sly, int slw, int slh, bool isEffect);

        //发票模式
        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int SetInvoiceMode(bool flag);

        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr GetInvoicePath();

        //光学识别Ocr
        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void OCRInit();

        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void OCRDeinit();

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate int OCRRESULTCALLBACK(bool loadResult, bool isRecogFinish, int proValue, IntPtr filepath);

        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetOcrCallBack(OCRRESULTCALLBACK cb);

        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int GetOcrLanguageCount();

        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr GetOcrLanguageName(int index);

        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int OcrAddImageFile(byte[] filePath);

        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int OcrRecogMultiFile(byte[] language, byte[] outPath);

        //多指模拟方法 接口
        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetMultiCutCallbackEx(int camid, MultiCutPhotoCallbackEx cb);

        //图片压缩
        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int IdCardImageCompress(byte[] filePath);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate int ImageSizeCallback(int w, int h);

        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetImageSizeCallback(ImageSizeCallback cb);

        [DllImport("user32.dll")]
        public static extern IntPtr LoadCursorFromFile(string fileName);


        //印控拼图保存图片
        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SavePaintImage(byte[] path1, byte[] path2, byte[] path3);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate int CheckPaperCallback(int result);

        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void SetCheckPaper(bool onoff, CheckPaperCallback cb);

        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr GetMysqlConnect();

        [DllImport("CameraPro.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern void FreeMemory(IntPtr ptr);

        //*****************************************************************************

        //////////////////////////////////////-------MAIN Camera Code-------//////////////////////////////////////

        ////**********************************************************

        public static int startTickCount = 0;
        /// <summary>
        /// startTickCount and currentTickCount are not read or written by any method shown here.
        /// </summary>
        public static int currentTickCount = 0;
        /// <summary>
        /// Set to 6 after each open, rotation and page-size change, right after ClearMemory has
        /// run.
        /// </summary>
        public static int ClearMemCount = 0;
        public static int OpenCamID = 0;
        /// <summary>
        /// VID/PID string of the last device fun_OpenCamera opened successfully. The next open
        /// compares against it to choose between reapplying MainCamObj settings and resetting to
        /// device defaults. With this initial value, the first open takes the reset path unless a
        /// device reports exactly this string.
        /// </summary>
        public static string VidPid = "VID_0000&PID_0000";

        /// <summary>
        /// On-canvas geometry of the main preview Image. ShowScale is a percentage of the rotated
        /// frame size, BestScale is the lowest scale ZoomOut allows, and StartX/StartY is the
        /// top-left corner, which can be negative when the image is larger than the canvas.
        /// </summary>
        public static VideoShowObj pVideoShowObj = new VideoShowObj();
        /// <summary>
        /// Settings and sizes of the main camera. OpenStatus gates every main Display_ method,
        /// Angle (0..3) drives rotation, and ActualWidth/ActualHeight are the unrotated paint size
        /// reported after opening.
        /// </summary>
        public static CameraObj MainCamObj = new CameraObj();


        /// <summary>
        /// Each delegate is created once and kept in a static field. This keeps the managed object
        /// reachable for as long as native code may call through the pointer it was given, since a
        /// collected delegate would leave that pointer dangling.
        /// </summary>
        public static VideoStreamCallback pVideoStreamCallback = null;
        public static VideoParamCallback pVideoParamCallback = null;
        public static StillShootCallback pStillShootCallback = null;
        public static WiseCaptureCallback pWiseCaptureCALLBACK = null;
        public static MultiCutPhotoCallbackEx pMultiCutPhotoCallback = null;
        public static RecordCallback pRecordCallback = null;

        /// <summary>
        /// Bitmap shown by CameraPreview while the main camera is open. It is recreated on every
        /// open, rotation or page-size change, and its pixel size always equals CamRect.
        /// </summary>
        public static WriteableBitmap pCamWBitmap = null;
        /// <summary>
        /// Reset to 0 on each main-camera open.
        /// </summary>
        public static int FrameCount = 0;
        public static int RecordFps = 1;

        public static int RotateFlag = 0;

        /// <summary>
        /// Fills the main-camera settings with 100000. SetVideoParameter only keeps a stored value
        /// when it lies within the range the device reports; a device reporting, say, -64..64 for
        /// brightness would fail that check, and the device's current value would be adopted
        /// instead. Automatic exposure and automatic white balance both start switched on.
        /// </summary>
        public static void InitCameraVideoParams()
        {
            MainCamObj.Bright = 100000;
            MainCamObj.Contrast = 100000;
            MainCamObj.Hun = 100000;
            MainCamObj.Saturation = 100000;
            MainCamObj.Sharpness = 100000;
            MainCamObj.Gamma = 100000;
            MainCamObj.Balance = 100000;
            MainCamObj.Gain = 100000;
            MainCamObj.Exposure = 100000;
            MainCamObj.IsAutoExp = 1;
            MainCamObj.IsAutoBalance = 1;
        }

        /// <summary>
        /// Replaces pCamWBitmap with a 96-DPI Bgr24 bitmap (3 bytes per pixel) sized to the frame
        /// after rotation. For example, a 1920x1080 paint size gives 1920x1080 at Angle 0 or 2 and
        /// 1080x1920 at Angle 1 or 3. For an Angle outside 0..3, neither branch runs and the old
        /// bitmap and CamRect stay as they were.
        /// </summary>
        public static void ToNewWBitmap()
        {
            if (MainCamObj.Angle == 0 || MainCamObj.Angle == 2)
            {
                // The old bitmap is released and a collection is run before the new one is
                // allocated, so the two large pixel buffers are not both alive when the allocation
                // happens.
                pCamWBitmap = null;
                ClearMemory();
                pCamWBitmap = new WriteableBitmap(MainCamObj.ActualWidth, MainCamObj.ActualHeight, 96, 96, PixelFormats.Bgr24, null);
                CamRect = new System.Windows.Int32Rect(0, 0, MainCamObj.ActualWidth, MainCamObj.ActualHeight);
                ClearMemory();
            }
            if (MainCamObj.Angle == 1 || MainCamObj.Angle == 3)
            {
                pCamWBitmap = null;
                ClearMemory();
                pCamWBitmap = new WriteableBitmap(MainCamObj.ActualHeight, MainCamObj.ActualWidth, 96, 96, PixelFormats.Bgr24, null);
                CamRect = new System.Windows.Int32Rect(0, 0, MainCamObj.ActualHeight, MainCamObj.ActualWidth);
                ClearMemory();
            }
        }

        /// <summary>
        /// Forces a full collection, waits for finalizers to finish, and on NT-family Windows asks
        /// the OS to trim the working set. The preview code calls it around every bitmap swap and
        /// after each open or close.
        /// </summary>
        public static void ClearMemory()
        {
            GC.Collect();
            GC.WaitForPendingFinalizers();
            // SetProcessWorkingSetSize is a kernel32 export, so the call is only made when the
            // platform reports Win32NT.
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                SetProcessWorkingSetSize(System.Diagnostics.Process.GetCurrentProcess().Handle, -1, -1);
            }
        }

        /// <summary>
        /// Shows or hides mode buttons based on what device 0 supports, regardless of which device
        /// is selected, and records the WenGaoTai capability in IsWenGaoTai. With no devices it
        /// returns before touching anything, so earlier visibility and IsWenGaoTai stay as they
        /// were.
        /// </summary>
        public static void CheckDeviceSupport(MainWindow WIN)
        {
            int hwdeviceCount = GetDeviceCount();
            if (hwdeviceCount <= 0)
            {
                return;
            }
            if (CheckSupportUdiskMode(0) == 1)
            {
                WIN.UdiskBt.Visibility = Visibility.Visible;
            }
            else
            {
                WIN.UdiskBt.Visibility = Visibility.Collapsed;
            }
            if(CheckSupportZhanPing(0) == 1)
            {
                WIN.BookBt.Visibility = Visibility.Visible;
            }
            else
            {
                WIN.BookBt.Visibility = Visibility.Collapsed;
            }
            // Only hides the text-direction checkbox. A true result leaves its visibility as it
            // was.
            if (!CheckBihaiDog())
            {
                WIN.DocumentMod.TextDirCheckBox.Visibility = Visibility.Collapsed;
            }
            if(CheckSupportWenGaoTai(0) == 1)
            {
                IsWenGaoTai = 1;
            }
            else
            {
                IsWenGaoTai = 0;
            }
        }

        /// <summary>
        /// Rebuilds DevNameCbBox from the native device list and selects the first entry. It then
        /// sets configuration flags from that device's VID/PID and shows the assistant-camera
        /// button only when more than one device exists. It returns false with no devices, when a
        /// name query fails (names already added stay in the list), or on any exception (the list
        /// is cleared).
        /// </summary>
        public static bool fun_GetCameraName(MainWindow WIN)
        {
            try
            {
                int ret;

                int hwdeviceCount = GetDeviceCount();
                if (hwdeviceCount <= 0)
                {
                    return false;
                }

                CfgHandle.WriteMessage("fun_GetCameraName->01");
                WIN.DevNameCbBox.Items.Clear();

                int dev_index;
                byte[] namebuf;
                int valid_len, i;
                string dev_name;
                for (dev_index = 0; dev_index < hwdeviceCount; dev_index++)
                {
                    // A fresh zeroed buffer for each device, so bytes left over from the previous
                    // name cannot leak into this one.
                    namebuf = new byte[100];

                    ret = GetDeviceName(dev_index, namebuf);
                    if(ret != 0)
                    {
                        return false;
                    }

                    // Finds the first NUL byte to get the string length. For example, "USB
                    // Cam\0..." gives valid_len 7. If none of the 100 bytes is NUL, valid_len
                    // stays 0 and the entry is added as an empty string.
                    valid_len = 0;
                    for(i=0;i<100;i++)
                    {
                        if(namebuf[i] == '\0')
                        {
                            valid_len = i;
                            break;
                        }
                    }
                    // Encoding.Default decodes with the system ANSI code page, which matches the
                    // byte form in which the native side returns names.
                    dev_name = System.Text.Encoding.Default.GetString(namebuf, 0, valid_len);
                    WIN.DevNameCbBox.Items.Add(dev_name);
                }

                CfgHandle.WriteMessage("fun_GetCameraName->02");
                if (WIN.DevNameCbBox.Items.Count > 0)
                {
                    WIN.DevNameCbBox.SelectedIndex = 0;
                }
                CfgHandle.WriteMessage("fun_GetCameraName->03");


                // SelectedIndex is 0 here whenever the list is non-empty, so the flags below
                // reflect the first device. These lines only ever set the flags to true and never
                // clear them.
                int id = WIN.DevNameCbBox.SelectedIndex;
                string vd_str = Marshal.PtrToStringAnsi(GetDeviceVidPid(id));
                if(vd_str == "VID_BC4E&PID_3D1C")
                {
                    CfgHandle.isBiHaiMachine = true;
                }
                if (vd_str == "VID_C41F&PID_2289")
                {
                    CfgHandle.isNeedRemoveBiHai = true;
                }


                // Queries the count again rather than reusing hwdeviceCount. The assistant-camera
                // button appears only when a second device exists, because fun_OpenSlaveCamera
                // always opens index 1.
                if (GetDeviceCount() > 1)
                {
                    WIN.tool_ctl.bt_assistcam.Visibility = Visibility.Visible;
                }
                else
                {
                    WIN.tool_ctl.bt_assistcam.Visibility = Visibility.Collapsed;
                }
                // Any enabled image-joining state is switched off whenever the device list is
                // rebuilt.
                if (CfgHandle.pJoinCameraImg)
                {
                    CfgHandle.pJoinCameraImg = false;
                }
            }
            catch (Exception)
            {
                WIN.DevNameCbBox.Items.Clear();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Lists the video formats of the selected device. When present, "MJPG" becomes the
        /// selected format; if it appears more than once, the last match wins. If it is absent, the
        /// first format is selected.
        /// </summary>
        public static bool fun_GetVideoFormat(MainWindow WIN)
        {
            if (WIN.DevNameCbBox.Items.Count <= 0)
            {
                return false;
            }
            try
            {
                int ret;
                int id = WIN.DevNameCbBox.SelectedIndex;
                // Uses the device index selected in DevNameCbBox, so fun_GetCameraName must have
                // run and left a selection.
                int hwdeviceFormatCount = GetCamVideoFormatCount(id);
                if (hwdeviceFormatCount <= 0)
                {
                    return false;
                }

                WIN.VideoFormatCbBox.Items.Clear();

                int format_index;
                byte[] formatbuf;
                int valid_len, i;
                string format_name;
                for (format_index = 0; format_index < hwdeviceFormatCount; format_index++)
                {
                    // A fresh 32-byte zeroed buffer for each format. The NUL scan below works the
                    // same way as for device names: a name with no NUL in 32 bytes becomes an
                    // empty string.
                    formatbuf = new byte[32];

                    ret = GetCamVideoFormat(id, format_index, formatbuf);
                    if (ret != 0)
                    {
                        return false;
                    }

                    valid_len = 0;
                    for (i = 0; i < 32; i++)
                    {
                        if (formatbuf[i] == '\0')
                        {
                            valid_len = i;
                            break;
                        }
                    }
                    format_name = System.Text.Encoding.Default.GetString(formatbuf, 0, valid_len);
                    WIN.VideoFormatCbBox.Items.Add(format_name);
                    if (format_name == "MJPG")
                    {
                        WIN.VideoFormatCbBox.SelectedIndex = format_index;
                    }
                }
                // Clearing the items above resets SelectedIndex to -1. If no "MJPG" entry set a
                // selection during the loop, the first format is selected here.
                if (WIN.VideoFormatCbBox.SelectedIndex < 0 && WIN.VideoFormatCbBox.Items.Count > 0)
                {
                    WIN.VideoFormatCbBox.SelectedIndex = 0;
                }

            }
            catch (Exception)
            {
                WIN.VideoFormatCbBox.Items.Clear();
                return false;
            }

            return true;
        }


        /// <summary>
        /// Rebuilds ResolutionCbBox as "width*height" strings for the selected device and format.
        /// When isNeedRemoveBiHai is set, it drops the "2592*1944" entry. It then selects the
        /// last-opened resolution if it is still listed, and otherwise the entry with the greatest
        /// height. It returns false if either earlier combo box is empty, if no resolutions exist,
        /// or on an exception, which also clears the list.
        /// </summary>
        public static bool fun_GetCamResolution(MainWindow WIN)
        {
            if (WIN.DevNameCbBox.Items.Count <= 0 || WIN.VideoFormatCbBox.Items.Count <= 0)
            {
                return false;
            }
            try
            {
                int ret;
                int id = WIN.DevNameCbBox.SelectedIndex;
                int format_index = WIN.VideoFormatCbBox.SelectedIndex;
                // The resolution count depends on the format index, so fun_GetVideoFormat must
                // have set a selection first.
                int hwdeviceResolutionCount = GetResolutionCount(id, format_index);


                if (hwdeviceResolutionCount <= 0)
                {
                    return false;
                }

                WIN.ResolutionCbBox.Items.Clear();

                int r_index,max_index=0;
                int width, height;
                int maxHeight = 0;
                int j = -1;

                // The same VID/PID test as in fun_GetCameraName, repeated here so the flag is also
                // set for whichever device index is selected now.
                string vd_str = Marshal.PtrToStringAnsi(GetDeviceVidPid(id));
                if (vd_str == "VID_C41F&PID_2289")
                {
                    CfgHandle.isNeedRemoveBiHai = true;
                }

                string res_str;
                for (r_index = 0; r_index < hwdeviceResolutionCount; r_index++)
                {
                    width = 0;
                    height = 0;
                    // An entry whose query fails is simply left out of the list, so list positions
                    // can differ from native resolution indexes.
                    ret = GetResolution(id, r_index, ref width, ref height);
                    if (ret == 0)
                    {
                        res_str = Convert.ToString(width) + "*" + Convert.ToString(height);

                        // j records the list position the matching entry is about to take. If
                        // several entries match, j ends at the last one.
                        if (CfgHandle.isNeedRemoveBiHai && res_str == "2592*1944")
                        {
                            j = WIN.ResolutionCbBox.Items.Count;
                        }

                        WIN.ResolutionCbBox.Items.Add(res_str);

                        // max_index is the list position of the tallest entry that is kept. It is
                        // shifted down after the removal below when it lies past the removed entry.
                        if (height > maxHeight && j != WIN.ResolutionCbBox.Items.Count - 1)
                        {
                            maxHeight = height;
                            max_index = WIN.ResolutionCbBox.Items.Count - 1;
                        }

                    }
                }
                // Example: the list "640*480", "2592*1944", "1920*1080" gives j = 1. The 1944-high
                // entry is skipped during the maximum search, so max_index ends at 2 (height
                // 1080). After RemoveAt(1), max_index is decremented to 1, which still points at
                // "1920*1080".
                if (CfgHandle.isNeedRemoveBiHai && j >= 0)
                {
                    WIN.ResolutionCbBox.Items.RemoveAt(j);
                    if (max_index > j)
                    {
                        max_index--;
                    }
                }

                // openResStr is the resolution string saved by the last fun_OpenCamera, so
                // reselecting it keeps the user's choice across rebuilds. Ties in height keep the
                // first entry, because the maximum search uses a strict greater-than.
                if (WIN.ResolutionCbBox.Items.Count > 0)
                {
                    int qz_index = 0;
                    bool have_res = false;
                    for(int i=0;i < WIN.ResolutionCbBox.Items.Count;i++)
                    {
                        string str = WIN.ResolutionCbBox.Items[i].ToString();
                        if (str == CfgHandle.openResStr)
                        {
                            have_res = true;
                            qz_index = i;
                            break;
                        }
                    }
                    if (have_res)
                    {
                        WIN.ResolutionCbBox.SelectedIndex = qz_index;
                    }
                    else
                    {
                        WIN.ResolutionCbBox.SelectedIndex = max_index;
                    }
                    

                }
            }
            catch (Exception)
            {
                WIN.ResolutionCbBox.Items.Clear();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Closes and reopens the selected device at the selected resolution and registers the
        /// callbacks. On success it initialises the serial port, applies rotation, builds the
        /// preview bitmap, restores or resets the video parameters depending on whether the VID/PID
        /// changed, and lays out the preview. On an open failure it shows MsgDialog with TipsIndex
        /// 0 and returns false. On an exception it closes the device quietly and returns false.
        /// </summary>
        public static bool fun_OpenCamera(MainWindow WIN)
        {
            try
            {
                // OpenStatus is cleared first so that every Display_ method returns at once while
                // the device is being reopened.
                MainCamObj.OpenStatus = false;
                Thread.Sleep(10);


                //先选择相机名称
                if (WIN.ResolutionCbBox.Items.Count <= 0)
                {
                    return false;
                }

                MainCamObj.OpenStatus = false;

                int id = WIN.DevNameCbBox.SelectedIndex;
                // The device is closed before being reopened. The preview source is also dropped
                // here, so the Image never shows the old bitmap while a new one is being set up.
                CloseDevice(id);
                WIN.CameraPreview.Source = null;
                ClearMemory();
                Thread.Sleep(50);

                // Splits the "W*H" text at the last '*'. For example, "1920*1080" gives pos 4,
                // width "1920" and height "1080". A string without '*' would make Substring throw,
                // and the catch block would then close the device.
                string resolutionStr = WIN.ResolutionCbBox.SelectedItem.ToString();
                CfgHandle.openResStr = resolutionStr;
                int pos = resolutionStr.LastIndexOf('*');
                MainCamObj.OpenResWidth = Convert.ToInt32(resolutionStr.Substring(0, pos));
                MainCamObj.OpenResHeight = Convert.ToInt32(resolutionStr.Substring(pos + 1, resolutionStr.Length - pos - 1));

                // Each callback is created only once per process. The callbacks that take a device
                // index are registered again on every open, so a different index gets them too.
                if (pVideoStreamCallback == null)
                {
                    pVideoStreamCallback = new VideoStreamCallback(WIN.Pro_VideoStreamCallback);
                }
                SetVideoStreamCallback(id, pVideoStreamCallback);

                if (pStillShootCallback == null)
                {
                    pStillShootCallback = new StillShootCallback(WIN.Pro_StillShootCallback);
                    SetStillShootCallback(pStillShootCallback);
                }

                if (pMultiCutPhotoCallback == null)
                {
                    pMultiCutPhotoCallback = new MultiCutPhotoCallbackEx(WIN.Pro_MultiCutCallback);
                }
                SetMultiCutCallbackEx(id, pMultiCutPhotoCallback);

                if(pZhanPingCallback == null)
                {
                    pZhanPingCallback = new ZhanPingCallback(WIN.Pro_ZhanpingCallback);
                    SetZhanPingCallback(pZhanPingCallback);
                }


                WIN.CameraPreview.Source = null;
                ClearMemory();
                FrameCount = 0;

                // No window handle is passed and isDisplay is false. The preview Image instead
                // gets the WriteableBitmap built below.
                int ret = OpenDevice(id, MainCamObj.OpenResWidth, MainCamObj.OpenResHeight, System.IntPtr.Zero, false);
                CfgHandle.WriteMessage("OpenResWidth:" + Convert.ToString(MainCamObj.OpenResWidth) + ",OpenResHeight" + Convert.ToString(MainCamObj.OpenResHeight));
                if (ret == 0)
                {
                    // The serial port is initialised only after a successful open, so a failed
                    // open leaves it untouched.
                    UsartHelp.InitCOM(WIN);
                    SetRotateAngle(id, MainCamObj.Angle);

                    int tempW = 0;
                    int tempH = 0;
                    // The paint size is read after SetRotateAngle, and ToNewWBitmap swaps it
                    // itself for angles 1 and 3. This means ActualWidth/ActualHeight are expected
                    // to be the unrotated size.
                    GetActualPaintWidthHeight(id, ref tempW, ref tempH);
                    MainCamObj.ActualWidth = tempW;
                    MainCamObj.ActualHeight = tempH;

                    CfgHandle.WriteMessage("ActualW:" + Convert.ToString(MainCamObj.ActualWidth) + ",ActualH" + Convert.ToString(MainCamObj.ActualHeight));

                    WIN.CameraPreview.Source = null;

                    // If the device reports a zero dimension, no bitmap is created and
                    // CameraPreview stays without a source, yet OpenStatus still becomes true
                    // below.
                    if (tempW != 0 && tempH != 0)
                    {
                        ToNewWBitmap();
                        WIN.CameraPreview.Source = pCamWBitmap;
                    }
                    Thread.Sleep(50);
                    MainCamObj.OpenStatus = true;

                    // Reopening the same model (same VID/PID as last time) reapplies the stored
                    // MainCamObj settings through SetVideoParameter. Any other device, including
                    // the very first open, is reset to the device defaults. VidPid is then updated
                    // so the next open compares against this device.
                    string vd_str = Marshal.PtrToStringAnsi(GetDeviceVidPid(id));
                    if (vd_str == VidPid)
                    {
                        SetVideoParameter(id);
                    }
                    else
                    {
                        ResetVideoDefaultParam(id);
                    }
                    VidPid = vd_str;
                    // Must come after OpenStatus is set to true, because Display_VideoShow and the
                    // methods it calls return early while it is false.
                    Display_VideoShow(WIN);
                    CfgHandle.ManuaMarkInitRefresh(WIN);

                    ClearMemory();
                    ClearMemCount = 6;
                }
                else
                {
                    // The failure path closes the device and releases the preview before showing a
                    // modal dialog, so the dialog does not block with the device still open.
                    MainCamObj.OpenStatus = false;
                    CloseDevice(id);
                    WIN.CameraPreview.Source = null;
                    ClearMemory();
                    new MsgDialog(null) { TipsIndex = 0 }.ShowDialog();
                    return false;
                }
            }
            catch (Exception)
            {
                // The exception path closes the selected device and drops the preview, but shows
                // no dialog and runs only GC.Collect instead of ClearMemory.
                MainCamObj.OpenStatus = false;

                int id = WIN.DevNameCbBox.SelectedIndex;
                CloseDevice(id);

                MainCamObj.OpenStatus = false;
                WIN.CameraPreview.Source = null;

                GC.Collect();

                return false;
            }

            return true;
        }

        /// <summary>
        /// Clears OpenStatus before closing the selected device, then drops the preview source. It
        /// always returns true, whatever CloseDevice reports.
        /// </summary>
        public static bool fun_CloseCamera(MainWindow WIN)
        {

            MainCamObj.OpenStatus = false;
            Thread.Sleep(10);

            int id = WIN.DevNameCbBox.SelectedIndex;
            CloseDevice(id);

            Thread.Sleep(100);

            WIN.CameraPreview.Source = null;

            return true;
        }




        /// <summary>
        /// Computes BestScale, the largest percentage at which the whole rotated frame fits in
        /// CamCanvas, or exactly 100 when the frame already fits. ShowScale starts 2 points above
        /// that and is capped at 600.
        /// </summary>
        public static void Display_SuitableSize(MainWindow WIN)
        {
            if (!MainCamObj.OpenStatus)
            {
                return;
            }


            double cw = MainCamObj.ActualWidth;
            double ch = MainCamObj.ActualHeight;
            if (MainCamObj.Angle == 1 || MainCamObj.Angle == 3)
            {
                ch = MainCamObj.ActualWidth;
                cw = MainCamObj.ActualHeight;
            }

            double canw = WIN.CamCanvas.ActualWidth;
            double canh = WIN.CamCanvas.ActualHeight;

            // A frame smaller than the canvas in both dimensions is shown at its true size rather
            // than being enlarged.
            if (cw < canw && ch < canh)
            {
                pVideoShowObj.ShowScale = 100;
            }
            else
            {
                // The frame is fitted to whichever canvas side limits it. For example, a 2592x1944
                // frame (ratio 1.33) in a 1000x600 canvas (ratio 1.67) is limited by height, so
                // ShowScale = 600*100/1944 ≈ 30.86, BestScale ≈ 30.86 and the starting ShowScale ≈
                // 32.86.
                double camScale = cw / ch;
                double canScale = canw / canh;
                if (camScale < canScale)
                {
                    pVideoShowObj.ShowScale = canh * 100 / ch;
                }
                else
                {
                    pVideoShowObj.ShowScale = canw * 100 / cw;
                }

            }
            // BestScale is the lower limit Display_ZoomOut clamps to, and the value
            // Display_BestSize returns to.
            pVideoShowObj.BestScale = pVideoShowObj.ShowScale;
            pVideoShowObj.ShowScale += 2;
            if (pVideoShowObj.ShowScale > 600)
            {
                pVideoShowObj.ShowScale = 600;
            }

        }

        /// <summary>
        /// Sizes the preview from ShowScale and centres it in the canvas. Nothing is applied to the
        /// Image here; Display_SetPosition does that.
        /// </summary>
        public static void Display_Center(MainWindow WIN)
        {
            if (!MainCamObj.OpenStatus)
            {
                return;
            }
            double cw = MainCamObj.ActualWidth;
            double ch = MainCamObj.ActualHeight;
            if (MainCamObj.Angle == 1 || MainCamObj.Angle == 3)
            {
                ch = MainCamObj.ActualWidth;
                cw = MainCamObj.ActualHeight;
            }

            double canw = WIN.CamCanvas.ActualWidth;
            double canh = WIN.CamCanvas.ActualHeight;

            pVideoShowObj.Width = cw * pVideoShowObj.ShowScale / 100;
            pVideoShowObj.Height = ch * pVideoShowObj.ShowScale / 100;
            // When the scaled image is larger than the canvas, the start coordinates become
            // negative and the image overflows equally on both sides. For example, a width of 1100
            // in a 1000-wide canvas gives StartX = -50.
            pVideoShowObj.StartX = (canw - pVideoShowObj.Width) / 2;
            pVideoShowObj.StartY = (canh - pVideoShowObj.Height) / 2;
        }

        public static void Display_SetPosition(MainWindow WIN)
        {
            if (!MainCamObj.OpenStatus)
            {
                return;
            }
            WIN.CameraPreview.SetValue(Canvas.LeftProperty, pVideoShowObj.StartX);
            WIN.CameraPreview.SetValue(Canvas.TopProperty, pVideoShowObj.StartY);
            WIN.CameraPreview.SetValue(FrameworkElement.WidthProperty, pVideoShowObj.Width);
            WIN.CameraPreview.SetValue(FrameworkElement.HeightProperty, pVideoShowObj.Height);
        }

        public static void Display_VideoShow(MainWindow WIN)
        {
            if (!MainCamObj.OpenStatus)
            {
                return;
            }
            //先设置ShowScale到最合适大小，上边留余量，也可以显示真实大小
            Display_SuitableSize(WIN);
            //再设置宽高和Start坐标到中心
            Display_Center(WIN);
            //显示到设备
            Display_SetPosition(WIN);
        }


        /// <summary>
        /// Rescales the preview to the current ShowScale while keeping its current centre point
        /// fixed, then applies the result. For example, a 500x375 image at StartX 250 (centre 500)
        /// that grows to 520x390 moves to StartX 240.
        /// </summary>
        public static void Display_Zoom(MainWindow WIN)
        {
            if (!MainCamObj.OpenStatus)
            {
                return;
            }
            //宽高按比例调整
            double centerx = pVideoShowObj.StartX + (pVideoShowObj.Width) / 2;
            double centery = pVideoShowObj.StartY + (pVideoShowObj.Height) / 2;

            double cw = MainCamObj.ActualWidth;
            double ch = MainCamObj.ActualHeight;
            if (MainCamObj.Angle == 1 || MainCamObj.Angle == 3)
            {
                ch = MainCamObj.ActualWidth;
                cw = MainCamObj.ActualHeight;
            }

            // The centre is taken from the previous geometry before Width and Height are
            // overwritten. Computing it after this point would use the new size and shift the
            // image.
            pVideoShowObj.Width = cw * pVideoShowObj.ShowScale / 100;
            pVideoShowObj.Height = ch * pVideoShowObj.ShowScale / 100;
            pVideoShowObj.StartX = centerx - pVideoShowObj.Width / 2;
            pVideoShowObj.StartY = centery - pVideoShowObj.Height / 2;
            //显示
            Display_SetPosition(WIN);
        }


        /// <summary>
        /// Each step enlarges by 2 percentage points, with the same 600 cap as
        /// Display_SuitableSize.
        /// </summary>
        public static void Display_ZoomIn(MainWindow WIN)
        {
            if (!MainCamObj.OpenStatus)
            {
                return;
            }
            pVideoShowObj.ShowScale += 2;
            if (pVideoShowObj.ShowScale > 600)
            {
                pVideoShowObj.ShowScale = 600;
            }

            Display_Zoom(WIN);

        }

        /// <summary>
        /// Each step shrinks by 2 percentage points but never below BestScale, so the whole frame
        /// always fits in the canvas at the smallest zoom.
        /// </summary>
        public static void Display_ZoomOut(MainWindow WIN)
        {
            if (!MainCamObj.OpenStatus)
            {
                return;
            }
            pVideoShowObj.ShowScale -= 2;
            if (pVideoShowObj.ShowScale < pVideoShowObj.BestScale)
            {
                pVideoShowObj.ShowScale = pVideoShowObj.BestScale;
            }
            Display_Zoom(WIN);

        }

        /// <summary>
        /// Returns to the fitted scale and re-centres with Display_Center rather than Display_Zoom,
        /// so any earlier panning is discarded.
        /// </summary>
        public static void Display_BestSize(MainWindow WIN)
        {
            if (!MainCamObj.OpenStatus)
            {
                return;
            }
            pVideoShowObj.ShowScale = pVideoShowObj.BestScale;
            Display_Center(WIN);

            //显示
            Display_SetPosition(WIN);
        }

        /// <summary>
        /// Shows the frame at 100 percent while keeping the current centre, so the image can extend
        /// past the canvas.
        /// </summary>
        public static void Display_TrueSize(MainWindow WIN)
        {
            if (!MainCamObj.OpenStatus)
            {
                return;
            }

            pVideoShowObj.ShowScale = 100;
            Display_Zoom(WIN);
        }

        /// <summary>
        /// Turns the view one step in the negative direction, passes the new angle to the native
        /// side, rebuilds the bitmap with swapped dimensions, and re-fits the layout. Because
        /// Display_VideoShow recomputes ShowScale and BestScale, any zoom the user had set is lost
        /// after a rotation.
        /// </summary>
        public static void Display_RotateLeft(MainWindow WIN)
        {
            if (!MainCamObj.OpenStatus)
            {
                return;
            }

            MainCamObj.Angle -= 1;

            // Wraps the angle around, so 0 goes to 3. Display_RotateRight wraps 3 back to 0.
            if (MainCamObj.Angle < 0)
            {
                MainCamObj.Angle = 3;
            }

            int id = WIN.DevNameCbBox.SelectedIndex;
            SetRotateAngle(id, MainCamObj.Angle);

            // The preview source is dropped before the bitmap is replaced, so the Image never
            // holds the old bitmap while the new one is being allocated.
            WIN.CameraPreview.Source = null;
            ClearMemory();
            ToNewWBitmap();
            RotateFlag = 1;
            WIN.CameraPreview.Source = pCamWBitmap;

            Display_VideoShow(WIN);

            // The assistant preview is clamped inside the main preview rectangle, which has just
            // changed shape, so it is repositioned as well.
            if (SlaveCamObj.OpenStatus)
            {
                Display_SetSlavePosition(WIN);
            }

            ClearMemCount = 6;
        }

        /// <summary>
        /// Mirror image of Display_RotateLeft, stepping the angle up by one and wrapping from 3
        /// back to 0.
        /// </summary>
        public static void Display_RotateRight(MainWindow WIN)
        {
            if (!MainCamObj.OpenStatus)
            {
                return;
            }

            MainCamObj.Angle += 1;

            if (MainCamObj.Angle > 3)
            {
                MainCamObj.Angle = 0;
            }

            int id = WIN.DevNameCbBox.SelectedIndex;
            SetRotateAngle(id, MainCamObj.Angle);

            WIN.CameraPreview.Source = null;
            ClearMemory();
            ToNewWBitmap();
            RotateFlag = 1;
            WIN.CameraPreview.Source = pCamWBitmap;

            Display_VideoShow(WIN);

            if (SlaveCamObj.OpenStatus)
            {
                Display_SetSlavePosition(WIN);
            }
           
            ClearMemCount = 6;

        }

        /////////////////////////////////////-------SLave Camera Code-------//////////////////////////////////////

        public static VideoShowObj pSlaveVideoShowObj = new VideoShowObj();
        /// <summary>
        /// Settings and sizes of the assistant camera, which is always device index 1. Its Angle is
        /// read by ToNewSlaveWBitmap, but fun_OpenSlaveCamera passes a rotation of 0 to the device.
        /// </summary>
        public static CameraObj SlaveCamObj = new CameraObj();
        public static VideoStreamCallback pSlaveVideoStreamCallback = null;
        public static WriteableBitmap pSlaveCamWBitmap = null;
        public static int SlaveFrameCount = 0;

        /// <summary>
        /// Works like ToNewWBitmap for the assistant camera, with the same Angle-based swap of
        /// width and height. Here the old bitmap is not cleared before the new one is created;
        /// ClearMemory runs only afterwards.
        /// </summary>
        public static void ToNewSlaveWBitmap()
        {
            if (SlaveCamObj.Angle == 0 || SlaveCamObj.Angle == 2)
            {
                pSlaveCamWBitmap = new WriteableBitmap(SlaveCamObj.ActualWidth, SlaveCamObj.ActualHeight, 96, 96, PixelFormats.Bgr24, null);
                SlaveCamRect = new System.Windows.Int32Rect(0, 0, SlaveCamObj.ActualWidth, SlaveCamObj.ActualHeight);
                ClearMemory();
            }
            if (SlaveCamObj.Angle == 1 || SlaveCamObj.Angle == 3)
            {
                pSlaveCamWBitmap = new WriteableBitmap(SlaveCamObj.ActualHeight, SlaveCamObj.ActualWidth, 96, 96, PixelFormats.Bgr24, null);
                SlaveCamRect = new System.Windows.Int32Rect(0, 0, SlaveCamObj.ActualHeight, SlaveCamObj.ActualWidth);
                ClearMemory();
            }
        }

        /// <summary>
        /// Opens device 1 at a requested 800x600 after checking that it reports at least one format
        /// and at least one resolution in format 0. It then builds the assistant bitmap and places
        /// the small preview inside the main one. Failure and exception paths mirror fun_OpenCamera
        /// but act on device 1 and CameraPreview2.
        /// </summary>
        public static bool fun_OpenSlaveCamera(MainWindow WIN)
        {
            try
            {
                // The assistant camera is always device index 1, independent of what DevNameCbBox
                // has selected.
                int id = 1;

                SlaveCamObj.OpenStatus = false;
                Thread.Sleep(10);

                SlaveCamObj.OpenStatus = false;
                CloseDevice(id);
                WIN.CameraPreview2.Source = null;
                ClearMemory();
                Thread.Sleep(50);

                int hwdeviceFormatCount = GetCamVideoFormatCount(id);
                if (hwdeviceFormatCount <= 0)
                {
                    return false;
                }
                int hwdeviceResolutionCount = GetResolutionCount(id, 0);
                if (hwdeviceResolutionCount <= 0)
                {
                    return false;
                }


                // The requested size is fixed and does not come from the resolution list. The size
                // actually used for the bitmap is read back after opening.
                SlaveCamObj.OpenResWidth = 800;
                SlaveCamObj.OpenResHeight = 600;



                // Unlike the main stream callback, this one is registered only when the delegate
                // is first created. That is enough because the device index never changes from 1.
                if (pSlaveVideoStreamCallback == null)
                {
                    pSlaveVideoStreamCallback = new VideoStreamCallback(WIN.Pro_SlaveVideoStreamCallback);
                    SetVideoStreamCallback(id, pSlaveVideoStreamCallback);
                }


                SlaveFrameCount = 0;

                // PresentationSource returns the HwndSource of the top-level window that contains
                // CameraPreview2. Its handle is passed to the native side, so CameraPreview2 must
                // already be part of a shown window when this runs.
                IntPtr handle = ((HwndSource)PresentationSource.FromVisual(WIN.CameraPreview2)).Handle;

                int ret = OpenDevice(id, SlaveCamObj.OpenResWidth, SlaveCamObj.OpenResHeight, handle, false);
                if (ret == 0)
                {
                    SetRotateAngle(id, 0);

                    int tempW = 0;
                    int tempH = 0;
                    GetActualPreWidthHeight(id, ref tempW, ref tempH);
                    SlaveCamObj.ActualWidth = tempW;
                    SlaveCamObj.ActualHeight = tempH;

                    WIN.CameraPreview2.Source = null;

                    if (tempW != 0 && tempH != 0)
                    {
                        ToNewSlaveWBitmap();
                        WIN.CameraPreview2.Source = pSlaveCamWBitmap;
                    }
                    Thread.Sleep(50);
                    SlaveCamObj.OpenStatus = true;

                    // The assistant preview starts at the main preview's top-left corner. The
                    // 160x120 size set here is replaced by Display_SetSlavePosition whenever
                    // pAssistCamSize is in 0..5.
                    pSlaveVideoShowObj.StartX = pVideoShowObj.StartX;
                    pSlaveVideoShowObj.StartY = pVideoShowObj.StartY;
                    pSlaveVideoShowObj.Width = 160;
                    pSlaveVideoShowObj.Height = 120;
                    Display_SetSlavePosition(WIN);

                }
                else
                {
                    // Same cleanup as the main open failure: close device 1, drop the preview and
                    // show MsgDialog with TipsIndex 0.
                    SlaveCamObj.OpenStatus = false;
                    CloseDevice(id);
                    WIN.CameraPreview2.Source = null;
                    ClearMemory();
                    new MsgDialog(null) { TipsIndex = 0 }.ShowDialog();
                    return false;
                }

            }
            catch (Exception)
            {
                SlaveCamObj.OpenStatus = false;

                int id = 1;
                CloseDevice(id);

                SlaveCamObj.OpenStatus = false;
                WIN.CameraPreview2.Source = null;

                GC.Collect();

                return false;
            }

            return true;
        }

        /// <summary>
        /// Clears the assistant OpenStatus before closing device 1 and always returns true.
        /// </summary>
        public static bool fun_CloseSlaveCamera(MainWindow WIN)
        {

            SlaveCamObj.OpenStatus = false;
            Thread.Sleep(10);

            int id = 1;
            CloseDevice(id);

            Thread.Sleep(100);

            WIN.CameraPreview2.Source = null;

            return true;
        }

        /// <summary>
        /// Asks DocumentMod for a target path, has device 1 capture a photo to it, and, when
        /// showAtList is set, adds the file to the window's list as a 120x90 entry. Any exception
        /// from ShowAtList is swallowed.
        /// </summary>
        public static string fun_CaptureSlaveImage(MainWindow WIN, bool showAtList)
        {
            string autoSaveFilename = "";
            string photoPath = WIN.DocumentMod.GetAssistCameCapturePath(ref autoSaveFilename);

            byte[] bytePhotoPath = Encoding.Default.GetBytes(photoPath);

            // The return code is not checked. Success is judged only by whether the file exists
            // afterwards, so a failed capture simply skips the list update.
            CapturePhoto(1, bytePhotoPath);

            if (File.Exists(photoPath))
            {
                try
                {
                    if (showAtList)
                    {
                        WIN.ShowAtList(photoPath, 120, 90, true);
                    }

                }
                catch (Exception)
                {

                }
            }
            // The path is returned whether or not a file was actually written there.
            return photoPath;
        }

        /// <summary>
        /// Sets the assistant preview size from the pAssistCamSize table (0 to 4 are fixed sizes, 5
        /// scales with the main preview) and clamps its position inside the main preview rectangle.
        /// Any other value keeps the current size.
        /// </summary>
        public static void Display_SetSlavePosition(MainWindow WIN)
        {
            if (!SlaveCamObj.OpenStatus)
            {
                return;
            }

            if (CfgHandle.pAssistCamSize == 0)
            {
                pSlaveVideoShowObj.Width = 128;
                pSlaveVideoShowObj.Height = 96;
            }
            else if (CfgHandle.pAssistCamSize == 1)
            {
                pSlaveVideoShowObj.Width = 160;
                pSlaveVideoShowObj.Height = 120;
            }
            else if (CfgHandle.pAssistCamSize == 2)
            {
                pSlaveVideoShowObj.Width = 192;
                pSlaveVideoShowObj.Height = 144;
            }
            else if (CfgHandle.pAssistCamSize == 3)
            {
                pSlaveVideoShowObj.Width = 240;
                pSlaveVideoShowObj.Height = 180;
            }
            else if (CfgHandle.pAssistCamSize == 4)
            {
                pSlaveVideoShowObj.Width = 320;
                pSlaveVideoShowObj.Height = 240;
            }
            else if (CfgHandle.pAssistCamSize == 5)
            {
                // Size 5 follows the main preview. For example, a 1000x750 main preview gives an
                // assistant preview of about 112.9 x 85.2.
                pSlaveVideoShowObj.Width = pVideoShowObj.Width * 3.5 / 31.0;
                pSlaveVideoShowObj.Height = pVideoShowObj.Height * 2.5 / 22.0;
            }


            // The left and top edges are clamped first, then the right and bottom edges. If the
            // assistant preview is larger than the main one, the second pair of clamps wins, and
            // its left or top edge ends up before the main preview's start.
            if (pSlaveVideoShowObj.StartX < pVideoShowObj.StartX)
            {
                pSlaveVideoShowObj.StartX = pVideoShowObj.StartX;
            }
            if (pSlaveVideoShowObj.StartY < pVideoShowObj.StartY)
            {
                pSlaveVideoShowObj.StartY = pVideoShowObj.StartY;
            }

            if ((pSlaveVideoShowObj.StartX + pSlaveVideoShowObj.Width) > (pVideoShowObj.StartX + pVideoShowObj.Width))
            {
                pSlaveVideoShowObj.StartX = pVideoShowObj.StartX + pVideoShowObj.Width - pSlaveVideoShowObj.Width;
            }
            if ((pSlaveVideoShowObj.StartY + pSlaveVideoShowObj.Height) > (pVideoShowObj.StartY + pVideoShowObj.Height))
            {
                pSlaveVideoShowObj.StartY = pVideoShowObj.StartY + pVideoShowObj.Height - pSlaveVideoShowObj.Height;
            }

            WIN.CameraPreview2.SetValue(Canvas.LeftProperty, pSlaveVideoShowObj.StartX);
            WIN.CameraPreview2.SetValue(Canvas.TopProperty, pSlaveVideoShowObj.StartY);
            WIN.CameraPreview2.SetValue(FrameworkElement.WidthProperty, pSlaveVideoShowObj.Width);
            WIN.CameraPreview2.SetValue(FrameworkElement.HeightProperty, pSlaveVideoShowObj.Height);
        }

        /// <summary>
        /// Writes the stored MainCamObj values back to the device for each parameter the device can
        /// report. A stored value outside the device's [min, max] range is replaced by the device's
        /// current value first. For example, Bright 100000 with a reported range of -64..64 is
        /// replaced, while Bright 10 is kept. Any parameter whose query fails is skipped, and the
        /// method always returns true.
        /// </summary>
        public static bool SetVideoParameter(int camid)
        {
            int ret = -1;
            int n_min = 0, n_max = 0, n_def = 0, n_current = 0, n_flag = 0;

            ret = GetVideoProcParms(camid, 0, ref n_min, ref n_max, ref n_def, ref n_current, ref n_flag);
            if (ret == 0)
            {
                // The range check updates MainCamObj itself, so the adopted value is also what
                // gets written and what is kept for the next reopen.
                if (MainCamObj.Bright < n_min || MainCamObj.Bright > n_max)
                {
                    MainCamObj.Bright = n_current;
                }
                SetVideoProcParms(camid, 0, MainCamObj.Bright, n_flag);
            }

            ret = GetVideoProcParms(camid, 1, ref n_min, ref n_max, ref n_def, ref n_current, ref n_flag);
            if (ret == 0)
            {
                if (MainCamObj.Contrast < n_min || MainCamObj.Contrast > n_max)
                {
                    MainCamObj.Contrast = n_current;
                }
                SetVideoProcParms(camid, 1, MainCamObj.Contrast, n_flag);
            }

            // Exposure is read from the camera-control space (ID 4). The stored IsAutoExp, not the
            // flag the device reported, decides whether automatic exposure is applied.
            ret = GetCameraCotrolParms(camid, 4, ref n_min, ref n_max, ref n_def, ref n_current, ref n_flag);
            if (ret == 0)
            {
                if (MainCamObj.Exposure < n_min || MainCamObj.Exposure > n_max)
                {
                    MainCamObj.Exposure = n_current;
                }
                SetCameraCotrolParms(camid, 4, MainCamObj.Exposure, MainCamObj.IsAutoExp);
            }

            /////
            ret = GetVideoProcParms(camid, 2, ref n_min, ref n_max, ref n_def, ref n_current, ref n_flag);
            if (ret == 0)
            {
                if (MainCamObj.Hun < n_min || MainCamObj.Hun > n_max)
                {
                    MainCamObj.Hun = n_current;
                }
                SetVideoProcParms(camid, 2, MainCamObj.Hun, n_flag);
            }

            ret = GetVideoProcParms(camid, 3, ref n_min, ref n_max, ref n_def, ref n_current, ref n_flag);
            if (ret == 0)
            {
                if (MainCamObj.Saturation < n_min || MainCamObj.Saturation > n_max)
                {
                    MainCamObj.Saturation = n_current;
                }
                SetVideoProcParms(camid, 3, MainCamObj.Saturation, n_flag);
            }

            ret = GetVideoProcParms(camid, 4, ref n_min, ref n_max, ref n_def, ref n_current, ref n_flag);
            if (ret == 0)
            {
                if (MainCamObj.Sharpness < n_min || MainCamObj.Sharpness > n_max)
                {
                    MainCamObj.Sharpness = n_current;
                }
                SetVideoProcParms(camid, 4, MainCamObj.Sharpness, n_flag);
            }

            ret = GetVideoProcParms(camid, 5, ref n_min, ref n_max, ref n_def, ref n_current, ref n_flag);
            if (ret == 0)
            {
                if (MainCamObj.Gamma < n_min || MainCamObj.Gamma > n_max)
                {
                    MainCamObj.Gamma = n_current;
                }
                SetVideoProcParms(camid, 5, MainCamObj.Gamma, n_flag);
            }

            ret = GetVideoProcParms(camid, 8, ref n_min, ref n_max, ref n_def, ref n_current, ref n_flag);
            if (ret == 0)
            {
                if (MainCamObj.BacklightCs < n_min || MainCamObj.BacklightCs > n_max)
                {
                    MainCamObj.BacklightCs = n_current;
                }
                SetVideoProcParms(camid, 8, MainCamObj.BacklightCs, n_flag);
            }

            ret = GetVideoProcParms(camid, 9, ref n_min, ref n_max, ref n_def, ref n_current, ref n_flag);
            if (ret == 0)
            {
                if (MainCamObj.Gain < n_min || MainCamObj.Gain > n_max)
                {
                    MainCamObj.Gain = n_current;
                }
                SetVideoProcParms(camid, 9, MainCamObj.Gain, n_flag);
            }

            ret = GetVideoProcParms(camid, 7, ref n_min, ref n_max, ref n_def, ref n_current, ref n_flag);
            if (ret == 0)
            {
                if (MainCamObj.Balance < n_min || MainCamObj.Balance > n_max)
                {
                    MainCamObj.Balance = n_current;
                }
                // White balance is written last and uses the stored IsAutoBalance as its flag, in
                // the same way that exposure uses IsAutoExp.
                SetVideoProcParms(camid, 7, MainCamObj.Balance, MainCamObj.IsAutoBalance);
            }

            return true;
        }

        /// <summary>
        /// Queries each parameter and writes the device default back, storing that default in
        /// MainCamObj so a later reopen of the same model restores it. Parameters whose query fails
        /// are left as they were. White balance (ID 7) and IsAutoBalance are not part of this pass.
        /// The method always returns true.
        /// </summary>
        public static bool ResetVideoDefaultParam(int camid)
        {
            int ret = -1;
            int n_min = 0, n_max = 0, n_def = 0, n_current = 0, n_flag = 0;

            ret = GetVideoProcParms(camid, 0, ref n_min, ref n_max, ref n_def, ref n_current, ref n_flag);
            if (ret == 0)
            {
                SetVideoProcParms(camid, 0, n_def, n_flag);
                MainCamObj.Bright = n_def;
            }

            ret = GetVideoProcParms(camid, 1, ref n_min, ref n_max, ref n_def, ref n_current, ref n_flag);
            if (ret == 0)
            {
                SetVideoProcParms(camid, 1, n_def, n_flag);
                MainCamObj.Contrast = n_def;
            }

            ret = GetCameraCotrolParms(camid, 4, ref n_min, ref n_max, ref n_def, ref n_current, ref n_flag);
            if (ret == 0)
            {
                // Exposure is forced into automatic mode (flag 1) regardless of the flag the
                // device reported, and IsAutoExp is set to match.
                n_flag = 1;
                SetCameraCotrolParms(camid, 4, n_def, n_flag);
                MainCamObj.Exposure = n_def;

                MainCamObj.IsAutoExp = 1; //自动曝光打开
            }

            /////
            ret = GetVideoProcParms(camid, 2, ref n_min, ref n_max, ref n_def, ref n_current, ref n_flag);
            if (ret == 0)
            {
                MainCamObj.Hun = n_def;
                SetVideoProcParms(camid, 2, MainCamObj.Hun, n_flag);
            }

            ret = GetVideoProcParms(camid, 3, ref n_min, ref n_max, ref n_def, ref n_current, ref n_flag);
            if (ret == 0)
            {
                MainCamObj.Saturation = n_def;
                SetVideoProcParms(camid, 3, MainCamObj.Saturation, n_flag);
            }

            ret = GetVideoProcParms(camid, 4, ref n_min, ref n_max, ref n_def, ref n_current, ref n_flag);
            if (ret == 0)
            {
                MainCamObj.Sharpness = n_def;
                SetVideoProcParms(camid, 4, MainCamObj.Sharpness, n_flag);
            }

            ret = GetVideoProcParms(camid, 5, ref n_min, ref n_max, ref n_def, ref n_current, ref n_flag);
            if (ret == 0)
            {
                MainCamObj.Gamma = n_def;
                SetVideoProcParms(camid, 5, MainCamObj.Gamma, n_flag);
            }

            ret = GetVideoProcParms(camid, 8, ref n_min, ref n_max, ref n_def, ref n_current, ref n_flag);
            if (ret == 0)
            {
                MainCamObj.BacklightCs = n_def;
                SetVideoProcParms(camid, 8, MainCamObj.BacklightCs, n_flag);
            }

            ret = GetVideoProcParms(camid, 9, ref n_min, ref n_max, ref n_def, ref n_current, ref n_flag);
            if (ret == 0)
            {
                MainCamObj.Gain = n_def;
                SetVideoProcParms(camid, 9, MainCamObj.Gain, n_flag);
            }

            return true;
        }


        /// <summary>
        /// Replaces the main preview bitmap with one of the given pixel size, keeping CamRect in
        /// step. Unlike ToNewWBitmap, it ignores MainCamObj.Angle, so the caller must pass the
        /// dimensions it wants displayed.
        /// </summary>
        public static void PageSizeChangeWBitmap(MainWindow WIN, int width, int height)
        {
            WIN.CameraPreview.Source = null;
            pCamWBitmap = null;
            ClearMemory();
            pCamWBitmap = new WriteableBitmap(width, height, 96, 96, PixelFormats.Bgr24, null);
            CamRect = new System.Windows.Int32Rect(0, 0, width, height);
            WIN.CameraPreview.Source = pCamWBitmap;
            ClearMemory();
            ClearMemCount = 6;
        }


        /// <summary>
        /// Created and registered once by fun_OpenCamera. Keeping it in a static field keeps the
        /// delegate reachable while native code holds its pointer.
        /// </summary>
        public static ZhanPingCallback pZhanPingCallback = null;

        /// <summary>
        /// A static slot for an OCRRESULTCALLBACK delegate. A delegate stored here stays reachable
        /// for the life of the process.
        /// </summary>
        public static OCRRESULTCALLBACK pOcrResultCallback = null;

        /// <summary>
        /// A static slot for a CheckPaperCallback delegate, kept reachable in the same way as the
        /// other callback fields.
        /// </summary>
        public static CheckPaperCallback pCheckPaperCallback = null;

        /// <summary>
        /// 标记是否为文高台机器
        /// </summary>
        public static int IsWenGaoTai = 0;

    }
}
