/*
 * Holds one module's option values as plain get/set properties, each over its own private field,
 * with no checks or side effects. AiPicModule keeps its combo-box indices and file-name prefix in
 * such an object through CfgHandle.AiPicParmObj and reads them back when building paths and
 * reshaping the window. Values are stored as given, so range checks such as resetting a bad Format
 * are done by the callers.
 */
using System;

namespace comet.Object
{
    /// <summary>
    /// Mutable settings bag; any caller holding the instance can change a value, and every other
    /// reader sees the change at once.
    /// </summary>
    public class ModParmObj
    {
        /// <summary>
        /// SelectAllFlag is the only boolean that defaults to true; the other booleans default to
        /// false.
        /// </summary>
        private bool iSelectAllFlag = true;

        private int iCutType;
        private int iScanMode;
        private int iFormat;
        private int iColorMode;
        private int iNameType;
        private int iImageSource;
        private int iPageType;
        private int iRegion;
        private int iCertType;
        private int iLang;
        /// <summary>
        /// The string settings start as null, not empty, until something assigns them.
        /// </summary>
        private string iOcrLangName;
        private int iCardType;                          //证件卡类型
        private int iBillType;                          //票据类型
        private int iZpMode;

        private string iPrefixStr;
        private string iTiltStr;

        private int iRecSource;
        private int iRecFormat;
        /// <summary>
        /// RecFps starts at 1, while every other int setting starts at 0.
        /// </summary>
        private int iRecFps = 1;                        //每次点击的图片张数

        private bool iDelBlackEdge;                    //删除黑边
        private bool iRgTxtDirect;                     //文字方向自动识别

        private int iExcelModel;                        //excel类型
        private int iSelectType;                        //选人还是选区

        /// <summary>
        /// 识别语种
        /// </summary>
        public string OcrLangName { get => iOcrLangName; set => iOcrLangName = value; }

        /// <summary>
        /// 证件卡类型
        /// </summary>
        public int CardType { get => iCardType; set => iCardType = value; }
        /// <summary>
        /// 票据类型
        /// </summary>
        public int BillType { get => iBillType; set => iBillType = value; }
        /// <summary>
        /// Excel类型
        /// </summary>
        public int ExcelModel { get => iExcelModel; set => iExcelModel = value; }

        /// <summary>
        /// 删除黑边
        /// </summary>
        public bool DelBlackEdge { get => iDelBlackEdge; set => iDelBlackEdge = value; }

        /// <summary>
        /// 文字方向自动识别
        /// </summary>
        public bool RgTxtDirect { get => iRgTxtDirect; set => iRgTxtDirect = value; }

        /// <summary>
        /// Ocr模块-导出格式
        /// </summary>
        public int RecFormat { get => iRecFormat; set => iRecFormat = value; }

        /// <summary>
        /// Ocr模块-每次点击的图片张数
        /// </summary>
        public int RecFps { get => iRecFps; set => iRecFps = value; }

        /// <summary>
        /// Ocr模块-图片来源
        /// </summary>
        public int RecSource { get => iRecSource; set => iRecSource = value; }

        /// <summary>
        /// 证件类型，直接照
        /// </summary>
        public int ZpMode { get => iZpMode; set => iZpMode = value; }

        //得以裁剪：没有裁剪、自动裁剪、手动裁剪
        public int CutType
        {
            // AiPicModule treats 2 as manual cut, which starts the toolbar's cut action; any other
            // value hides the manual crop mark.
            set { iCutType = value; }
            get { return iCutType; }
        }

        //扫描模式：单次扫描、连续扫描
        public int ScanMode
        {
            set { iScanMode = value; }
            get { return iScanMode; }
        }

        //导出格式：.png、.jpg、.bmp、.tif、.pdf
        public int Format
        {
            // AiPicModule maps 0 to .jpg, 1 to .bmp and 2 to .png; 3 becomes .pdf for exports and
            // .jpg for captures. In multi-page mode, values outside 0 to 3 show the merge area
            // instead of the export button.
            set { iFormat = value; }
            get { return iFormat; }
        }

        //图像类型：彩色、灰度、二值化
        public int ColorMode
        {
            set { iColorMode = value; }
            get { return iColorMode; }
        }

        //依名称命名：前缀加数字、日期加时间、文件名
        public int NameType
        {
            // AiPicModule reads 0 as prefix plus zero-padded number, 1 as a timestamp and 2 as the
            // prefix alone, or a timestamp when the prefix is empty.
            set { iNameType = value; }
            get { return iNameType; }
        }

        //图像源：摄像头或本地
        public int ImageSource
        {
            // AiPicModule reads 0 as camera and 1 as local images.
            set { iImageSource = value; }
            get { return iImageSource; }
        }

        //图片格式：单张图片、多张
        public int PageType
        {
            // AiPicModule reads 0 as single page; any other value shows the photo panel and
            // disables upload.
            set { iPageType = value; }
            get { return iPageType; }
        }

        //证件区域：正面、反面
        public int Region
        {
            set { iRegion = value; }
            get { return iRegion; }
        }

        //证件类型：身份证、香港永久性居住证、香港回乡证
        public int CertType
        {
            set { iCertType = value; }
            get { return iCertType; }
        }

        //语言类型：汉语、英语
        public int Language
        {
            set { iLang = value; }
            get { return iLang; }
        }

        //条形码前缀
        public string Prefix
        {
            // AiPicModule uses this as the file-name prefix shown in PrefixTextBox.
            set { iPrefixStr = value; }
            get { return iPrefixStr; }
        }

        //条形码倾斜角
        public string Tilt
        {
            set { iTiltStr = value; }
            get { return iTiltStr; }
        }

        //全选标志
       public bool SelectAllFlag
        {
            set { iSelectAllFlag = value; }
            get { return iSelectAllFlag; }
        }

        /// <summary>
        /// 选区类型
        /// </summary>
        public int SelectType { get => iSelectType; set => iSelectType = value; }
    }
}
