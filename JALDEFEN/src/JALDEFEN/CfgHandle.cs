/*
 * Holds the application's settings and shared state as static fields, and offers static helpers
 * that act on them and on the main window. Settings persist in section SET of JALDEFEN.ini under
 * CommonDocuments. ConfigPramasInit picks the image folder, then either writes the current values
 * through WriteConfigPramas or loads them through ReadConfigPramas, which writes back any key it
 * finds missing. The module number iModuleType decides which per-module settings object helpers
 * such as GetModule_IsManualCut, StartStopAutoWise and GetModule_CapturePath consult. Module
 * switches stop continuous capture through CameraHelp.WiseCapture after a short DispatcherTimer
 * delay. The remaining helpers handle file names, thumbnails, image downscaling, the log file,
 * language dictionaries, processes and the update check.
 */
using System;
using System.Collections.Generic;
using comet.Object;
using System.Text;
using System.Runtime.InteropServices;
using System.Windows.Threading;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Media;
using System.Text.RegularExpressions;
using RisCaptureLib;
using System.Diagnostics;
using System.Windows.Media;
using System.Drawing;
using System.Windows.Interop;
using update;

namespace comet
{
    /// <summary>
    /// Every member is static, so the fields act as one application-wide store. Methods that take
    /// MainWindow WIN reach straight into its named controls and module views, and WPF lets those
    /// controls be touched only from the thread that owns them.
    /// </summary>
    public class CfgHandle
    {
        //特殊视频设备
        public static string[] AppointFunDevice = new string[] { "VID_BC05&PID_0801", "VID_BC15&PID_2E1B", "VID_BC01&PID_2000" };

