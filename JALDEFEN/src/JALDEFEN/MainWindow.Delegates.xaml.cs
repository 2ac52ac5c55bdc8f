using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Drawing.Imaging;
using System.Media;
using System.Transactions;
using System.Windows.Threading;
using System.Windows.Ink;
using System.Windows.Interop;
using System.Security.Cryptography;
using Spire.Pdf;
using RisCaptureLib;
using Spire.Pdf.Exporting.XPS.Schema;
using System.Drawing.Printing;

namespace JALDEFEN
{
    /// <summary>
    /// One entry in a capture preview list; FilePath locates the captured file on disk, while
    /// SourceImage is only the displayed image.
    /// </summary>
    public class PreviewItem
    {
        public System.Windows.Media.ImageSource SourceImage { get; set; }
        /// <summary>
        /// Selection flag for batch actions on the preview list; it has no effect on the file
        /// itself.
        /// </summary>
        public bool IsSelect { get; set; } 
        public string FileName { get; set; }
        public String FilePath { get; set; }
        /// <summary>
        /// Kept as a string, so ordering by this value is textual rather than numeric unless
        /// callers pad it.
        /// </summary>
        public string Order { get; set; }
    }

    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : Window
    {
        #region
        /// <summary>
        /// 设备接口回调函数，用于检测设备USB热插拔
        /// </summary>
        /// <param name="in_out">USB热插拔状态，1:热插入，2:热拔出   3:间隔断开 </param>
        /// <param name="deviceType">设备类型, 0:拍摄仪，1：UPAN,2:SD卡   3:硬盘  4:其它</param>
        private delegate void UsbCheckProDelegate(int in_out, int deviceType);

        /// <summary>
        /// 拍照接口回调函数
        /// </summary>
        /// <param name="buf">拍照后图像流指针</param>
        /// <param name="format">压缩格式，1：jpeg</param>
        private delegate void StillShootProDelegate(IntPtr buf, int format);

        /// <summary>
        /// OCR回调函数，
        ///     中途调用是为了加载、保存，加载图像时直接调此函数即可显示编辑，
        ///     加载图像后经过调图片概要（EnhanceShot）时调此函数显示编辑。
        ///     中途保存图像结果时调用此函数标记已经保存过结果，以便加载则直接速编辑（不用再做分析EnhanceShot）。
        /// 完成OCR时调用是为了显示识别结果。   
        /// </summary>
        /// <param name="loadResult">true: 表加载的图片，中途保存的图，文件路径指向全彩图</param>
        /// <param name="isRecogFinish">识别完毕后回调此函数显示OCR信息</param>
        /// <param name="proValue">识别完毕后回调此函数其值为100</param>
        /// <param name="filepath">OCR结果对应的文件路径</param>
        private delegate void OcrDelegate(bool loadResult, bool isRecogFinish, int proValue, IntPtr filepath);

        /// <summary>
        /// 识别合成PDF进度回调函数
        /// </summary>
        /// <param name="path">生成中途的或完成后的路径</param>
        /// <param name="isOver">中途为false，完成后为true</param>
        private delegate void PdfProDelegate(string path, bool isOver);

        /// <summary>
        /// 录像接口回调函数
        /// </summary>
        /// <param name="pts">pts时间戳</param>
        private delegate void RecordProDelegate(int pts);

        /// <summary>
        /// 四裁图接口回调函数
        /// </summary>
        /// <param name="buf">切片之前整图图像流指针</param>
        private delegate void MultiCutProDelegate(IntPtr buf);

        /// <summary>
        /// 硬件按键命令回调
        /// </summary>
        /// <param name="cmd"></param>
        private delegate void HidDeviceCmdDelegate(int cmd);

        /// <summary>
        /// Parameterless delegate shape for marshalling work onto the UI thread from callback
        /// threads.
        /// </summary>
        private delegate void MyInvoke();

        /// <summary>
        /// The flag selects whether the file at filepath is shown; sw and sh carry the source width
        /// and height.
        /// </summary>
        private delegate void ShowToUIDelegate(string filepath, int sw, int sh, bool showflag);

        /// <summary>
        /// Raw frame callback: buf points at pixel data of w by h, valid only during the call.
        /// </summary>
        private delegate void VideoStreamProDelegate(IntPtr buf, int w, int h);

        private delegate void WiseCaptureProDelegate(int SteadyFlag, int SteadyCount, int cmpFrame);

        /// <summary>
        /// Left and right paths arrive as native string pointers and must be converted before the
        /// buffer is released.
        /// </summary>
        private delegate void ZhanpingProDelegate(int result, int bSingleDouble, IntPtr leftPath, IntPtr rightPath, int format);

        #endregion
    }
}