        /// <summary>
        /// Written under the key version on every IsCheckUpdate call.
        /// </summary>
        public static string VersionStr = "1.0";
        /// <summary>
        /// Kept only as text: ReadConfigPramas copies the stored string as it is, and writes this
        /// default back when the key is missing.
        /// </summary>
        public static string openResStr = "0*0";
        /// <summary>
        /// Index into GetResourceDictionary's language list, 0 to 17; any other value loads
        /// English. SetControlValueInit also keys off it: the contract module opens only for 0 to
        /// 2, and any nonzero value trims the certificate combo boxes.
        /// </summary>
        public static int pLangusge = 0;
        public static int photoOrder = 0;
        /// <summary>
        /// Running file number. NumberToFront wraps 9999 to 0, NumberToBack stops at 0, and
        /// SuffixSupplyZero pads it to four digits for display, so 7 shows as 0007.
        /// </summary>
        public static int FileNumber = 0;
        /// <summary>
        /// PlaySound does nothing while this is false; the value is stored in the file as True or
        /// False.
        /// </summary>
        public static bool pShootVoice = false;
        /// <summary>
        /// Passed to CameraHelp.SetJpgQuality, for device 0 by SetControlValueInit and for devices
        /// 0 and 1 by SetMarkValue.
        /// </summary>
        public static int JpgQuality = 75;
        /// <summary>
        /// These HaveRun flags tell whether the matching window exists on WIN. NumberToBack,
        /// NumberToFront and SwitchFormLanguage touch WIN.iOtherSetWindow or WIN.mSetWindow only
        /// while the matching flag is true.
        /// </summary>
        public static bool pRecTimeWindowHaveRun = false;
        public static bool pVideoSetWindowHaveRun = false;
        public static bool pOtherSetWindowHaveRun = false;
        public static bool pAddSealWindowHaveRun = false;
        public static bool pJoinCameraImg = false;
        public static int pAssistCamPosition = 0;
        public static int pAssistCamSize = 1;
        public static int BarQrCodeType = 1;
        public static bool isUdiskMode = false;
        public static bool iRecordFlag = false;
        /// <summary>
        /// True while continuous capture runs. StartAutoWise sets it at once, but StopAutoWise and
        /// ChangeModule_CloseAutoWise clear it only inside their delayed timer callbacks.
        /// </summary>
        public static bool iAutoWiseFlag = false;
        public static bool iCardCombine = false;
        public static int iCardCount = 0;
        public static int SkinType = 0;
        /// <summary>
        /// Decides which of WIN.XDireRd and WIN.YDireRd SetControlValueInit checks; it is persisted
        /// as True or False.
        /// </summary>
        public static bool mergeXYDir = false;
        /// <summary>
        /// One settings object per module. The module is picked by iModuleType (ModuleType): 0 shoot,
        /// 1 document, 2 book, 5 certificate, 6 record, 8 bar/QR, 10 OCR, 11 contract.
        /// </summary>
        public static ModParmObj ShootParmObj = new ModParmObj();
        public static ModParmObj DocumentParmObj = new ModParmObj();
        public static ModParmObj BookParmObj = new ModParmObj();
        public static ModParmObj CertParmObj = new ModParmObj();
        public static ModParmObj RecordParmObj = new ModParmObj();
        public static ModParmObj BarQrParmObj = new ModParmObj();
        public static ModParmObj OcrParmObj = new ModParmObj();
        /// <summary>
        /// The contract module has its own settings type. ShowCameraOrImage reads its
        /// IsPictureMode, and SaveNamePrefix leaves its Prefix alone.
        /// </summary>
        public static ContractParmObj ContractParmObj = new ContractParmObj();
        /// <summary>
        /// Watermark settings that SetMarkValue hands to CameraHelp.SetMark. MarkColor is an index
        /// into that method's color table, not a color value.
        /// </summary>
        public static MarkObj WaterMarkObj = new MarkObj();
        /// <summary>
        /// DPI choice and value are only stored and loaded here; nothing in this class uses them
        /// otherwise.
        /// </summary>
        public static int DpiType = 0;
        public static int DpiValue = 200;
        /// <summary>
        /// Current module number, default 1 (document). ReadConfigPramas restores it.
        /// SetControlValueInit and CheckAppointFunDevice can force it back to 1.
        /// </summary>
        public static int iModuleType = 1;
        public static string EncodType = "gb2312";
        /// <summary>
        /// These starting paths are replaced by ConfigPramasInit, which prefers an Images folder at
        /// the root of a logical drive and then places TempImages inside it, not beside it.
        /// </summary>
        public static string FolderPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments) + "\\Images";
        public static string TempFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments) + "\\TempImages";
        /// <summary>
        /// SetControlValueInit opens the OCR module at start only while this is true; otherwise it
        /// falls back to the document module.
        /// </summary>
        public static bool loadOcr = false;

        // Settings and state the comet modules read that this class did not hold yet.
        public static ModParmObj AiPicParmObj = new ModParmObj();
        public static ModParmObj DocumentCovertParmObj = new ModParmObj();
        public static ModParmObj OcrTextParmObj = new ModParmObj();
        public static ModParmObj InvoiceParmObj = new ModParmObj();
        public static ModParmObj MessageBoardParmObj = new ModParmObj();
        public static ModParmObj SupportQQParmObj = new ModParmObj();
        public static bool pMessageBoardHaveRun = false;
        public static bool pProWindowHaveRun = false;
        public static bool pSelecedLanguageHaveRun = false;
        public static bool IsWaterMakeRun = false;
        public static string waterMakeText = "";
        public static string WaterMarkImage = "";
        /// <summary>The Invoice module is the current one.</summary>
        public static bool isInvoice { get { return iModuleType == (int)Enums.ModuleType.Invoice; } }
        public static bool isBiHaiMachine = false;
        public static bool isNeedRemoveBiHai = false;
        /// <summary>Quarter turns of the camera canvas, 0..3; isLeftBt / isRightBt tell which way the last turn went.</summary>
        public static int CamCanvasRotateCount = 0;
        public static bool isLeftBt = false;
        public static bool isRightBt = false;
        /// <summary>Quarter turns of the image shown in the OCR module, 0..3.</summary>
        public static int ImgAngle = 0;
        /// <summary>The drawing tool picked in the edit module and the text it stamps.</summary>
        public static Enums.DrawEnum drawEnum = Enums.DrawEnum.Null;
        public static string WordsContent = "";
        public static double selectWordSize = 12;
        // Held as object, so that CfgHandle's fields load where WPF is absent (its rules are tested under Mono).
        private static object selectColorValue;
        private static object textBitmapSourceValue;
        /// <summary>
        /// The first read stores Brushes.Red as the default. Assigning null makes the next read
        /// fall back to Red again.
        /// </summary>
        public static System.Windows.Media.Brush selectColor
        {
            get { return (System.Windows.Media.Brush)(selectColorValue ?? (selectColorValue = System.Windows.Media.Brushes.Red)); }
            set { selectColorValue = value; }
        }
        public static System.Windows.Media.ImageSource textBitmapSource
        {
            // Stays null until something assigns it.
            get { return (System.Windows.Media.ImageSource)textBitmapSourceValue; }
            set { textBitmapSourceValue = value; }
        }

        #region   函数


        [DllImport("shell32.dll")]
        public static extern int ShellExecute(IntPtr hwnd, String lpOperation, String lpFile, String lpParameters, String lpDirectory, int nShowCmd);
        [DllImport("kernel32")]//写INI文件
        public static extern int WritePrivateProfileString(string lpApplicationName, string lpKeyName, string lpString, string lpFileName);
        [DllImport("kernel32")]//读INI文件
        public static extern int GetPrivateProfileString(string lpApplicationName, string lpKeyName, string lpDefault, StringBuilder lpReturnedString, int nSize, string lpFileName);
        /// <summary>
        /// Frees the GDI bitmap handle that Bitmap.GetHbitmap creates in CreateImageSourceThumbnia.
        /// </summary>
        [DllImport("gdi32.dll")]
        public static extern bool DeleteObject(IntPtr hObject);


        //检查是否是特殊的视频设备
        public static bool IsAppointFunDevice(int camid)
        {
            // The VID/PID of the device at index camid is read as an ANSI string and compared with
            // each entry of AppointFunDevice by exact, case-sensitive equality. The first match
            // returns true; no match returns false.
            string vidpid = "";
            for (int n = 0; n < AppointFunDevice.Length; n++)
            {
                vidpid = Marshal.PtrToStringAnsi(CameraHelp.GetDeviceVidPid(camid));
                if (vidpid == AppointFunDevice[n])
                {
                    return true;
                }
            }
            return false;
        }


        //检查指定的目录文件是否存在
        public static void CheckFolderPathIsExists()
        {
            // A missing FolderPath is created in place first. If it still does not exist, it is
            // moved to LocalApplicationData\Images and created there.
            try
            {
                if (!Directory.Exists(FolderPath))
                {
                    Directory.CreateDirectory(FolderPath);
                }
                if (!Directory.Exists(FolderPath))
                {
                    FolderPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\Images";
                    Directory.CreateDirectory(FolderPath);
                }
                // A missing temp folder is not created at its old path. It is moved to
                // LocalApplicationData\TempImages, even when FolderPath stays where it was.
                if (!Directory.Exists(TempFolderPath))
                {
                    TempFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\TempImages";
                    Directory.CreateDirectory(TempFolderPath);
                }
            }
            catch (Exception)
            {
                // Any exception above, such as denied access, moves both folders under
                // LocalApplicationData. Errors raised in this fallback are not caught.
                FolderPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\Images";
                TempFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\TempImages";
                if (!Directory.Exists(FolderPath))
                {
                    Directory.CreateDirectory(FolderPath);
                }
                if (!Directory.Exists(TempFolderPath))
                {
                    Directory.CreateDirectory(TempFolderPath);
                }
            }
        }

        //重置所有模块参数为默认值
        public static void SetDefaultParmObj()
        {
            //拍摄
            ShootParmObj.CutType = 0;
            // Only the fields named below are reset, on these eight settings objects. Other
            // fields, such as the shoot module's DelBlackEdge, keep their values, and so do the
            // objects added for the other comet modules.
            ShootParmObj.Format = 0;
            ShootParmObj.ScanMode = 0;
            ShootParmObj.ColorMode = 0;
            ShootParmObj.NameType = 1;
            // Pic_ is also the fallback SaveNamePrefix uses when a prefix filters down to nothing.
            ShootParmObj.Prefix = "Pic_";
            //文档公文
            DocumentParmObj.CutType = 0;
            DocumentParmObj.Format = 0;
            DocumentParmObj.PageType = 0;
            DocumentParmObj.ColorMode = 3;
            DocumentParmObj.DelBlackEdge = true;
            DocumentParmObj.RgTxtDirect = false;
            DocumentParmObj.NameType = 1;
            DocumentParmObj.ScanMode = 0;
            DocumentParmObj.Prefix = "Pic_";
            // The same text that GetModule_OcrLanguage turns into English,ChinesePRC when a combo
            // box shows it.
            DocumentParmObj.OcrLangName = "中文简体,English";
            //书刊扫描
            BookParmObj.CutType = 0;
            BookParmObj.Format = 0;
            BookParmObj.PageType = 0;
            BookParmObj.ColorMode = 0;
            BookParmObj.NameType = 1;
            BookParmObj.ScanMode = 0;
            BookParmObj.ZpMode = 0;
            BookParmObj.RgTxtDirect = false;
            BookParmObj.Prefix = "Pic_";
            BookParmObj.OcrLangName = "中文简体,English";
            //证件扫描
            CertParmObj.CutType = 1;
            CertParmObj.Format = 0;
            CertParmObj.Region = 0;
            CertParmObj.CertType = 0;
            CertParmObj.NameType = 1;
            CertParmObj.ExcelModel = 0;
            CertParmObj.Prefix = "Pic_";
            //二维码识别
            BarQrParmObj.CutType = 1;
            BarQrParmObj.Format = 4;
            BarQrParmObj.ScanMode = 0;
            BarQrParmObj.ColorMode = 0;
            BarQrParmObj.NameType = 0;
            BarQrParmObj.Prefix = "Pic_";
            //录像
            RecordParmObj.NameType = 1;
            RecordParmObj.RecFps = 2;
            RecordParmObj.RecSource = 1;
            RecordParmObj.RecFormat = 0;
            RecordParmObj.Prefix = "Pic_";
            //文件识别
            OcrParmObj.Format = 0;
            OcrParmObj.OcrLangName = "中文简体,English";
            OcrParmObj.SelectAllFlag = false;
            //合同
            ContractParmObj.CutType = 0;
            ContractParmObj.Format = 0;
            ContractParmObj.ColorMode = 3;
            ContractParmObj.DelBlackEdge = false;
            ContractParmObj.NameType = 1;
            ContractParmObj.Prefix = "Pic_";
            ContractParmObj.IsPictureMode = false;
        }

        //重置编号数字为最新的
        public static void NumberToBack(MainWindow WIN)
        {
            // Steps the number down but never below 0: 5 becomes 4, and 0 stays 0. The settings
            // window's text box is refreshed only when that window exists.
            FileNumber--;
            if (FileNumber < 0)
            {
                FileNumber = 0;
            }
            if (pOtherSetWindowHaveRun)
            {
                WIN.iOtherSetWindow.NumberTexBox.Text = CfgHandle.SuffixSupplyZero(FileNumber,4);
            }
        }

        //向前国一个编号
        public static void NumberToFront(MainWindow WIN)
        {
            // Steps the number up with wrap-around: 9998 becomes 9999, and 9999 becomes 0, so the
            // four-digit display never grows.
            FileNumber++;
            if (FileNumber > 9999)
            {
                FileNumber = 0;
            }
            if (pOtherSetWindowHaveRun)
            {
                WIN.iOtherSetWindow.NumberTexBox.Text = CfgHandle.SuffixSupplyZero(FileNumber, 4);
            }
        }

        //模块是否选择的是手动裁剪
        public static bool GetModule_IsManualCut()
        {
            // CutType 2 is the value this check treats as manual, and only for modules 0, 1, 2, 5
            // and 8. Every other module, the contract module included, gives false.
            // ManuaMarkInitRefresh repeats the same test.
            bool ismanul = false;

            if (iModuleType == 0 && ShootParmObj.CutType == 2)
            {
                ismanul = true;
            }

            if (iModuleType == 1 && DocumentParmObj.CutType == 2)
            {
                ismanul = true;
            }
            if (iModuleType == 2 && BookParmObj.CutType == 2)
            {
                ismanul = true;
            }

            if (iModuleType == 5 && CertParmObj.CutType == 2)
            {
                ismanul = true;
            }
            if (iModuleType == 8 && BarQrParmObj.CutType == 2)
            {
                ismanul = true;
            }
            return ismanul;
        }
        //当前模式强制输出图片格式
        public static int IsZhangPing()
        {
            // Returns 1 only in module 2 (book) and 0 in every other module.
            if (iModuleType == 2)
            {
                return 1;
            }
            return 0;
        }
        //拍摄三张图片
        public static string GetModule_CapturePath(MainWindow WIN, ref string tmpPhotoPath, ref string leftPhotoPath, ref string rightPhotoPath)
        {
            // Calls GetCapturePath on the active module's view, which fills the three ref paths.
            // Modules without a branch, such as 6 (record) and 10 (OCR), get an empty string, and
            // their ref arguments keep what the caller passed.
            string capturepath = "";
            if (iModuleType == 0)
            {
                //拍摄
                capturepath = WIN.ShootMod.GetCapturePath(ref tmpPhotoPath, ref leftPhotoPath, ref rightPhotoPath);
            }
            else if (iModuleType == 1)
            {
                //文档与文字
                capturepath = WIN.DocumentMod.GetCapturePath(ref tmpPhotoPath, ref leftPhotoPath, ref rightPhotoPath);
            }
            else if (iModuleType == 2)
            {
                //书刊扫描
                capturepath = WIN.BooktMod.GetCapturePath(ref tmpPhotoPath, ref leftPhotoPath, ref rightPhotoPath);
            }
            else if (iModuleType == 5)
            {
                //证件扫描
                capturepath = WIN.CertMod.GetCapturePath(ref tmpPhotoPath, ref leftPhotoPath, ref rightPhotoPath);
            }
            else if (iModuleType == 8)
            {
                //二维码识读
                capturepath = WIN.BarQrMod.GetCapturePath(ref tmpPhotoPath, ref leftPhotoPath, ref rightPhotoPath);
            }
            else if (iModuleType == 11)
            {
                //合同
                capturepath = WIN.ContractMod.GetCapturePath(ref tmpPhotoPath, ref leftPhotoPath, ref rightPhotoPath);
            }
            return capturepath;
        }
        //获取指定模块的OCR语言
        public static string GetModule_OcrLanguage(MainWindow WIN)
        {
            // The combo box text passes through unchanged except for the one mixed Chinese/English
            // entry, which becomes English,ChinesePRC; an item English stays English. SelectedItem
            // must not be null, since ToString is called on it. Every module but book reads the
            // document module's box.
            string ocrlanguage = "English";
            if (iModuleType == 1)
            {
                ocrlanguage = WIN.DocumentMod.LanguageCbBox.SelectedItem.ToString();
                if (ocrlanguage == "中文简体,English")
                {
                    ocrlanguage = "English,ChinesePRC";
                }
            }
            else if (iModuleType == 2)
            {
                ocrlanguage = WIN.BooktMod.LanguageCbBox.SelectedItem.ToString();
                if (ocrlanguage == "中文简体,English")
                {
                    ocrlanguage = "English,ChinesePRC";
                }
            }
            else
            {
                //其它的都默认
                ocrlanguage = WIN.DocumentMod.LanguageCbBox.SelectedItem.ToString();
                if (ocrlanguage == "中文简体,English")
                {
                    ocrlanguage = "English,ChinesePRC";
                }
            }
            return ocrlanguage;
        }
        //当前图像是否需要做OCR
        public static bool IsNeedOCR(MainWindow WIN)
        {
            // Only the document and book modules answer from their views; every other module
            // reports false.
            if (iModuleType == 1)
            {
                return WIN.DocumentMod.IsNeedOCR;
            }
            else if (iModuleType == 2)
            {
                return WIN.BooktMod.IsNeedOCR;
            }
            return false;
        }
        //获取当前模块的拍摄路径
        public static string GetModuleCurrentFilePath(MainWindow WIN)
        {
            // The shoot, record, OCR and contract modules get an empty path here.
            if (iModuleType == 1)
            {
                return WIN.DocumentMod.currentCapturePath;
            }
            else if (iModuleType == 2)
            {
                return WIN.BooktMod.currentCapturePath;
            }
            else if (iModuleType == 5)
            {
                return WIN.CertMod.currentCapturePath;
            }
            else if (iModuleType == 8)
            {
                return WIN.BarQrMod.currentCapturePath;
            }
            return "";
        }

        //是否多图模式
        public static bool IsMultiPageMode(MainWindow WIN)
        {
            // Document counts any nonzero PageType as multi-page, while book needs PageType to be
            // exactly 1. Other modules are never multi-page.
            if (iModuleType == 1 && DocumentParmObj.PageType != 0)
            {
                return true;
            }
            else if (iModuleType == 2 && BookParmObj.PageType == 1)
            {
                return true;
            }
            return false;
        }

        //设置自动连拍按钮的内容
        public static void UpdateAutoWiseBtText(MainWindow WIN)
        {
            // ScanMode 1 in the shoot, document, book or bar/QR module gives the start-continuous
            // label. Any other mode or module gives the plain shoot label. The label is set as a
            // dynamic resource reference, so it follows later language dictionary swaps.
            bool isMove = false;
            if (iModuleType == 0)
            {
                if (ShootParmObj.ScanMode == 1)
                {
                    isMove = true;
                }
                else
                {
                    isMove = false;
                }
            }
            else if (iModuleType == 1)
            {
                if (DocumentParmObj.ScanMode == 1)
                {
                    isMove = true;
                }
                else
                {
                    isMove = false;
                }
            }
            else if (iModuleType == 2)
            {
                if (BookParmObj.ScanMode == 1)
                {
                    isMove = true;
                }
                else
                {
                    isMove = false;
                }
            }
            else if (iModuleType == 8)
            {
                if (BarQrParmObj.ScanMode == 1)
                {
                    isMove = true;
                }
                else
                {
                    isMove = false;
                }
            }
            if (isMove)
            {
                WIN.bt_shoot.SetResourceReference(Button.ContentProperty, "BTtxt_StartWise");
            }
            else
            {
                WIN.bt_shoot.SetResourceReference(Button.ContentProperty, "BTtxt_Shoot");
            }
        }

        //启动自动连拍
        public static void StartAutoWise(MainWindow WIN)
        {
            // The callback delegate is built once and kept in CameraHelp.pWiseCaptureCALLBACK.
            // Later starts pass that same object, still bound to this window's
            // Pro_WiseCaptureCallback.
            if (CameraHelp.pWiseCaptureCALLBACK == null)
            {
                CameraHelp.pWiseCaptureCALLBACK = new CameraHelp.WiseCaptureCallback(WIN.Pro_WiseCaptureCallback);
            }
            // Mode 1 starts capture on the selected device. The device, resolution and format
            // boxes are then locked until StopAutoWise unlocks them, so the capture source cannot
            // change mid-run.
            CameraHelp.WiseCapture(WIN.DevNameCbBox.SelectedIndex, CameraHelp.pWiseCaptureCALLBACK, 1);
            // The label switches to the stop text, and the flag set next makes StartStopAutoWise
            // treat the next press as a stop.
            WIN.bt_shoot.SetResourceReference(Button.ContentProperty, "BTtxt_StopWise");
            CfgHandle.iAutoWiseFlag = true;
            WIN.DevNameCbBox.IsEnabled = false;
            WIN.ResolutionCbBox.IsEnabled = false;
            WIN.VideoFormatCbBox.IsEnabled = false;
        }

        //停止自动连拍
        public static void StopAutoWise(MainWindow WIN)
        {
            // Returns at once when capture is not running. The boxes unlock right away, but the
            // flag stays true for 300 ms until the timer fires. A press inside that window comes
            // back here and queues one more stop.
            if (!iAutoWiseFlag)
            {
                return;
            }
            WIN.ChangePageTips.Text = "";
            WIN.TimeTips.Text = "";
            WIN.DevNameCbBox.IsEnabled = true;
            WIN.ResolutionCbBox.IsEnabled = true;
            WIN.VideoFormatCbBox.IsEnabled = true;
            //延时关闭小循环，取消定时拍照
            DispatcherTimer timer = new DispatcherTimer();
            timer.Interval = new TimeSpan(0, 0, 0, 0, 300);
            timer.Tick += (object s, EventArgs e) =>
            {
                // The timer stops itself first, so the tick runs only once. WiseCapture with a
                // null callback and mode 0 ends the capture. UpdateAutoWiseBtText then replaces
                // the start label if the current module has left ScanMode 1.
                timer.Stop();
                iAutoWiseFlag = false;
                CameraHelp.WiseCapture(WIN.DevNameCbBox.SelectedIndex, null, 0);
                WIN.bt_shoot.SetResourceReference(Button.ContentProperty, "BTtxt_StartWise");
                CfgHandle.UpdateAutoWiseBtText(WIN);
            };
            timer.Start();
        }

        //启动或停止自动连拍
        public static bool StartStopAutoWise(MainWindow WIN)
        {
            // Each block tests a different module number, so at most one of them runs. The result
            // is true when the current module is in ScanMode 1 and the press was handled as a
            // start or stop; false means nothing was toggled.
            bool isOk = false;
            if (iModuleType == 0 && ShootParmObj.ScanMode == 1)
            {
                isOk = true;
                if (!iAutoWiseFlag)
                {
                    StartAutoWise(WIN);
                }
                else
                {
                    StopAutoWise(WIN);
                }
            }
            if (iModuleType == 1 && DocumentParmObj.ScanMode == 1)
            {
                isOk = true;
                if (!iAutoWiseFlag)
                {
                    StartAutoWise(WIN);
                }
                else
                {
                    StopAutoWise(WIN);
                }
            }
            if (iModuleType == 2 && BookParmObj.ScanMode == 1)
            {
                isOk = true;
                if (!iAutoWiseFlag)
                {
                    StartAutoWise(WIN);
                }
                else
                {
                    StopAutoWise(WIN);
                }
            }
            if (iModuleType == 8 && BarQrParmObj.ScanMode == 1)
            {
                isOk = true;
                if (!iAutoWiseFlag)
                {
                    StartAutoWise(WIN);
                }
                else
                {
                    StopAutoWise(WIN);
                }
            }
            return isOk;
        }

        //关闭所有模块中的选择的自动连拍,在识读模块
        public static void CloseAllModuleAutoWiseFun(MainWindow WIN)
        {
            // Sends a stop once for each of the four modules whose ScanMode is 1, so the same
            // device can get up to four stops. Neither iAutoWiseFlag nor the button label changes
            // here.
            int devnum = WIN.DevNameCbBox.SelectedIndex;
            if (ShootParmObj.ScanMode == 1)
            {
                CameraHelp.WiseCapture(devnum, null, 0);
            }
            if (DocumentParmObj.ScanMode == 1)
            {
                CameraHelp.WiseCapture(devnum, null, 0);
            }
            if (BookParmObj.ScanMode == 1)
            {
                CameraHelp.WiseCapture(devnum, null, 0);
            }
            if (BarQrParmObj.ScanMode == 1)
            {
                CameraHelp.WiseCapture(devnum, null, 0);
            }
        }


        //切换模块时关闭连拍
        public static void ChangeModule_CloseAutoWise(MainWindow WIN, int moduleType, bool changeUdisk)
        {
            // moduleType is the module being switched to. After 500 ms the tick stops capture and
            // resets the ScanMode box to 0 for every other module still in ScanMode 1, keeping the
            // target module's own choice. For targets other than 0, 1, 2 and 8, all four modules
            // are reset.
            WIN.ChangePageTips.Text = "";
            WIN.TimeTips.Text = "";
            //延时关闭小循环，模拟拍摄完成，退出自动识别程序
            DispatcherTimer timer = new DispatcherTimer();
            timer.Interval = new TimeSpan(0, 0, 0, 0, 500);
            timer.Tick += (object s, EventArgs e) =>
            {
                // The flag is cleared before any stop is sent, so a later StartStopAutoWise
                // already sees capture as off.
                iAutoWiseFlag = false;
                timer.Stop();
                int devnum = WIN.DevNameCbBox.SelectedIndex;
                if (moduleType == 0)
                {
                    if (DocumentParmObj.ScanMode == 1)
                    {
                        CameraHelp.WiseCapture(devnum, null, 0);
                        WIN.DocumentMod.ScanModeCbBox.SelectedIndex = 0;
                    }
                    if (BookParmObj.ScanMode == 1)
                    {
                        CameraHelp.WiseCapture(devnum, null, 0);
                        WIN.BooktMod.ScanModeCbBox.SelectedIndex = 0;
                    }
                    if (BarQrParmObj.ScanMode == 1)
                    {
                        CameraHelp.WiseCapture(devnum, null, 0);
                        WIN.BarQrMod.ScanModeCbBox.SelectedIndex = 0;
                    }
                }
                else if (moduleType == 1)
                {
                    if (ShootParmObj.ScanMode == 1)
                    {
                        CameraHelp.WiseCapture(devnum, null, 0);
                        WIN.ShootMod.ScanModeCbBox.SelectedIndex = 0;
                    }
                    if (BookParmObj.ScanMode == 1)
                    {
                        CameraHelp.WiseCapture(devnum, null, 0);
                        WIN.BooktMod.ScanModeCbBox.SelectedIndex = 0;
                    }
                    if (BarQrParmObj.ScanMode == 1)
                    {
                        CameraHelp.WiseCapture(devnum, null, 0);
                        WIN.BarQrMod.ScanModeCbBox.SelectedIndex = 0;
                    }
                }
                else if (moduleType == 2)
                {
                    if (DocumentParmObj.ScanMode == 1)
                    {
                        CameraHelp.WiseCapture(devnum, null, 0);
                        WIN.DocumentMod.ScanModeCbBox.SelectedIndex = 0;
                    }
                    if (ShootParmObj.ScanMode == 1)
                    {
                        CameraHelp.WiseCapture(devnum, null, 0);
                        WIN.ShootMod.ScanModeCbBox.SelectedIndex = 0;
                    }
                    if (BarQrParmObj.ScanMode == 1)
                    {
                        CameraHelp.WiseCapture(devnum, null, 0);
                        WIN.BarQrMod.ScanModeCbBox.SelectedIndex = 0;
                    }
                }
                else if (moduleType == 8)
                {
                    if (ShootParmObj.ScanMode == 1)
                    {
                        CameraHelp.WiseCapture(devnum, null, 0);
                        WIN.ShootMod.ScanModeCbBox.SelectedIndex = 0;
                    }
                    if (DocumentParmObj.ScanMode == 1)
                    {
                        CameraHelp.WiseCapture(devnum, null, 0);
                        WIN.DocumentMod.ScanModeCbBox.SelectedIndex = 0;
                    }
                    if (BookParmObj.ScanMode == 1)
                    {
                        CameraHelp.WiseCapture(devnum, null, 0);
                        WIN.BooktMod.ScanModeCbBox.SelectedIndex = 0;
                    }
                }
                else
                {
                    if (ShootParmObj.ScanMode == 1)
                    {
                        CameraHelp.WiseCapture(devnum, null, 0);
                        WIN.ShootMod.ScanModeCbBox.SelectedIndex = 0;
                    }
                    if (DocumentParmObj.ScanMode == 1)
                    {
                        CameraHelp.WiseCapture(devnum, null, 0);
                        WIN.DocumentMod.ScanModeCbBox.SelectedIndex = 0;
                    }
                    if (BookParmObj.ScanMode == 1)
                    {
                        CameraHelp.WiseCapture(devnum, null, 0);
                        WIN.BooktMod.ScanModeCbBox.SelectedIndex = 0;
                    }
                    if (BarQrParmObj.ScanMode == 1)
                    {
                        CameraHelp.WiseCapture(devnum, null, 0);
                        WIN.BarQrMod.ScanModeCbBox.SelectedIndex = 0;
                    }
                }
                //如果在OCR模式要特殊处理
                if (moduleType == 10)
                {
                    // In the OCR module the shoot button shows the OCR label instead.
                    WIN.bt_shoot.SetResourceReference(Button.ContentProperty, "BTtxt_OCRex");
                }
                //执行切换U盘模式
                if (changeUdisk)
                {
                    // Switching to U-disk mode, when changeUdisk asks for it, runs last, after
                    // capture has been stopped above.
                    WIN.SwitchUdiskOrCameraMode(0);
                }
            };
            timer.Start();
        }

        public static void UnEnableUIControl(MainWindow WIN)
        {
        }

        public static void EnableUIControl(MainWindow WIN)
        {
        }

        //加载标记的位置与大小
        public static void ManuaMarkInitRefresh(MainWindow WIN)
        {
            // Same test as GetModule_IsManualCut: the cut mark is shown only when the current
            // module's CutType is 2; otherwise it is collapsed.
            bool ismanulcut = false;
            if (iModuleType == 0)
            {
                if (ShootParmObj.CutType == 2)
                {
                    ismanulcut = true;
                }
            }
            else if (iModuleType == 1)
            {
                if (DocumentParmObj.CutType == 2)
                {
                    ismanulcut = true;
                }
            }
            else if (iModuleType == 2)
            {
                if (BookParmObj.CutType == 2)
                {
                    ismanulcut = true;
                }
            }
            else if (iModuleType == 5)
            {
                if (CertParmObj.CutType == 2)
                {
                    ismanulcut = true;
                }
            }
            else if (iModuleType == 8)
            {
                if (BarQrParmObj.CutType == 2)
                {
                    ismanulcut = true;
                }
            }
            else if (iModuleType == 10)
            {
                ismanulcut = false;
            }
            else if (iModuleType == 11)
            {
                ismanulcut = false;
            }
            else
            {
                ismanulcut = false;
            }
            if (ismanulcut)
            {
                try
                {
                    WIN.ManualCutMark.Visibility = Visibility.Visible;
                    Rect rt = WIN.ManualCutMark.GetIndicatorRegion();
                    // A region 1 unit or smaller in either direction counts as not yet placed. It
                    // is replaced by a rectangle centred in the video area at half its size;
                    // StartX 0, StartY 0, Width 800 and Height 600 give Rect(200, 150, 400, 300).
                    if (rt.Width <= 1 || rt.Height <= 1)
                    {
                        double nsx = CameraHelp.pVideoShowObj.StartX + CameraHelp.pVideoShowObj.Width / 4.0;
                        double nsy = CameraHelp.pVideoShowObj.StartY + CameraHelp.pVideoShowObj.Height / 4.0;
                        double width = CameraHelp.pVideoShowObj.Width / 2.0;
                        double height = CameraHelp.pVideoShowObj.Height / 2.0;
                        Rect drect = new Rect(nsx, nsy, width, height);
                        // A video area of zero size leaves the mark as it is. Any exception from
                        // the mark control is ignored.
                        if (width > 0 && height > 0)
                        {
                            WIN.ManualCutMark.UpdateMarkAndRegion(drect);
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
            else
            {
                WIN.ManualCutMark.Visibility = Visibility.Collapsed;
            }
        }

        //当UI操作时判断是否显示视频预览还是图像预览
        public static void ShowCameraOrImage(int modType, MainWindow WIN)
        {
            // The close-image button appears only in the contract module while it is in picture
            // mode.
            if (ContractParmObj.IsPictureMode && iModuleType == 11)
            {
                WIN.CloseImgBt.Visibility = Visibility.Visible;
            }
            else
            {
                WIN.CloseImgBt.Visibility = Visibility.Collapsed;
            }
            // modType 10 (OCR) shows the still image, hides the insert-image menu and locks the
            // device boxes, then returns before the camera view is restored.
            if (modType == 10)
            {
                WIN.PhotoMenu_InsertImg.Visibility = Visibility.Collapsed;
                WIN.CameraPreview.Visibility = Visibility.Hidden;
                WIN.ImgPreview.Visibility = Visibility.Visible;
                WIN.DevNameCbBox.IsEnabled = false;
                WIN.VideoFormatCbBox.IsEnabled = false;
                WIN.ResolutionCbBox.IsEnabled = false;
                return;
            }
            WIN.DevNameCbBox.IsEnabled = true;
            WIN.VideoFormatCbBox.IsEnabled = true;
            WIN.ResolutionCbBox.IsEnabled = true;
            WIN.PhotoMenu_InsertImg.Visibility = Visibility.Visible;
            WIN.CameraPreview.Visibility = Visibility.Visible;
            // Leaving image view drops the preview source and marks the OCR view as holding no
            // open image.
            WIN.ImgPreview.Source = null;
            WIN.ImgPreview.Visibility = Visibility.Hidden;
            WIN.OcrMod.isOpenImage = false;
            //合同还原签名和印章
            if (iModuleType != 11)
            {
                // Outside the contract module the signature and seal overlays are deselected,
                // redrawn and emptied; the contract module keeps them.
                WIN.SignImg.IsSelect = false;
                WIN.SignImg.InvalidateVisual();
                WIN.SignImg.Source = null;
                WIN.SealImg.IsSelect = false;
                WIN.SealImg.InvalidateVisual();
                WIN.SealImg.Source = null;
            }
            //清除一次内存级流
            CameraHelp.ClearMemory();
        }

        //保存每个模块的前缀
        public static void SaveNamePrefix(MainWindow WIN)
        {
            // Each prefix is taken from its module's text box and stripped by SpecialCode, falling
            // back to Pic_ when nothing is left: "a/b c" becomes abc, and "///" becomes Pic_. One
            // try covers all six, so an exception stops the rest and leaves the later prefixes
            // unchanged. The contract prefix is not read here.
            try
            {
                ShootParmObj.Prefix = WIN.ShootMod.PrefixTextBox.Text.ToString();
                ShootParmObj.Prefix = SpecialCode(ShootParmObj.Prefix);
                if (ShootParmObj.Prefix == "")
                {
                    ShootParmObj.Prefix = "Pic_";
                }
                DocumentParmObj.Prefix = WIN.DocumentMod.PrefixTextBox.Text.ToString();
                DocumentParmObj.Prefix = SpecialCode(DocumentParmObj.Prefix);
                if (DocumentParmObj.Prefix == "")
                {
                    DocumentParmObj.Prefix = "Pic_";
                }
                BookParmObj.Prefix = WIN.BooktMod.PrefixTextBox.Text.ToString();
                BookParmObj.Prefix = SpecialCode(BookParmObj.Prefix);
                if (BookParmObj.Prefix == "")
                {
                    BookParmObj.Prefix = "Pic_";
                }
                CertParmObj.Prefix = WIN.CertMod.PrefixTextBox.Text.ToString();
                CertParmObj.Prefix = SpecialCode(CertParmObj.Prefix);
                if (CertParmObj.Prefix == "")
                {
                    CertParmObj.Prefix = "Pic_";
                }
                BarQrParmObj.Prefix = WIN.BarQrMod.PrefixTextBox.Text.ToString();
                BarQrParmObj.Prefix = SpecialCode(BarQrParmObj.Prefix);
                if (BarQrParmObj.Prefix == "")
                {
                    BarQrParmObj.Prefix = "Pic_";
                }
                RecordParmObj.Prefix = WIN.RecordtMod.PrefixTextBox.Text.ToString();
                RecordParmObj.Prefix = SpecialCode(RecordParmObj.Prefix);
                if (RecordParmObj.Prefix == "")
                {
                    RecordParmObj.Prefix = "Pic_";
                }
            }
            catch (Exception)
            {
            }
        }

        //写入配置文件
        public static void WriteConfigPramas()
        {
            // Everything is written to section SET of JALDEFEN.ini under CommonDocuments, the file
            // ConfigPramasInit and ReadConfigPramas use. Convert.ToString writes booleans as True
            // or False, which Convert.ToBoolean reads back. The return values of
            // WritePrivateProfileString are not checked.
            string cfgpath = Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments) + "\\JALDEFEN.ini";
            WritePrivateProfileString("SET", "FolderPath", FolderPath, cfgpath);
            WritePrivateProfileString("SET", "openResStr", openResStr, cfgpath);
            WritePrivateProfileString("SET", "ModuleType", Convert.ToString(iModuleType), cfgpath);
            WritePrivateProfileString("SET", "Langusge", Convert.ToString(pLangusge), cfgpath);
            WritePrivateProfileString("SET", "FileNumber", Convert.ToString(FileNumber), cfgpath);
            WritePrivateProfileString("SET", "JpgQuality", Convert.ToString(JpgQuality), cfgpath);
            WritePrivateProfileString("SET", "ShootVoice", Convert.ToString(pShootVoice), cfgpath);
            WritePrivateProfileString("SET", "BarQrCodeType", Convert.ToString(BarQrCodeType), cfgpath);
            //拍摄
            WritePrivateProfileString("SET", "StCutType", Convert.ToString(ShootParmObj.CutType), cfgpath);
            WritePrivateProfileString("SET", "StFormat", Convert.ToString(ShootParmObj.Format), cfgpath);
            WritePrivateProfileString("SET", "StPrefix", ShootParmObj.Prefix, cfgpath);
            WritePrivateProfileString("SET", "StScanMode", Convert.ToString(ShootParmObj.ScanMode), cfgpath);
            WritePrivateProfileString("SET", "StColorMode", Convert.ToString(ShootParmObj.ColorMode), cfgpath);
            WritePrivateProfileString("SET", "StNameType", Convert.ToString(ShootParmObj.NameType), cfgpath);
            //文档公文
            WritePrivateProfileString("SET", "DtCutType", Convert.ToString(DocumentParmObj.CutType), cfgpath);
            WritePrivateProfileString("SET", "DtDelBlackEdge", Convert.ToString(DocumentParmObj.DelBlackEdge), cfgpath);
            WritePrivateProfileString("SET", "DtFormat", Convert.ToString(DocumentParmObj.Format), cfgpath);
            WritePrivateProfileString("SET", "DtPrefix", DocumentParmObj.Prefix, cfgpath);
            WritePrivateProfileString("SET", "DtPageType", Convert.ToString(DocumentParmObj.PageType), cfgpath);
            WritePrivateProfileString("SET", "DtColorMode", Convert.ToString(DocumentParmObj.ColorMode), cfgpath);
            WritePrivateProfileString("SET", "DtNameType", Convert.ToString(DocumentParmObj.NameType), cfgpath);
            WritePrivateProfileString("SET", "DtScanMode", Convert.ToString(DocumentParmObj.ScanMode), cfgpath);
            WritePrivateProfileString("SET", "DtLangusge", Convert.ToString(DocumentParmObj.Language), cfgpath);
            WritePrivateProfileString("SET", "DtOcrLangName", DocumentParmObj.OcrLangName, cfgpath);
            WritePrivateProfileString("SET", "DtRgTxtDirect", Convert.ToString(DocumentParmObj.RgTxtDirect), cfgpath);
            //书刊扫描
            WritePrivateProfileString("SET", "BkCutType", Convert.ToString(BookParmObj.CutType), cfgpath);
            WritePrivateProfileString("SET", "BkFormat", Convert.ToString(BookParmObj.Format), cfgpath);
            WritePrivateProfileString("SET", "BkPrefix", BookParmObj.Prefix, cfgpath);
            WritePrivateProfileString("SET", "BkPageType", Convert.ToString(BookParmObj.PageType), cfgpath);
            WritePrivateProfileString("SET", "BkColorMode", Convert.ToString(BookParmObj.ColorMode), cfgpath);
            WritePrivateProfileString("SET", "BkNameType", Convert.ToString(BookParmObj.NameType), cfgpath);
            WritePrivateProfileString("SET", "BkScanMode", Convert.ToString(BookParmObj.ScanMode), cfgpath);
            WritePrivateProfileString("SET", "BkLangusge", Convert.ToString(BookParmObj.Language), cfgpath);
            WritePrivateProfileString("SET", "BkZpMode", Convert.ToString(BookParmObj.ZpMode), cfgpath);
            WritePrivateProfileString("SET", "BkOcrLangName", BookParmObj.OcrLangName, cfgpath);
            WritePrivateProfileString("SET", "BkRgTxtDirect", Convert.ToString(BookParmObj.RgTxtDirect), cfgpath);
            //证件扫描
            WritePrivateProfileString("SET", "CtCutType", Convert.ToString(CertParmObj.CutType), cfgpath);
            WritePrivateProfileString("SET", "CtFormat", Convert.ToString(CertParmObj.Format), cfgpath);
            WritePrivateProfileString("SET", "CtPrefix", CertParmObj.Prefix, cfgpath);
            WritePrivateProfileString("SET", "CtColorMode", Convert.ToString(CertParmObj.ColorMode), cfgpath);
            WritePrivateProfileString("SET", "CtNameType", Convert.ToString(CertParmObj.NameType), cfgpath);
            WritePrivateProfileString("SET", "CtDelBlackEdge", Convert.ToString(CertParmObj.DelBlackEdge), cfgpath);
            WritePrivateProfileString("SET", "CtExcelModel", Convert.ToString(CertParmObj.ExcelModel), cfgpath);
            //二维码识别
            WritePrivateProfileString("SET", "BarCutType", Convert.ToString(BarQrParmObj.CutType), cfgpath);
            WritePrivateProfileString("SET", "BarFormat", Convert.ToString(BarQrParmObj.Format), cfgpath);
            WritePrivateProfileString("SET", "BarPrefix", BarQrParmObj.Prefix, cfgpath);
            WritePrivateProfileString("SET", "BarScanMode", Convert.ToString(BarQrParmObj.ScanMode), cfgpath);
            WritePrivateProfileString("SET", "BarColorMode", Convert.ToString(BarQrParmObj.ColorMode), cfgpath);
            WritePrivateProfileString("SET", "BarNameType", Convert.ToString(BarQrParmObj.NameType), cfgpath);
            //录像
            WritePrivateProfileString("SET", "RecSource", Convert.ToString(RecordParmObj.RecSource), cfgpath);
            WritePrivateProfileString("SET", "RecFormat", Convert.ToString(RecordParmObj.RecFormat), cfgpath);
            WritePrivateProfileString("SET", "RecPrefix", RecordParmObj.Prefix, cfgpath);
            WritePrivateProfileString("SET", "RecFps", Convert.ToString(RecordParmObj.RecFps), cfgpath);
            WritePrivateProfileString("SET", "RecNameType", Convert.ToString(RecordParmObj.NameType), cfgpath);
            //文件识别
            WritePrivateProfileString("SET", "OcrFormat", Convert.ToString(OcrParmObj.Format), cfgpath);
            WritePrivateProfileString("SET", "OcrOcrLangName", OcrParmObj.OcrLangName, cfgpath);
            //合同
            WritePrivateProfileString("SET", "ContractCutType", Convert.ToString(ContractParmObj.CutType), cfgpath);
            WritePrivateProfileString("SET", "ContractFormat", Convert.ToString(ContractParmObj.Format), cfgpath);
            WritePrivateProfileString("SET", "ContractPrefix", ContractParmObj.Prefix, cfgpath);
            WritePrivateProfileString("SET", "ContractColorMode", Convert.ToString(ContractParmObj.ColorMode), cfgpath);
            WritePrivateProfileString("SET", "ContractNameType", Convert.ToString(ContractParmObj.NameType), cfgpath);
            //Video
            WritePrivateProfileString("SET", "Bright", Convert.ToString(CameraHelp.MainCamObj.Bright), cfgpath);
            WritePrivateProfileString("SET", "Contrast", Convert.ToString(CameraHelp.MainCamObj.Contrast), cfgpath);
            WritePrivateProfileString("SET", "Exposure", Convert.ToString(CameraHelp.MainCamObj.Exposure), cfgpath);
            WritePrivateProfileString("SET", "IsAutoExp", Convert.ToString(CameraHelp.MainCamObj.IsAutoExp), cfgpath);
            WritePrivateProfileString("SET", "Hun", Convert.ToString(CameraHelp.MainCamObj.Hun), cfgpath);
            WritePrivateProfileString("SET", "Saturation", Convert.ToString(CameraHelp.MainCamObj.Saturation), cfgpath);
            WritePrivateProfileString("SET", "Sharpness", Convert.ToString(CameraHelp.MainCamObj.Sharpness), cfgpath);
            WritePrivateProfileString("SET", "Gamma", Convert.ToString(CameraHelp.MainCamObj.Gamma), cfgpath);
            WritePrivateProfileString("SET", "BacklightCs", Convert.ToString(CameraHelp.MainCamObj.BacklightCs), cfgpath);
            WritePrivateProfileString("SET", "Gain", Convert.ToString(CameraHelp.MainCamObj.Gain), cfgpath);
            WritePrivateProfileString("SET", "IsAutoBalance", Convert.ToString(CameraHelp.MainCamObj.IsAutoBalance), cfgpath);
            WritePrivateProfileString("SET", "Balance", Convert.ToString(CameraHelp.MainCamObj.Balance), cfgpath);
            //WaterMark
            WritePrivateProfileString("SET", "IsAddMark", Convert.ToString(WaterMarkObj.IsAdd), cfgpath);
            WritePrivateProfileString("SET", "IsAddTime", Convert.ToString(WaterMarkObj.IsAddTime), cfgpath);
            WritePrivateProfileString("SET", "MarkContent", WaterMarkObj.MarkContent, cfgpath);
            WritePrivateProfileString("SET", "MarkFont", WaterMarkObj.MarkFont, cfgpath);
            WritePrivateProfileString("SET", "MarkSize", Convert.ToString(WaterMarkObj.MarkSize), cfgpath);
            WritePrivateProfileString("SET", "MarkTrans", Convert.ToString(WaterMarkObj.MarkTrans), cfgpath);
            WritePrivateProfileString("SET", "MarkFontType", Convert.ToString(WaterMarkObj.MarkFontType), cfgpath);
            WritePrivateProfileString("SET", "MarkColor", Convert.ToString(WaterMarkObj.MarkColor), cfgpath);
            WritePrivateProfileString("SET", "MarkXoffset", Convert.ToString(WaterMarkObj.MarkXoffset), cfgpath);
            WritePrivateProfileString("SET", "MarkYoffset", Convert.ToString(WaterMarkObj.MarkYoffset), cfgpath);

            // The camera VID/PID, DPI, skin and merge direction are written last; ReadConfigPramas
            // reads them back early, right after the general keys.
            WritePrivateProfileString("SET", "VidPid", CameraHelp.VidPid, cfgpath);
            WritePrivateProfileString("SET", "DpiType", Convert.ToString(CfgHandle.DpiType), cfgpath);
            WritePrivateProfileString("SET", "DpiValue", Convert.ToString(CfgHandle.DpiValue), cfgpath);

            WritePrivateProfileString("SET", "SkinType", Convert.ToString(CfgHandle.SkinType), cfgpath);
            WritePrivateProfileString("SET", "mergeXYDir", Convert.ToString(CfgHandle.mergeXYDir), cfgpath);
        }

        //读取配置文件
        public static void ReadConfigPramas(string cfgpath)
        {
            try
            {
                // Each key is read with an empty default into a buffer capped at 256 characters.
                // GetPrivateProfileString returns the number of characters copied, so 0 means the
                // key is missing or empty, and the in-memory value is then written back so the
                // file gains the key. A value that does not parse, such as FileNumber=abc, throws
                // and jumps to the catch at the end, skipping every later key.
                int i;
                StringBuilder temp = new StringBuilder(1024);
                i = GetPrivateProfileString("SET", "FolderPath", "", temp, 256, cfgpath);
                if (i != 0)
                {
                    FolderPath = temp.ToString();
                    // The drive part runs up to the first backslash: D:\Scans gives D:\, which is
                    // compared exactly with the roots GetLogicalDrives returns. A path that starts
                    // with a backslash or holds none keeps FolderPath as stored and leaves
                    // TempFolderPath untouched.
                    int sa = FolderPath.IndexOf("\\");
                    if (sa > 0)
                    {
                        string driveName = FolderPath.Substring(0, sa + 1);
                        string[] driveArr = System.Environment.GetLogicalDrives();
                        bool existsdrive = false;
                        for (int n = 0; n < driveArr.Length; n++)
                        {
                            if (driveArr[n] == driveName)
                            {
                                existsdrive = true;
                                break;
                            }
                        }
                        // When that drive is gone, the second logical drive is used, or the first
                        // if there is only one. With drives C:\ and D:\, a saved E:\Scans becomes
                        // D:\Images with D:\Images\TempImages. Creation failures fall back to
                        // CommonDocuments and then to LocalApplicationData.
                        if (!existsdrive && driveArr.Length > 0)
                        {
                            string driveselc = driveArr[0];
                            if (driveArr.Length > 1)
                            {
                                driveselc = driveArr[1];
                            }
                            FolderPath = driveselc + "Images";
                            TempFolderPath = FolderPath + "\\TempImages";
                            try
                            {
                                if (!Directory.Exists(FolderPath))
                                {
                                    Directory.CreateDirectory(FolderPath);
                                }
                                if (!Directory.Exists(TempFolderPath))
                                {
                                    Directory.CreateDirectory(TempFolderPath);
                                }
                            }
                            catch (Exception)
                            {
                                try
                                {
                                    FolderPath = Environment.GetFolderPath(System.Environment.SpecialFolder.CommonDocuments) + "\\Images";
                                    TempFolderPath = FolderPath + "\\TempImages";
                                    if (!Directory.Exists(FolderPath))
                                    {
                                        Directory.CreateDirectory(FolderPath);
                                    }
                                    if (!Directory.Exists(TempFolderPath))
                                    {
                                        Directory.CreateDirectory(TempFolderPath);
                                    }
                                }
                                catch (Exception)
                                {
                                    FolderPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\Images";
                                    TempFolderPath = FolderPath + "\\TempImages";
                                    if (!Directory.Exists(FolderPath))
                                    {
                                        Directory.CreateDirectory(FolderPath);
                                    }
                                    if (!Directory.Exists(TempFolderPath))
                                    {
                                        Directory.CreateDirectory(TempFolderPath);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // On an existing drive only the temp folder is created here.
                            // FolderPath itself is created later, by ConfigPramasInit.
                            try
                            {
                                TempFolderPath = FolderPath + "\\TempImages";
                                if (!Directory.Exists(TempFolderPath))
                                {
                                    Directory.CreateDirectory(TempFolderPath);
                                }
                            }
                            catch (Exception)
                            {
                                // This resets FolderPath and puts TempFolderPath under it.
                                FolderPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments) + "\\Images";
                                TempFolderPath = FolderPath + "\\TempImages";
                                if (!Directory.Exists(TempFolderPath))
                                {
                                    Directory.CreateDirectory(TempFolderPath);
                                }
                            }
                        }
                    }
                }
                i = GetPrivateProfileString("SET", "openResStr", "", temp, 256, cfgpath);
                if (i != 0)
                {
                    openResStr = temp.ToString();
                }
                else
                {
                    WritePrivateProfileString("SET", "openResStr", openResStr, cfgpath);
                }
                i = GetPrivateProfileString("SET", "ModuleType", "", temp, 256, cfgpath);
                if (i != 0)
                {
                    iModuleType = Convert.ToInt32(temp.ToString());

                }
                else
                {
                    WritePrivateProfileString("SET", "ModuleType", Convert.ToString(iModuleType), cfgpath);
                }
                // Module 10 (OCR) is never restored at start; the document module is used instead.
                if (iModuleType == 10)
                {
                    iModuleType = 1;
                }
                i = GetPrivateProfileString("SET", "Langusge", "", temp, 256, cfgpath);
                if (i != 0)
                {
                    pLangusge = Convert.ToInt32(temp.ToString());
                }
                else
                {
                    WritePrivateProfileString("SET", "Langusge", Convert.ToString(pLangusge), cfgpath);
                }
                i = GetPrivateProfileString("SET", "FileNumber", "", temp, 256, cfgpath);
                if (i != 0)
                {
                    // FileNumber is taken as stored, with no check against the 0 to 9999 range
                    // NumberToFront and NumberToBack keep.
                    FileNumber = Convert.ToInt32(temp.ToString());
                }
                else
                {
                    WritePrivateProfileString("SET", "FileNumber", Convert.ToString(FileNumber), cfgpath);
                }
                i = GetPrivateProfileString("SET", "JpgQuality", "", temp, 256, cfgpath);
                if (i != 0)
                {
                    JpgQuality = Convert.ToInt32(temp.ToString());
                }
                else
                {
                    WritePrivateProfileString("SET", "JpgQuality", Convert.ToString(JpgQuality), cfgpath);
                }
                i = GetPrivateProfileString("SET", "ShootVoice", "", temp, 256, cfgpath);
                if (i != 0)
                {
                    // Only True or False, in any letter case, parses here; any other text throws
                    // into the catch.
                    pShootVoice = Convert.ToBoolean(temp.ToString());
                }
                else
                {
                    WritePrivateProfileString("SET", "ShootVoice", Convert.ToString(pShootVoice), cfgpath);
                }
                i = GetPrivateProfileString("SET", "VidPid", "", temp, 256, cfgpath);
                if (i != 0)
                {
                    CameraHelp.VidPid = temp.ToString();
                }
                else
                {
                    WritePrivateProfileString("SET", "VidPid", CameraHelp.VidPid, cfgpath);
                }
                i = GetPrivateProfileString("SET", "BarQrCodeType", "", temp, 256, cfgpath);
                if (i != 0)
                {
                    BarQrCodeType = Convert.ToInt32(temp.ToString());
                }
                else
                {
                    WritePrivateProfileString("SET", "BarQrCodeType", Convert.ToString(BarQrCodeType), cfgpath);
                }
                i = GetPrivateProfileString("SET", "DpiType", "", temp, 256, cfgpath);
                if (i != 0)
                {
                    DpiType = Convert.ToInt32(temp.ToString());
                }
                else
                {
                    WritePrivateProfileString("SET", "DpiType", Convert.ToString(DpiType), cfgpath);
                }
                i = GetPrivateProfileString("SET", "DpiValue", "", temp, 256, cfgpath);
                if (i != 0)
                {
                    DpiValue = Convert.ToInt32(temp.ToString());
                }
                else
                {
                    WritePrivateProfileString("SET", "DpiValue", Convert.ToString(DpiValue), cfgpath);
                }

                i = GetPrivateProfileString("SET", "SkinType", "", temp, 256, cfgpath);
                if (i != 0)
                {
                    SkinType = Convert.ToInt32(temp.ToString());
                }
                else
                {
                    WritePrivateProfileString("SET", "SkinType", Convert.ToString(SkinType), cfgpath);
                }

                i = GetPrivateProfileString("SET", "mergeXYDir", "", temp, 256, cfgpath);
                if (i != 0)
                {
                    mergeXYDir = Convert.ToBoolean(temp.ToString());
                }
                else
                {
                    WritePrivateProfileString("SET", "mergeXYDir", Convert.ToString(mergeXYDir), cfgpath);
                }

                //拍摄
                i = GetPrivateProfileString("SET", "StCutType", "", temp, 256, cfgpath);
                if (i != 0)
                {
                    ShootParmObj.CutType = Convert.ToInt32(temp.ToString());
                }
                else
                {
                    WritePrivateProfileString("SET", "StCutType", Convert.ToString(ShootParmObj.CutType), cfgpath);
                }
                i = GetPrivateProfileString("SET", "StFormat", "", temp, 256, cfgpath);
                if (i != 0)
                {
                    ShootParmObj.Format = Convert.ToInt32(temp.ToString());
                }
                else
                {
                    WritePrivateProfileString("SET", "StFormat", Convert.ToString(ShootParmObj.Format), cfgpath);
                }
                i = GetPrivateProfileString("SET", "StPrefix", "", temp, 256, cfgpath);
                if (i != 0)
                {
                    // Prefixes read from the file are used as stored, without the SpecialCode
                    // filtering that SaveNamePrefix applies.
                    ShootParmObj.Prefix = temp.ToString();
                }
                else
                {
                    WritePrivateProfileString("SET", "StPrefix", ShootParmObj.Prefix, cfgpath);
                }
                i = GetPrivateProfileString("SET", "StColorMode", "", temp, 256, cfgpath);
                if (i != 0)
                {
                    ShootParmObj.ColorMode = Convert.ToInt32(temp.ToString());
                }
                else
                {
                    WritePrivateProfileString("SET", "StColorMode", Convert.ToString(ShootParmObj.ColorMode), cfgpath);
                }
                i = GetPrivateProfileString("SET", "StNameType", "", temp, 256, cfgpath);
                if (i != 0)
                {
                    ShootParmObj.NameType = Convert.ToInt32(temp.ToString());
                }
                else
                {
                    WritePrivateProfileString("SET", "StNameType", Convert.ToString(ShootParmObj.NameType), cfgpath);
                }
                //文档公文
                i = GetPrivateProfileString("SET", "DtCutType", "", temp, 256, cfgpath);
                if (i != 0)
                {
                    DocumentParmObj.CutType = Convert.ToInt32(temp.ToString());
                }
                else
                {
                    WritePrivateProfileString("SET", "DtCutType", Convert.ToString(DocumentParmObj.CutType), cfgpath);
                }
                i = GetPrivateProfileString("SET", "DtDelBlackEdge", "", temp, 256, cfgpath);
                if (i != 0)
                {
                    DocumentParmObj.DelBlackEdge = Convert.ToBoolean(temp.ToString());
                }
                else
                {
                    WritePrivateProfileString("SET", "DtDelBlackEdge", Convert.ToString(DocumentParmObj.DelBlackEdge), cfgpath);
                }
                i = GetPrivateProfileString("SET", "DtRgTxtDirect", "", temp, 256, cfgpath);
                if (i != 0)
                {
                    DocumentParmObj.RgTxtDirect = Convert.ToBoolean(temp.ToString());
                }
                else
                {
                    WritePrivateProfileString("SET", "DtRgTxtDirect", Convert.ToString(DocumentParmObj.RgTxtDirect), cfgpath);
                }
                // Whatever DtRgTxtDirect holds, the document module starts with RgTxtDirect false.
                // The read above still writes the key back if it is missing.
                DocumentParmObj.RgTxtDirect = false;
                i = GetPrivateProfileString("SET", "DtFormat", "", temp, 256, cfgpath);
                if (i != 0)
                {
                    DocumentParmObj.Format = Convert.ToInt32(temp.ToString());
                }
                else
                {
                    WritePrivateProfileString("SET", "DtFormat", Convert.ToString(DocumentParmObj.Format), cfgpath);
                }
                i = GetPrivateProfileString("SET", "DtPrefix", "", temp, 256, cfgpath);
                if (i != 0)
                {
                    DocumentParmObj.Prefix = temp.ToString();
                }
                else
                {
                    WritePrivateProfileString("SET", "DtPrefix", DocumentParmObj.Prefix, cfgpath);
                }
                i = GetPrivateProfileString("SET", "DtPageType", "", temp, 256, cfgpath);
                if (i != 0)
                {
                    DocumentParmObj.PageType = Convert.ToInt32(temp.ToString());
                }
                else
                {
                    WritePrivateProfileString("SET", "DtPageType", Convert.ToString(DocumentParmObj.PageType), cfgpath);
                }
                i = GetPrivateProfileString("SET", "DtColorMode", "", temp, 256, cfgpath);
                if (i != 0)
                {
                    DocumentParmObj.ColorMode = Convert.ToInt32(temp.ToString());
                }
                else
                {
                    WritePrivateProfileString("SET", "DtColorMode", Convert.ToString(DocumentParmObj.ColorMode), cfgpath);
                }
                i = GetPrivateProfileString("SET", "DtNameType", "", temp, 256, cfgpath);
                if (i != 0)
                {
                    DocumentParmObj.NameType = Convert.ToInt32(temp.ToString());
                }
                else
                {
                    WritePrivateProfileString("SET", "DtNameType", Convert.ToString(DocumentParmObj.NameType), cfgpath);
                }
                i = GetPrivateProfileString("SET", "DtLangusge", "", temp, 256, cfgpath);
                if (i != 0)
                {
                    DocumentParmObj.Language = Convert.ToInt32(temp.ToString());
                }
                else
                {
                    WritePrivateProfileString("SET", "DtLangusge", Convert.ToString(DocumentParmObj.Language), cfgpath);
                }
                i = GetPrivateProfileString("SET", "DtOcrLangName", "", temp, 256, cfgpath);
                if (i != 0)
                {
                    DocumentParmObj.OcrLangName = temp.ToString();
                }
                else
                {
                    WritePrivateProfileString("SET", "DtOcrLangName", DocumentParmObj.OcrLangName, cfgpath);
                }
                //书刊扫描
                i = GetPrivateProfileString("SET", "BkCutType", "", temp, 256, cfgpath);
                if (i != 0)
                {
                    BookParmObj.CutType = Convert.ToInt32(temp.ToString());
                }
                else
                {
                    WritePrivateProfileString("SET", "BkCutType", Convert.ToString(BookParmObj.CutType), cfgpath);
                }
                i = GetPrivateProfileString("SET", "BkFormat", "", temp, 256, cfgpath);
                if (i != 0)
                {
                    BookParmObj.Format = Convert.ToInt32(temp.ToString());
                }
                else
                {
                    WritePrivateProfileString("SET", "BkFormat", Convert.ToString(BookParmObj.Format), cfgpath);
                }
                i = GetPrivateProfileString("SET", "BkPrefix", "", temp, 256, cfgpath);
                if (i != 0)
                {
                    BookParmObj.Prefix = temp.ToString();
                }
                else
                {
                    WritePrivateProfileString("SET", "BkPrefix", BookParmObj.Prefix, cfgpath);
                }
                i = GetPrivateProfileString("SET", "BkPageType", "", temp, 256, cfgpath);
                if (i != 0)
                {
                    BookParmObj.PageType = Convert.ToInt32(temp.ToString());
                }
                else
                {
                    WritePrivateProfileString("SET", "BkPageType", Convert.ToString(BookParmObj.PageType), cfgpath);
                }
                i = GetPrivateProfileString("SET", "BkColorMode", "", temp, 256, cfgpath);
                if (i != 0)
                {
                    BookParmObj.ColorMode = Convert.ToInt32(temp.ToString());
                }
                else
                {
                    WritePrivateProfileString("SET", "BkColorMode", Convert.ToString(BookParmObj.ColorMode), cfgpath);
                }
                i = GetPrivateProfileString("SET", "BkNameType", "", temp, 256, cfgpath);
                if (i != 0)
                {
                    BookParmObj.NameType = Convert.ToInt32(temp.ToString());
                }
                else
                {
                    WritePrivateProfileString("SET", "BkNameType", Convert.ToString(BookParmObj.NameType), cfgpath);
                }
                i = GetPrivateProfileString("SET", "BkLangusge", "", temp, 256, cfgpath);
                if (i != 0)
                {
                    BookParmObj.Language = Convert.ToInt32(temp.ToString());
                }
                else
                {
                    WritePrivateProfileString("SET", "BkLangusge", Convert.ToString(BookParmObj.Language), cfgpath);
                }
                i = GetPrivateProfileString("SET", "BkZpMode", "", temp, 256, cfgpath);
                if (i != 0)
                {
                    BookParmObj.ZpMode = Convert.ToInt32(temp.ToString());
                }
                else
                {
                    WritePrivateProfileString("SET", "BkZpMode", Convert.ToString(BookParmObj.ZpMode), cfgpath);
                }
                i = GetPrivateProfileString("SET", "BkOcrLangName", "", temp, 256, cfgpath);
                if (i != 0)
                {
                    BookParmObj.OcrLangName = temp.ToString();
                }
                else
                {
                    WritePrivateProfileString("SET", "BkOcrLangName", BookParmObj.OcrLangName, cfgpath);
                }
                i = GetPrivateProfileString("SET", "BkRgTxtDirect", "", temp, 256, cfgpath);
                if (i != 0)
                {
                    BookParmObj.RgTxtDirect = Convert.ToBoolean(temp.ToString());
                }
                else
                {
                    WritePrivateProfileString("SET", "BkRgTxtDirect", Convert.ToString(BookParmObj.RgTxtDirect), cfgpath);
                }
                //证件扫描
                i = GetPrivateProfileString("SET", "CtCutType", "", temp, 256, cfgpath);
                if (i != 0)
                {
                    CertParmObj.CutType = Convert.ToInt32(temp.ToString());
                }
                else
                {
                    WritePrivateProfileString("SET", "CtCutType", Convert.ToString(CertParmObj.CutType), cfgpath);
                }
                i = GetPrivateProfileString("SET", "CtFormat", "", temp, 256, cfgpath);
                if (i != 0)
                {
                    CertParmObj.Format = Convert.ToInt32(temp.ToString());
                }
                else
                {
                    WritePrivateProfileString("SET", "CtFormat", Convert.ToString(CertParmObj.Format), cfgpath);
                }
                i = GetPrivateProfileString("SET", "CtPrefix", "", temp, 256, cfgpath);
                if (i != 0)
                {
                    CertParmObj.Prefix = temp.ToString();
                }
                else
                {
                    WritePrivateProfileString("SET", "CtPrefix", CertParmObj.Prefix, cfgpath);
                }
                i = GetPrivateProfileString("SET", "CtColorMode", "", temp, 256, cfgpath);
                if (i != 0)
                {
                    CertParmObj.ColorMode = Convert.ToInt32(temp.ToString());
                }
                else
                {
                    WritePrivateProfileString("SET", "CtColorMode", Convert.ToString(CertParmObj.ColorMode), cfgpath);
                }
                i = GetPrivateProfileString("SET", "CtNameType", "", temp, 256, cfgpath);
                if (i != 0)
                {
                    CertParmObj.NameType = Convert.ToInt32(temp.ToString());
                }
                else
                {
                    WritePrivateProfileString("SET", "CtNameType", Convert.ToString(CertParmObj.NameType), cfgpath);
                }
                i = GetPrivateProfileString("SET", "CtDelBlackEdge", "", temp, 256, cfgpath);
                if (i != 0)
                {
                    CertParmObj.DelBlackEdge = Convert.ToBoolean(temp.ToString());
                }
                else
                {
                    WritePrivateProfileString("SET", "CtDelBlackEdge", Convert.ToString(CertParmObj.DelBlackEdge), cfgpath);
                }
                i = GetPrivateProfileString("SET", "CtExcelModel", "", temp, 256, cfgpath);
                if (i != 0)
                {
                    CertParmObj.ExcelModel = Convert.ToInt32(temp.ToString());
                }
                else
                {
                    WritePrivateProfileString("SET", "CtExcelModel", Convert.ToString(CertParmObj.ExcelModel), cfgpath);
                }
                //二维码识别
                i = GetPrivateProfileString("SET", "BarCutType", "", temp, 256, cfgpath);
                if (i != 0)
                {
                    BarQrParmObj.CutType = Convert.ToInt32(temp.ToString());
                }
                else
                {
                    WritePrivateProfileString("SET", "BarCutType", Convert.ToString(BarQrParmObj.CutType), cfgpath);
                }
                i = GetPrivateProfileString("SET", "BarFormat", "", temp, 256, cfgpath);
                if (i != 0)
                {
                    BarQrParmObj.Format = Convert.ToInt32(temp.ToString());
                }
                else
                {
                    WritePrivateProfileString("SET", "BarFormat", Convert.ToString(BarQrParmObj.Format), cfgpath);
                }
                i = GetPrivateProfileString("SET", "BarPrefix", "", temp, 256, cfgpath);
                if (i != 0)
                {
                    BarQrParmObj.Prefix = temp.ToString();
                }
                else
                {
                    WritePrivateProfileString("SET", "BarPrefix", BarQrParmObj.Prefix, cfgpath);
                }
                i = GetPrivateProfileString("SET", "BarScanMode", "", temp, 256, cfgpath);
                if (i != 0)
                {
                    BarQrParmObj.ScanMode = Convert.ToInt32(temp.ToString());
                }
                else
                {
                    WritePrivateProfileString("SET", "BarScanMode", Convert.ToString(BarQrParmObj.ScanMode), cfgpath);
                }
                i = GetPrivateProfileString("SET", "BarColorMode", "", temp, 256, cfgpath);
                if (i != 0)
                {
                    BarQrParmObj.ColorMode = Convert.ToInt32(temp.ToString());
                }
                else
                {
                    WritePrivateProfileString("SET", "BarColorMode", Convert.ToString(BarQrParmObj.ColorMode), cfgpath);
                }
                i = GetPrivateProfileString("SET", "BarNameType", "", temp, 256, cfgpath);
                if (i != 0)
                {
                    BarQrParmObj.NameType = Convert.ToInt32(temp.ToString());
                }
                else
                {
                    WritePrivateProfileString("SET", "BarNameType", Convert.ToString(BarQrParmObj.NameType), cfgpath);
                }
                //录像
                i = GetPrivateProfileString("SET", "RecSource", "", temp, 256, cfgpath);
                if (i != 0)
                {

                    RecordParmObj.RecSource = Convert.ToInt32(temp.ToString());
                }
                else
                {
                    WritePrivateProfileString("SET", "RecSource", Convert.ToString(RecordParmObj.RecSource), cfgpath);
                }
                i = GetPrivateProfileString("SET", "RecFormat", "", temp, 256, cfgpath);
                if (i != 0)
                {
                    RecordParmObj.RecFormat = Convert.ToInt32(temp.ToString());
                }
                else
                {
                    WritePrivateProfileString("SET", "RecFormat", Convert.ToString(RecordParmObj.RecFormat), cfgpath);
                }
                i = GetPrivateProfileString("SET", "RecPrefix", "", temp, 256, cfgpath);
                if (i != 0)
                {
                    RecordParmObj.Prefix = temp.ToString();
                }
                else
                {
                    WritePrivateProfileString("SET", "RecPrefix", RecordParmObj.Prefix, cfgpath);
                }
                i = GetPrivateProfileString("SET", "RecFps", "", temp, 256, cfgpath);
                if (i != 0)
                {
                    RecordParmObj.RecFps = Convert.ToInt32(temp.ToString());
                }
                else
                {
                    WritePrivateProfileString("SET", "RecFps", Convert.ToString(RecordParmObj.RecFps), cfgpath);
                }
                i = GetPrivateProfileString("SET", "RecNameType", "", temp, 256, cfgpath);
                if (i != 0)
                {
                    RecordParmObj.NameType = Convert.ToInt32(temp.ToString());
                }
                else
                {
                    WritePrivateProfileString("SET", "RecNameType", Convert.ToString(RecordParmObj.NameType), cfgpath);
                }
                //文件识别
                i = GetPrivateProfileString("SET", "OcrFormat", "", temp, 256, cfgpath);
                if (i != 0)
                {
                    OcrParmObj.Format = Convert.ToInt32(temp.ToString());
                }
                else
                {
                    WritePrivateProfileString("SET", "OcrFormat", Convert.ToString(OcrParmObj.Format), cfgpath);
                }
                i = GetPrivateProfileString("SET", "OcrOcrLangName", "", temp, 256, cfgpath);
                if (i != 0)
                {
                    OcrParmObj.OcrLangName = temp.ToString();
                }
                else
                {
                    WritePrivateProfileString("SET", "OcrOcrLangName", OcrParmObj.OcrLangName, cfgpath);
                }
                //合同
                i = GetPrivateProfileString("SET", "ContractCutType", "", temp, 256, cfgpath);
                if (i != 0)
                {
                    ContractParmObj.CutType = Convert.ToInt32(temp.ToString());
                }
                else
                {
                    WritePrivateProfileString("SET", "ContractCutType", Convert.ToString(ContractParmObj.CutType), cfgpath);
                }
                i = GetPrivateProfileString("SET", "ContractFormat", "", temp, 256, cfgpath);
                if (i != 0)
                {
                    ContractParmObj.Format = Convert.ToInt32(temp.ToString());
                }
                else
                {
                    WritePrivateProfileString("SET", "ContractFormat", Convert.ToString(ContractParmObj.Format), cfgpath);
                }
                i = GetPrivateProfileString("SET", "ContractPrefix", "", temp, 256, cfgpath);
                if (i != 0)
                {
                    ContractParmObj.Prefix = temp.ToString();
                }
                else
                {
                    WritePrivateProfileString("SET", "ContractPrefix", ContractParmObj.Prefix, cfgpath);
                }
                i = GetPrivateProfileString("SET", "ContractColorMode", "", temp, 256, cfgpath);
                if (i != 0)
                {
                    ContractParmObj.ColorMode = Convert.ToInt32(temp.ToString());
                }
                else
                {
                    WritePrivateProfileString("SET", "ContractColorMode", Convert.ToString(ContractParmObj.ColorMode), cfgpath);
                }
                i = GetPrivateProfileString("SET", "ContractNameType", "", temp, 256, cfgpath);
                if (i != 0)
                {
                    ContractParmObj.NameType = Convert.ToInt32(temp.ToString());
                }
                else
                {
                    WritePrivateProfileString("SET", "ContractNameType", Convert.ToString(ContractParmObj.NameType), cfgpath);
                }
                //Video
                i = GetPrivateProfileString("SET", "Bright", "", temp, 256, cfgpath);
                if (i != 0)
                {
                    // These camera values are only stored in MainCamObj; nothing in this method
                    // sends them to the device.
                    CameraHelp.MainCamObj.Bright = Convert.ToInt32(temp.ToString());
                }
                else
                {
                    WritePrivateProfileString("SET", "Bright", Convert.ToString(CameraHelp.MainCamObj.Bright), cfgpath);
                }
                i = GetPrivateProfileString("SET", "Contrast", "", temp, 256, cfgpath);
                if (i != 0)
                {
                    CameraHelp.MainCamObj.Contrast = Convert.ToInt32(temp.ToString());
                }
                else
                {
                    WritePrivateProfileString("SET", "Contrast", Convert.ToString(CameraHelp.MainCamObj.Contrast), cfgpath);
                }
                i = GetPrivateProfileString("SET", "Exposure", "", temp, 256, cfgpath);
                if (i != 0)
                {
                    CameraHelp.MainCamObj.Exposure = Convert.ToInt32(temp.ToString());
                }
                else
                {
                    WritePrivateProfileString("SET", "Exposure", Convert.ToString(CameraHelp.MainCamObj.Exposure), cfgpath);
                }
                i = GetPrivateProfileString("SET", "IsAutoExp", "", temp, 256, cfgpath);
                if (i != 0)
                {
                    CameraHelp.MainCamObj.IsAutoExp = Convert.ToInt32(temp.ToString());
                }
                else
                {
                    WritePrivateProfileString("SET", "IsAutoExp", Convert.ToString(CameraHelp.MainCamObj.IsAutoExp), cfgpath);
                }
                i = GetPrivateProfileString("SET", "Hun", "", temp, 256, cfgpath);
                if (i != 0)
                {
                    CameraHelp.MainCamObj.Hun = Convert.ToInt32(temp.ToString());
                }
                else
                {
                    WritePrivateProfileString("SET", "Hun", Convert.ToString(CameraHelp.MainCamObj.Hun), cfgpath);
                }
                i = GetPrivateProfileString("SET", "Saturation", "", temp, 256, cfgpath);
                if (i != 0)
                {
                    CameraHelp.MainCamObj.Saturation = Convert.ToInt32(temp.ToString());
                }
                else
                {
                    WritePrivateProfileString("SET", "Saturation", Convert.ToString(CameraHelp.MainCamObj.Saturation), cfgpath);
                }
                i = GetPrivateProfileString("SET", "Sharpness", "", temp, 256, cfgpath);
                if (i != 0)
                {
                    CameraHelp.MainCamObj.Sharpness = Convert.ToInt32(temp.ToString());
                }
                else
                {
                    WritePrivateProfileString("SET", "Sharpness", Convert.ToString(CameraHelp.MainCamObj.Sharpness), cfgpath);
                }
                i = GetPrivateProfileString("SET", "Gamma", "", temp, 256, cfgpath);
                if (i != 0)
                {
                    CameraHelp.MainCamObj.Gamma = Convert.ToInt32(temp.ToString());
                }
                else
                {
                    WritePrivateProfileString("SET", "Gamma", Convert.ToString(CameraHelp.MainCamObj.Gamma), cfgpath);
                }
                i = GetPrivateProfileString("SET", "BacklightCs", "", temp, 256, cfgpath);
                if (i != 0)
                {
                    CameraHelp.MainCamObj.BacklightCs = Convert.ToInt32(temp.ToString());
                }
                else
                {
                    WritePrivateProfileString("SET", "BacklightCs", Convert.ToString(CameraHelp.MainCamObj.BacklightCs), cfgpath);
                }
                i = GetPrivateProfileString("SET", "Gain", "", temp, 256, cfgpath);
                if (i != 0)
                {
                    CameraHelp.MainCamObj.Gain = Convert.ToInt32(temp.ToString());
                }
                else
                {
                    WritePrivateProfileString("SET", "Gain", Convert.ToString(CameraHelp.MainCamObj.Gain), cfgpath);
                }
                i = GetPrivateProfileString("SET", "IsAutoBalance", "", temp, 256, cfgpath);
                if (i != 0)
                {
                    CameraHelp.MainCamObj.IsAutoBalance = Convert.ToInt32(temp.ToString());
                }
                else
                {
                    WritePrivateProfileString("SET", "IsAutoBalance", Convert.ToString(CameraHelp.MainCamObj.IsAutoBalance), cfgpath);
                }
                i = GetPrivateProfileString("SET", "Balance", "", temp, 256, cfgpath);
                if (i != 0)
                {
                    CameraHelp.MainCamObj.Balance = Convert.ToInt32(temp.ToString());
                }
                else
                {
                    WritePrivateProfileString("SET", "Balance", Convert.ToString(CameraHelp.MainCamObj.Balance), cfgpath);
                }
                //WaterMark
                i = GetPrivateProfileString("SET", "IsAddMark", "", temp, 256, cfgpath);
                if (i != 0)
                {
                    WaterMarkObj.IsAdd = Convert.ToInt32(temp.ToString());
                }
                else
                {
                    WritePrivateProfileString("SET", "IsAddMark", Convert.ToString(WaterMarkObj.IsAdd), cfgpath);
                }
                i = GetPrivateProfileString("SET", "IsAddTime", "", temp, 256, cfgpath);
                if (i != 0)
                {
                    WaterMarkObj.IsAddTime = Convert.ToInt32(temp.ToString());
                }
                else
                {
                    WritePrivateProfileString("SET", "IsAddTime", Convert.ToString(WaterMarkObj.IsAddTime), cfgpath);
                }
                i = GetPrivateProfileString("SET", "MarkContent", "", temp, 256, cfgpath);
                if (i != 0)
                {
                    WaterMarkObj.MarkContent = temp.ToString();
                }
                else
                {
                    WritePrivateProfileString("SET", "MarkContent", WaterMarkObj.MarkContent, cfgpath);
                }
                i = GetPrivateProfileString("SET", "MarkFont", "", temp, 256, cfgpath);
                if (i != 0)
                {
                    WaterMarkObj.MarkFont = temp.ToString();
                }
                else
                {
                    WritePrivateProfileString("SET", "MarkFont", WaterMarkObj.MarkFont, cfgpath);
                }
                i = GetPrivateProfileString("SET", "MarkSize", "", temp, 256, cfgpath);
                if (i != 0)
                {
                    WaterMarkObj.MarkSize = Convert.ToInt32(temp.ToString());
                }
                else
                {
                    WritePrivateProfileString("SET", "MarkSize", Convert.ToString(WaterMarkObj.MarkSize), cfgpath);
                }
                i = GetPrivateProfileString("SET", "MarkTrans", "", temp, 256, cfgpath);
                if (i != 0)
                {
                    WaterMarkObj.MarkTrans = Convert.ToInt32(temp.ToString());
                }
                else
                {
                    WritePrivateProfileString("SET", "MarkTrans", Convert.ToString(WaterMarkObj.MarkTrans), cfgpath);
                }
                i = GetPrivateProfileString("SET", "MarkFontType", "", temp, 256, cfgpath);
                if (i != 0)
                {
                    WaterMarkObj.MarkFontType = Convert.ToInt32(temp.ToString());
                }
                else
                {
                    WritePrivateProfileString("SET", "MarkFontType", Convert.ToString(WaterMarkObj.MarkFontType), cfgpath);
                }
                i = GetPrivateProfileString("SET", "MarkColor", "", temp, 256, cfgpath);
                if (i != 0)
                {
                    WaterMarkObj.MarkColor = Convert.ToInt32(temp.ToString());
                }
                else
                {
                    WritePrivateProfileString("SET", "MarkColor", Convert.ToString(WaterMarkObj.MarkColor), cfgpath);
                }
                i = GetPrivateProfileString("SET", "MarkXoffset", "", temp, 256, cfgpath);
                if (i != 0)
                {
                    WaterMarkObj.MarkXoffset = Convert.ToInt32(temp.ToString());
                }
                else
                {
                    WritePrivateProfileString("SET", "MarkXoffset", Convert.ToString(WaterMarkObj.MarkXoffset), cfgpath);
                }
                i = GetPrivateProfileString("SET", "MarkYoffset", "", temp, 256, cfgpath);
                if (i != 0)
                {
                    WaterMarkObj.MarkYoffset = Convert.ToInt32(temp.ToString());
                }
                else
                {
                    WritePrivateProfileString("SET", "MarkYoffset", Convert.ToString(WaterMarkObj.MarkYoffset), cfgpath);
                }
            }
            catch (Exception)
            {
                // Recovery after a bad value: only the language is read again, then
                // WriteConfigPramas rewrites the whole file from memory. Keys read before the
                // failure keep their file values, the rest take the in-memory values, and the bad
                // entry is overwritten. If Langusge itself is the bad value, this read throws
                // again and leaves the method.
                int i;
                StringBuilder temp = new StringBuilder(1024);
                i = GetPrivateProfileString("SET", "Langusge", "", temp, 256, cfgpath);
                if (i != 0)
                {
                    pLangusge = Convert.ToInt32(temp.ToString());
                }
                else
                {
                    WritePrivateProfileString("SET", "Langusge", Convert.ToString(pLangusge), cfgpath);
                }
                CfgHandle.WriteConfigPramas();
            }
        }

        //检查配置文件是否存在，不存在则创建默认的配置文件，存在则读取系统参数
        public static void ConfigPramasInit()
        {
            try
            {
                // The default image folder is Images at the root of the second logical drive, or
                // of the only drive when there is just one: with C:\ and D:\ it is D:\Images, with
                // TempImages inside. If creating it fails, CommonDocuments and then
                // LocalApplicationData are tried; the last fallback is not guarded.
                string driveselc = "C:\\";
                string[] driveArr = System.Environment.GetLogicalDrives();
                if (driveArr.Length > 0)
                {
                    driveselc = driveArr[0];
                    if (driveArr.Length > 1)
                    {
                        driveselc = driveArr[1];
                    }
                    FolderPath = driveselc + "Images";
                    TempFolderPath = FolderPath + "\\TempImages";
                    if (!Directory.Exists(FolderPath))
                    {
                        Directory.CreateDirectory(FolderPath);
                    }
                    if (!Directory.Exists(TempFolderPath))
                    {
                        Directory.CreateDirectory(TempFolderPath);
                    }
                }
            }
            catch (Exception)
            {
                try
                {
                    FolderPath = Environment.GetFolderPath(System.Environment.SpecialFolder.CommonDocuments) + "\\Images";
                    TempFolderPath = FolderPath + "\\TempImages";
                    if (!Directory.Exists(FolderPath))
                    {
                        Directory.CreateDirectory(FolderPath);
                    }
                    if (!Directory.Exists(TempFolderPath))
                    {
                        Directory.CreateDirectory(TempFolderPath);
                    }
                }
                catch (Exception)
                {
                    FolderPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\Images";
                    TempFolderPath = FolderPath + "\\TempImages";
                    if (!Directory.Exists(FolderPath))
                    {
                        Directory.CreateDirectory(FolderPath);
                    }
                    if (!Directory.Exists(TempFolderPath))
                    {
                        Directory.CreateDirectory(TempFolderPath);
                    }
                }
            }
            
            // A missing ini file is created from the current values, including the folder just
            // chosen. An existing one is read and may replace that folder. FolderPath is then
            // created if needed. Only IOException is caught, so other errors reach the caller.
            string cfgpath = Environment.GetFolderPath(Environment.SpecialFolder.CommonDocuments) + "\\JALDEFEN.ini";
            try
            {
                if (!System.IO.File.Exists(cfgpath))
                {
                    WriteConfigPramas();
                }
                else
                {

                    ReadConfigPramas(cfgpath);
                }
                if (!Directory.Exists(FolderPath))
                {
                    Directory.CreateDirectory(FolderPath);
                }
            }
            catch (IOException)
            {

            }

        }

        //检查指定视频设备
        public static void CheckAppointFunDevice(MainWindow WIN)
        {
            // Only device index 0 is checked. A listed device shows the contract button, plus the
            // contract view when it is current. Any other device hides both and, when at least one
            // camera is present, switches to the document module whatever module was current.
            if (IsAppointFunDevice(0))
            {
                WIN.ContractBt.Visibility = Visibility.Visible;
                if (iModuleType == 11)
                {
                    WIN.ContractMod.Visibility = Visibility.Visible;
                }
            }
            else
            {
                WIN.ContractBt.Visibility = Visibility.Collapsed;
                WIN.ContractMod.Visibility = Visibility.Collapsed;
                if (CameraHelp.GetDeviceCount() > 0)
                {
                    iModuleType = 1;
                    WIN.DocumentBt_Click(null, null);
                }
            }
        }

        //初始化模块控制参数
        public static void SetControlValueInit(MainWindow WIN)
        {
            // Opens the stored module by calling its button handler with null sender and
            // arguments. Numbers without a branch, such as 3, 4, 7 and 9, open nothing here. The
            // contract module opens only for pLangusge 0 to 2, OCR only when loadOcr is true, and
            // an exception while opening OCR falls back to the document module.
            if (iModuleType == 0)
            {
                WIN.ShootBt_Click(null, null);
            }
            else if (iModuleType == 1)
            {
                WIN.DocumentBt_Click(null, null);
            }
            else if (iModuleType == 2)
            {
                WIN.BookBt_Click(null, null);
            }
            else if (iModuleType == 5)
            {
                WIN.CertBt_Click(null, null);
            }
            else if (iModuleType == 6)
            {
                WIN.RecordBt_Click(null, null);
            }
            else if (iModuleType == 8)
            {
                WIN.BarQrBt_Click(null, null);
            }
            else if (iModuleType == 11)
            {
                if (pLangusge > 2)
                {
                    iModuleType = 1;
                    WIN.DocumentBt_Click(null, null);
                }
                else
                {
                    WIN.ContractBt_Click(null, null);
                }
            }
            else if (iModuleType == 10)
            {
                try
                {
                    if (loadOcr)
                    {
                        WIN.OcrBt_Click(null, null);
                    }
                    else
                    {
                        iModuleType = 1;
                        WIN.DocumentBt_Click(null, null);
                    }
                   
                }
                catch (Exception)
                {
                    iModuleType = 1;
                    WIN.DocumentBt_Click(null, null);
                }
            }
            // Restores the saved merge direction into the matching radio button.
            if (mergeXYDir)
            {
                WIN.XDireRd.IsChecked = true;
            }
            else
            {
                WIN.YDireRd.IsChecked = true;
            }
            // CheckAppointFunDevice can still override the module chosen above.
            CheckAppointFunDevice(WIN);

            // When the name label reads JALDEFEN, modules above 7, such as bar/QR, OCR and
            // contract, are replaced by the document module.
            if (WIN.SoftNameLabel.Text == "JALDEFEN" && iModuleType>7)
            {
                iModuleType = 1;
                WIN.DocumentBt_Click(null, null);
            }

            //处理不同语言版本的问题
            if (pLangusge != 0)
            {
                //去掉影像输出选项
                if (WIN.CertMod.FormatCbBox.Items.Count == 4)
                {
                    // From four items, removing index 2 twice drops the original third and fourth
                    // and keeps the first two. The count checks stop a second call from removing
                    // more.
                    WIN.CertMod.FormatCbBox.Items.RemoveAt(2);
                    if (WIN.CertMod.FormatCbBox.Items.Count == 3)
                    {
                        WIN.CertMod.FormatCbBox.Items.RemoveAt(2);
                    }
                }
                //去掉方便阅读选项
                if (WIN.CertMod.NameTypeCbBox.Items.Count == 3)
                {
                    // Only the third name-type item goes, and only while exactly three are
                    // present.
                    WIN.CertMod.NameTypeCbBox.Items.RemoveAt(2);
                }
            }
            WIN.HelpBt.Visibility = Visibility.Collapsed;

            //设置jpg图像质量
            CameraHelp.SetJpgQuality(0, CfgHandle.JpgQuality);

            //设置水印
            CfgHandle.SetMarkValue(WIN);

        }

        //引擎加载失败的处理
        public static void OcrLoadFailToDoUi(MainWindow WIN)
        {
            // A null engineLoader means no OCR engine. The language controls are hidden, and the
            // last four items of the book and document format boxes are removed, which expects
            // those boxes to still end with their OCR entries; another call would remove four
            // more. A stored Format index past the shortened list resets to 0. Errors, such as too
            // few items, are ignored.
            try
            {
                if (OcrHelp.engineLoader == null)
                {
                    //book
                    WIN.BooktMod.LabelLang.Visibility = Visibility.Collapsed;
                    WIN.BooktMod.LanguageCbBox.Visibility = Visibility.Collapsed;

                    int ocritemnum = 4;
                    for (int n = 0; n < ocritemnum; n++)
                    {
                        WIN.BooktMod.FormatCbBox.Items.RemoveAt(WIN.BooktMod.FormatCbBox.Items.Count - 1);
                    }
                    if (BookParmObj.Format >= WIN.BooktMod.FormatCbBox.Items.Count)
                    {
                        BookParmObj.Format = 0;
                        WIN.BooktMod.FormatCbBox.SelectedIndex = 0;
                    }
                    //document
                    WIN.DocumentMod.LabelLang.Visibility = Visibility.Collapsed;
                    WIN.DocumentMod.LanguageCbBox.Visibility = Visibility.Collapsed;

                    for (int n = 0; n < ocritemnum; n++)
                    {
                        WIN.DocumentMod.FormatCbBox.Items.RemoveAt(WIN.DocumentMod.FormatCbBox.Items.Count - 1);
                    }
                    if (DocumentParmObj.Format >= WIN.DocumentMod.FormatCbBox.Items.Count)
                    {
                        DocumentParmObj.Format = 0;
                        WIN.DocumentMod.FormatCbBox.SelectedIndex = 0;
                    }
                    WIN.OcrBt.Visibility = Visibility.Collapsed;
                }
                else
                {
                    // With an engine loaded, the convert-to-text, Word and Excel menu items are
                    // shown instead.
                    WIN.Menu_ConvertText.Visibility = Visibility.Visible;
                    WIN.Menu_ConvertWord.Visibility = Visibility.Visible;
                    WIN.Menu_ConvertExcel.Visibility = Visibility.Visible;
                }
            }
            catch (Exception)
            {

                
            }
        }

        //设置水印
        public static void SetMarkValue(MainWindow WIN)
        {
            CameraHelp.SetJpgQuality(0, JpgQuality);
            CameraHelp.SetJpgQuality(1, JpgQuality);
            // The content and font name are turned into bytes with Encoding.Default before being
            // passed on.
            byte[] markContent = Encoding.Default.GetBytes(WaterMarkObj.MarkContent);
            byte[] markFont = Encoding.Default.GetBytes(WaterMarkObj.MarkFont);
            //水印颜色：红、绿、蓝、青、橙、黄、黑、白
            int[] colorTable = new int[] { 0xFF0000, 0x00FF00, 0x0000FF, 0x00FFFF, 0xFF8000, 0xFFFF00, 0x000000, 0xFFFFFF };
            // A MarkColor outside 0 to 7 falls back to the first table entry: MarkColor 2 sends
            // 0x0000FF, and 9 sends 0xFF0000.
            int markColor = colorTable[0];
            if (WaterMarkObj.MarkColor >= 0 && WaterMarkObj.MarkColor < colorTable.Length)
            {
                markColor = colorTable[WaterMarkObj.MarkColor];
            }
            // With no device selected (index -1), the watermark goes to device 0.
            int devnum = WIN.DevNameCbBox.SelectedIndex;
            if (devnum < 0)
            {
                devnum = 0;
            }
            CameraHelp.SetMark(devnum, WaterMarkObj.IsAdd, 0, markContent, WaterMarkObj.MarkFontType, markFont, markColor, WaterMarkObj.MarkSize, WaterMarkObj.MarkTrans, WaterMarkObj.MarkXoffset, WaterMarkObj.MarkYoffset, WaterMarkObj.IsAddTime);
        }

        //通过JPG的路径，添加序号，重命名
        public static string NewRenamePath(MainWindow WIN, string filepath, string namestr)
        {
            string newnamejpg = "";
            try
            {
                // The new path keeps the old directory and the last four characters as the
                // extension: C:\Img\Pic_0001.jpg with namestr Doc_7 gives C:\Img\Doc_7.jpg. This
                // expects a three-letter extension with its dot.
                int xx = filepath.LastIndexOf("\\");
                string jpgroad = filepath.Substring(0, xx + 1);
                string jpgformat = filepath.Substring(filepath.Length - 4, 4);
                newnamejpg = jpgroad + namestr + jpgformat;
                // A rename to the same path, ignoring case, returns early; otherwise the file
                // would be deleted below as its own target.
                if (string.Equals(newnamejpg, filepath, StringComparison.OrdinalIgnoreCase))
                {
                    return filepath;
                }
                // An existing target file is deleted, and the first preview item showing that path
                // is removed, so the list keeps no entry for the replaced file.
                if (File.Exists(newnamejpg))
                {
                    File.Delete(newnamejpg);
                }
                PreviewItem tmpitem;
                for (int n = 0; n < WIN.PreviewImgList.Items.Count; n++)
                {
                    tmpitem = (PreviewItem)WIN.PreviewImgList.Items[n];
                    if (tmpitem.FilePath == newnamejpg)
                    {
                        WIN.PreviewImgList.Items.Remove(tmpitem);
                        break;
                    }
                }
                // MoveTo throws if filepath is missing or the target cannot be written, and the
                // catch then returns the old path.
                FileInfo fi = new FileInfo(filepath);
                fi.MoveTo(newnamejpg);

            }
            catch (Exception)
            {
                // On any failure the original path comes back, so a caller can compare the result
                // with filepath to tell whether the rename happened.
                return filepath;
            }
            return newnamejpg;
        }
        //创建图片的缩略图，实时根据路径生成图片资源
        public static ImageSource CreateImageSourceThumbnia(string fileName, double width, double height, int rotateAngle)
        {
            BitmapSource bitmapImage = null;
            try
            {
                // File types are told apart by the last three or four characters, matched
                // case-sensitively, and get a fixed icon. The four-character tests catch docx and
                // xlsx. A name shorter than four characters can throw on these tests and return
                // null.
                if (fileName.Substring(fileName.Length - 3, 3) == "pdf")
                {
                    // Relative URIs resolve against the application, so these icons must be
                    // present under Images.
                    bitmapImage = new BitmapImage(new Uri("Images\\PdfLogo.png", UriKind.Relative));
                }
                else if (fileName.Substring(fileName.Length - 3, 3) == "doc" || fileName.Substring(fileName.Length - 4, 4) == "docx")
                {
                    bitmapImage = new BitmapImage(new Uri("Images\\word.png", UriKind.Relative));
                }
                else if (fileName.Substring(fileName.Length - 3, 3) == "xls" || fileName.Substring(fileName.Length - 4, 4) == "xlsx" || fileName.Substring(fileName.Length - 3, 3) == "csv")
                {
                    bitmapImage = new BitmapImage(new Uri("Images\\excel.png", UriKind.Relative));
                }
                else if (fileName.Substring(fileName.Length - 3, 3) == "txt")
                {
                    bitmapImage = new BitmapImage(new Uri("Images\\txt.png", UriKind.Relative));
                }
                else if (fileName.Substring(fileName.Length - 3, 3) == "mp4" || fileName.Substring(fileName.Length - 3, 3) == "wmv" || fileName.Substring(fileName.Length - 3, 3) == "avi")
                {
                    bitmapImage = new BitmapImage(new Uri("Images\\video.png", UriKind.Relative));
                }
                else
                {
                    if (!File.Exists(fileName))
                    {
                        return null;
                    }
                    // The file is copied into memory and closed before decoding. The decoded image
                    // keeps depending on its stream, and the Save calls below can still overwrite
                    // the file.
                    using (Stream sourceImage = File.Open(fileName, FileMode.Open))
                    {
                        MemoryStream memImage = new MemoryStream();
                        sourceImage.CopyTo(memImage);
                        sourceImage.Close();
                        System.Drawing.Image imgsg = System.Drawing.Image.FromStream(memImage);
                        // The thumbnail only shrinks and keeps its aspect ratio: 4000×3000 into
                        // 200×150 gives scale 0.05 and 200×150, while 100×80 stays 100×80.
                        double wscale = width / imgsg.Width;
                        double hscale = height / imgsg.Height;
                        float scale = (float)Math.Min(wscale, hscale);
                        int nwidth = imgsg.Width;
                        int nheight = imgsg.Height;
                        if (scale < 1.0F)
                        {
                            nwidth = (int)Math.Round(imgsg.Width * scale);
                            nheight = (int)Math.Round(imgsg.Height * scale);
                        }
                        Bitmap imgb = new Bitmap(imgsg, nwidth, nheight);
                        // rotateAngle 1 turns the thumbnail 270° clockwise, a quarter turn left,
                        // and 2 turns it 90° clockwise. Other values leave it unturned.
                        if (rotateAngle == 1)
                        {
                            imgb.RotateFlip(System.Drawing.RotateFlipType.Rotate270FlipNone);
                        }
                        if (rotateAngle == 2)
                        {
                            imgb.RotateFlip(System.Drawing.RotateFlipType.Rotate90FlipNone);
                        }
                        IntPtr img = imgb.GetHbitmap();
                        bitmapImage = Imaging.CreateBitmapSourceFromHBitmap(img, IntPtr.Zero, Int32Rect.Empty,BitmapSizeOptions.FromEmptyOptions());
                        // The full-size image gets the same turn and is saved over fileName, so
                        // the file on disk matches the thumbnail. With no turn the file is not
                        // written.
                        if (rotateAngle == 1)
                        {
                            imgsg.RotateFlip(System.Drawing.RotateFlipType.Rotate270FlipNone);
                            imgsg.Save(fileName);
                        }
                        else if (rotateAngle == 2)
                        {
                            imgsg.RotateFlip(System.Drawing.RotateFlipType.Rotate90FlipNone);
                            imgsg.Save(fileName);
                        }
                        // Freezing makes the source read-only and usable from other threads. The
                        // HBITMAP from GetHbitmap is a separate GDI object, so it is deleted once
                        // CreateBitmapSourceFromHBitmap has copied it.
                        bitmapImage.Freeze();
                        CfgHandle.DeleteObject(img);
                        imgsg.Dispose();
                        imgb.Dispose();
                    }
                }
            }
            catch (Exception)
            {
                // A decode error, a locked file or any other exception returns null instead of a
                // thumbnail.
                return null;
            }
            return bitmapImage;
        }

        /// <summary>
        /// Decodes the image in stream into a Bitmap of its own, so it stays usable after the
        /// stream is closed.
        /// </summary>
        public static Bitmap CopyImageFromStream(Stream stream)
        {
            // The decoded Image is disposed on return; the caller owns the new Bitmap and must
            // dispose it.
            using (System.Drawing.Image image = System.Drawing.Image.FromStream(stream))
            {
                return new Bitmap(image);
            }
        }

        public static void CompressImageFile(string filepath)
        {
            // A missing file is skipped. Other errors are not caught and reach the caller.
            if (!File.Exists(filepath))
            {
                return;
            }
            using (Stream sourceImage = File.Open(filepath, FileMode.Open))
            {
                // The file is read into memory and closed first, so the downscaled image can be
                // saved back over the same path.
                MemoryStream memImage = new MemoryStream();
                sourceImage.CopyTo(memImage);
                sourceImage.Close();
                System.Drawing.Image imgsg = System.Drawing.Image.FromStream(memImage);
                // The threshold 6015168 equals 2832 × 2124, the box large images are fitted into
                // with their aspect ratio kept. 4000×3000 becomes 2832×2124, while 6000×1000
                // (6,000,000 pixels) stays untouched despite its width.
                if (imgsg.Width * imgsg.Height > 6015168)
                {
                    double wscale = 2832.0 / imgsg.Width;
                    double hscale = 2124.0 / imgsg.Height;
                    float scale = (float)Math.Min(wscale, hscale);
                    int nwidth = imgsg.Width;
                    int nheight = imgsg.Height;
                    // Any image over the threshold is wider than 2832 or taller than 2124, so the
                    // scale is below 1 whenever this branch runs.
                    if (scale < 1.0F)
                    {
                        nwidth = (int)Math.Round(imgsg.Width * scale);
                        nheight = (int)Math.Round(imgsg.Height * scale);
                    }
                    Bitmap imgb = new Bitmap(imgsg, nwidth, nheight);
                    // The file is written in the same format it was read in.
                    imgb.Save(filepath, imgsg.RawFormat);
                    imgb.Dispose();
                }
                imgsg.Dispose();
            }
        }


        //打开图片并预览
        public static void OpenFileAndPreview(string path)
        {
            try
            {
                // The path is started as the process file with a normal window. Close releases
                // this Process object without ending the started program, and any failure to start
                // is ignored.
                Process p = new Process();
                p.StartInfo.FileName = path;
                p.StartInfo.WindowStyle = ProcessWindowStyle.Normal;
                p.Start();
                p.Close();
            }
            catch (Exception)
            {

            }
        }

        //计算序号
        public static void CalculateSuffix(int SuffixCount, int PreviousSuffixCount)
        {
            if (SuffixCount == 0 && PreviousSuffixCount == 0)
            {
                return;
            }
        }

        //补充序号位数
        public static string SuffixSupplyZero(int scount, int length)
        {
            // Pads with leading zeros to length digits: 42 with length 4 gives 0042. A number
            // above 10^length comes back as plain text, so 12345 stays 12345; numbers that already
            // have length digits or more are never padded either way.
            int limit = (int)Math.Pow(10, length);
            if (scount > limit)
            {
                return scount.ToString();
            }
            return scount.ToString().PadLeft(length, '0');
        }

        //播放拍照的声音
        public static void PlaySound()
        {
            if (!pShootVoice)
            {
                return;
            }
            //确保用的是主程序下目录的声音
            string wavpath = System.Windows.Forms.Application.StartupPath + "\\shoot.wav";
            // A missing shoot.wav plays nothing. SoundPlayer.Play plays asynchronously, so the
            // caller does not wait for the sound.
            if (File.Exists(wavpath))
            {
                SoundPlayer player = new SoundPlayer(wavpath);
                player.Play();
            }
        }



        //字符串去掉不支持的特殊字符
        public static string SpecialCode(string s)
        {
            // Backslashes go first, then every character in the bracket class, among them space,
            // tab, quotes, slash, asterisk and both colon widths. "Pic: A/B" becomes PicAB. The
            // result can be empty, which SaveNamePrefix replaces with Pic_.
            s = s.Replace("\\", "");
            s = System.Text.RegularExpressions.Regex.Replace(s, @"[\^ \*×~!/…<>|!??:：•`·；:;\""'\t]", "");
            return s;
        }

        //去掉替换为下划线
        public static string ReplaceSpecialCode(string s)
        {
            // Backslashes are still deleted, not replaced; every other matching character becomes
            // an underscore, so "a b:c" becomes a_b_c. This class also holds the full-width
            // exclamation mark.
            s = s.Replace("\\", "");
            s = System.Text.RegularExpressions.Regex.Replace(s, @"[\^ \*×~!/…<>|!！??:：•`·；:;\""'\t]", "_");
            return s;
        }

        //检查是否有特殊字符
        public static bool IsSpecialChar(string str)
        {
            // The class matches SpecialCode's except that tab is absent, and backslash is not
            // tested at all. A name holding only those characters passes here, even though
            // SpecialCode strips them.
            Regex r = new Regex(@"[\^ \*×~!/…<>|!??:：•`·；:;\""']");
            if (r.IsMatch(str))
            {
                return true;
            }
            return false;
        }

        // The settings object of the module that iModuleType names (comet's ModuleType numbering).
        public static int GetModule_ColorMode()
        {
            // The cast relies on iModuleType using ModuleType's numbering. A number with no case
            // here, such as the record module's, gives 0.
            switch ((Enums.ModuleType)iModuleType)
            {
                case Enums.ModuleType.Shoot: return ShootParmObj.ColorMode;
                case Enums.ModuleType.Document: return DocumentParmObj.ColorMode;
                case Enums.ModuleType.Book: return BookParmObj.ColorMode;
                case Enums.ModuleType.AiPic: return AiPicParmObj.ColorMode;
                case Enums.ModuleType.DocumentConvert: return DocumentCovertParmObj.ColorMode;
                case Enums.ModuleType.Cert: return CertParmObj.ColorMode;
                case Enums.ModuleType.Barcode: return BarQrParmObj.ColorMode;
                case Enums.ModuleType.OCRText: return OcrTextParmObj.ColorMode;
                case Enums.ModuleType.OCR: return OcrParmObj.ColorMode;
                case Enums.ModuleType.Contract: return ContractParmObj.ColorMode;
                case Enums.ModuleType.Invoice: return InvoiceParmObj.ColorMode;
            }
            return 0;
        }

        /// <summary>
        /// Same dispatch as GetModule_ColorMode, returning the flag as 1 or 0; modules without a
        /// case give 0.
        /// </summary>
        public static int GetModule_DelBlackEdge()
        {
            bool del = false;
            switch ((Enums.ModuleType)iModuleType)
            {
                case Enums.ModuleType.Shoot: del = ShootParmObj.DelBlackEdge; break;
                case Enums.ModuleType.Document: del = DocumentParmObj.DelBlackEdge; break;
                case Enums.ModuleType.Book: del = BookParmObj.DelBlackEdge; break;
                case Enums.ModuleType.AiPic: del = AiPicParmObj.DelBlackEdge; break;
                case Enums.ModuleType.DocumentConvert: del = DocumentCovertParmObj.DelBlackEdge; break;
                case Enums.ModuleType.Cert: del = CertParmObj.DelBlackEdge; break;
                case Enums.ModuleType.Barcode: del = BarQrParmObj.DelBlackEdge; break;
                case Enums.ModuleType.OCRText: del = OcrTextParmObj.DelBlackEdge; break;
                case Enums.ModuleType.OCR: del = OcrParmObj.DelBlackEdge; break;
                case Enums.ModuleType.Contract: del = ContractParmObj.DelBlackEdge; break;
                case Enums.ModuleType.Invoice: del = InvoiceParmObj.DelBlackEdge; break;
            }
            return del ? 1 : 0;
        }

        // The update button: ask the server whether a newer version is there, and if so start the updater.
        public static void RunUpdateChecker()
        {
            // IsCheckUpdate also answers true when its own check throws, so an error there still
            // starts the updater.
            if (IsCheckUpdate())
            {
                OcrHelp.StartUpdateProcess();
            }
        }

        // The log line the comet modules write (same log as WriteMessage).
        public static void WriteMessageToPC(string msg)
        {
            WriteMessage(msg);
        }

        //创建一个记录日志文件
        public static void WriteMessage(string msg)
        {
            try
            {
                // Appends to JALDEFEN.txt under LocalApplicationData: OpenOrCreate plus the seek
                // to the end keep earlier lines. The format's \n and WriteLine's own line end
                // leave a blank line after each message. Any failure is ignored.
                string logpath = Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData) + "\\JALDEFEN.txt";
                using (FileStream fs = new FileStream(logpath, FileMode.OpenOrCreate, FileAccess.Write))
                {
                    using (StreamWriter m_streamWriter = new StreamWriter(fs))
                    {
                        m_streamWriter.BaseStream.Seek(0, SeekOrigin.End);
                        m_streamWriter.WriteLine("{0}\n", msg, DateTime.Now);
                        m_streamWriter.Flush();
                    }
                }
            }
            catch (Exception)
            {

            }
        }

        //刷新Excel类型的缓存图片到列表末尾
        public static void UpdateExcelTxtFilePosition(MainWindow WIN, string filepath)
        {
            try
            {
                // Finds the first preview item whose FilePath equals filepath exactly, moves it to
                // the end of the list and scrolls to it. With an empty list or no match nothing
                // changes, and errors are ignored. Inserting at Count appends.
                if (WIN.PreviewImgList.Items.Count <= 0)
                {
                    return;
                }
                bool findnew = false;
                PreviewItem tmpitem = null;
                for (int n = 0; n < WIN.PreviewImgList.Items.Count; n++)
                {
                    tmpitem = (PreviewItem)WIN.PreviewImgList.Items[n];
                    if (filepath == tmpitem.FilePath)
                    {
                        findnew = true;
                        break;
                    }
                }
                if (findnew)
                {
                    WIN.PreviewImgList.Items.Remove(tmpitem);
                    int nnum = WIN.PreviewImgList.Items.Count;
                    WIN.PreviewImgList.Items.Insert(nnum, tmpitem);
                    WIN.PreviewImgList.ScrollIntoView(WIN.PreviewImgList.Items[WIN.PreviewImgList.Items.Count - 1]);
                }
            }
            catch (Exception)
            {

            }
        }

        //选择建立哪种类型的资源列表
        public static ResourceDictionary GetResourceDictionary(int LangType)
        {
            // Maps the language index to a XAML dictionary packed with the application. Indexes
            // outside 0 to 17 load English, and a load failure returns null.
            ResourceDictionary resDictionary = null;
            try
            {
                if (LangType == 0)//简体
                {
                    resDictionary = App.LoadComponent(new Uri("/Language/Lang_cn.xaml", UriKind.Relative)) as ResourceDictionary;

                }
                else if (LangType == 1)//繁体
                {
                    resDictionary = App.LoadComponent(new Uri("/Language/Lang_tw.xaml", UriKind.Relative)) as ResourceDictionary;
                }
                else if (LangType == 2)//english
                {
                    resDictionary = App.LoadComponent(new Uri("/Language/Lang_en.xaml", UriKind.Relative)) as ResourceDictionary;
                }
                else if (LangType == 3)//西班牙
                {
                    resDictionary = App.LoadComponent(new Uri("/Language/Lang_spain.xaml", UriKind.Relative)) as ResourceDictionary;
                }
                else if (LangType == 4)//德语
                {
                    resDictionary = App.LoadComponent(new Uri("/Language/Lang_german.xaml", UriKind.Relative)) as ResourceDictionary;
                }
                else if (LangType == 5)//葡萄牙语
                {
                    resDictionary = App.LoadComponent(new Uri("/Language/Lang_portuguese.xaml", UriKind.Relative)) as ResourceDictionary;
                }
                else if (LangType == 6)//俄罗斯
                {
                    resDictionary = App.LoadComponent(new Uri("/Language/Lang_russian.xaml", UriKind.Relative)) as ResourceDictionary;
                }
                else if (LangType == 7)//法语
                {
                    resDictionary = App.LoadComponent(new Uri("/Language/Lang_french.xaml", UriKind.Relative)) as ResourceDictionary;
                }
                else if (LangType == 8)//土耳其
                {
                    resDictionary = App.LoadComponent(new Uri("/Language/Lang_turkey.xaml", UriKind.Relative)) as ResourceDictionary;
                }
                else if (LangType == 9)//意大利语
                {
                    resDictionary = App.LoadComponent(new Uri("/Language/Lang_Italian.xaml", UriKind.Relative)) as ResourceDictionary;
                }
                else if (LangType == 10)//韩语
                {
                    resDictionary = App.LoadComponent(new Uri("/Language/Lang_Korean.xaml", UriKind.Relative)) as ResourceDictionary;
                }
                else if (LangType == 11)//阿拉伯语
                {
                    resDictionary = App.LoadComponent(new Uri("/Language/Lang_Arabic.xaml", UriKind.Relative)) as ResourceDictionary;
                }
                else if (LangType == 12)//马来语
                {
                    resDictionary = App.LoadComponent(new Uri("/Language/Lang_Malaysian.xaml", UriKind.Relative)) as ResourceDictionary;
                }
                else if (LangType == 13)//越南语
                {
                    resDictionary = App.LoadComponent(new Uri("/Language/Lang_Vietnamese.xaml", UriKind.Relative)) as ResourceDictionary;
                }
                else if (LangType == 14)//日语
                {
                    resDictionary = App.LoadComponent(new Uri("/Language/Lang_Japanese.xaml", UriKind.Relative)) as ResourceDictionary;
                }
                else if (LangType == 15)//泰国语
                {
                    resDictionary = App.LoadComponent(new Uri("/Language/Lang_Thai.xaml", UriKind.Relative)) as ResourceDictionary;
                }
                else if (LangType == 16)//乌克兰语
                {
                    resDictionary = App.LoadComponent(new Uri("/Language/Lang_Ukrainian.xaml", UriKind.Relative)) as ResourceDictionary;
                }
                else if (LangType == 17)//波兰语
                {
                    resDictionary = App.LoadComponent(new Uri("/Language/Lang_Poland.xaml", UriKind.Relative)) as ResourceDictionary;
                }
                else
                {
                    resDictionary = App.LoadComponent(new Uri("/Language/Lang_en.xaml", UriKind.Relative)) as ResourceDictionary;
                }
            }
            catch (Exception)
            {

            }
            return resDictionary;
        }

        //更改界面语言
        public static void SwitchFormLanguage(MainWindow WIN) 
        { 
            //选择创建资源
            ResourceDictionary resDictionary = GetResourceDictionary(pLangusge);

            //绑定资源到所有窗口
            if (resDictionary != null)
            {
                // The new dictionary replaces all merged dictionaries of the main window, and of
                // the video and other settings windows when they exist. A null dictionary leaves
                // every window as it was. Texts bound through SetResourceReference update to the
                // new language.
                if (WIN.Resources.MergedDictionaries.Count > 0)
                    WIN.Resources.MergedDictionaries.Clear();
                WIN.Resources.MergedDictionaries.Add(resDictionary);
                if (pVideoSetWindowHaveRun)
                {
                    if (WIN.mSetWindow.Resources.MergedDictionaries.Count > 0)
                        WIN.mSetWindow.Resources.MergedDictionaries.Clear();
                    WIN.mSetWindow.Resources.MergedDictionaries.Add(resDictionary);
                }
                if (pOtherSetWindowHaveRun)
                {
                    if (WIN.iOtherSetWindow.Resources.MergedDictionaries.Count > 0)
                        WIN.iOtherSetWindow.Resources.MergedDictionaries.Clear();
                    WIN.iOtherSetWindow.Resources.MergedDictionaries.Add(resDictionary);
                }
            }
        }

        //启动程序
        public static bool StartProcess(string runFilePath, params string[] args)
        {
            // Arguments are joined with single spaces and not quoted, so ("a b", "c") gives a b c
            // and the first argument arrives as two. Start failures throw to the caller; otherwise
            // the result is true.
            string arguments = "";
            foreach (string arg in args)
            {
                arguments += arg + " ";
            }
            arguments = arguments.Trim();
            Process proc = new Process();
            ProcessStartInfo psi = new ProcessStartInfo(runFilePath, arguments);
            proc.StartInfo = psi;
            proc.Start();
            return true;
        }

        //停止进程
        public static void KillProcess(string processName)
        {
            // Every process whose name contains processName, matched case-sensitively, is killed
            // and then waited for. Processes that cannot be killed or have already exited are
            // skipped.
            Process[] proc = Process.GetProcesses();
            for (int i = 0; i < proc.Length; i++)
            {
                if (proc[i].ProcessName.Contains(processName))
                {
                    try
                    {
                        proc[i].Kill();
                        proc[i].WaitForExit();
                    }
                    catch (System.ComponentModel.Win32Exception)
                    {
                        continue;
                    }
                    catch (InvalidOperationException)
                    {
                        continue;
                    }
                }
            }
        }


        //删除本地的设备列表文件
        public static void DeleteDeviceListFile()
        {
            try
            {
                // device_list.txt in the user's documents folder. A missing file or a failed
                // delete is ignored; IsCheckUpdate calls this on every path it takes.
                string deviceListFile = Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + "\\device_list.txt";
                if (File.Exists(deviceListFile))
                {
                    File.Delete(deviceListFile);
                }
            }
            catch (Exception)
            {

            }
        }


        //检查是否需要强制更新
        public static bool IsCheckUpdate()
        {
            try
            {
                // Records VersionStr under the key version on every call. CancleYes and
                // CancleVersion are created with False and 0.0 when missing. The stored
                // CancleVersion is handed to OssHelper.Oss_CheckHaveNewVersion, whose answer
                // becomes the result.
                string cfgpath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonDocuments) + "\\JALDEFEN.ini";
                string cancleVersion = "0.0";
                int i;
                StringBuilder temp = new StringBuilder(1024);

                WritePrivateProfileString("SET", "version", VersionStr, cfgpath);

                i = GetPrivateProfileString("SET", "CancleYes", "", temp, 256, cfgpath);
                if (i != 0)
                {
                    Convert.ToBoolean(temp.ToString());
                }
                else
                {
                    WritePrivateProfileString("SET", "CancleYes", Convert.ToString(false), cfgpath);
                }

                i = GetPrivateProfileString("SET", "CancleVersion", "", temp, 256, cfgpath);
                if (i != 0)
                {
                    cancleVersion = temp.ToString();
                }
                else
                {
                    WritePrivateProfileString("SET", "CancleVersion", "0.0", cfgpath);
                }

                //检查服务器上面的版本

                if (OssHelper.Oss_CheckHaveNewVersion(cancleVersion))
                {
                    DeleteDeviceListFile();
                    return true;
                }
                DeleteDeviceListFile();
                return false;
            }
            catch (Exception)
            {
                // Any exception during the check answers true, so RunUpdateChecker starts the
                // updater.
                DeleteDeviceListFile();
                return true;
            }
        }

        #endregion
    }
}
