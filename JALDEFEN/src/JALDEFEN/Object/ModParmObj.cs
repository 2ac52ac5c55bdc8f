/*
 * Holds one set of scan, output, OCR and recording settings as get/set properties over private
 * fields. No setter validates or converts, so the int settings keep whatever index is assigned,
 * and their meaning is fixed only by the code that reads them. Three fields have initializers
 * (iSelectAllFlag true, iRecFps 1, iRecFormat 0); the rest start at the type defaults, with the
 * strings null.
 */
using System;

namespace JALDEFEN.Object
{
    public class ModParmObj
    {
        private int iCutType;			    //裁剪模式
        private int iScanMode;			    //扫描模式
        private int iFormat;				//输出格式
        private int iColorMode;				//色彩模式
        private int iNameType;				//命名类型
        private int iPageType;				//页面类型
        /// <summary>
        /// Region is stored as an int like the other modes; the custom/four-edge choice in the
        /// comment is only a convention of the readers.
        /// </summary>
        private int iRegion;                //划定区域（自定义/四边）
        private int iCertType;				//证件类型
        private int iLang;                  //语言类型

        /// <summary>
        /// No initializer, so OcrLangName is null until assigned; a null name equals no non-null
        /// string it is compared against.
        /// </summary>
        private string  iOcrLangName;
        public string OcrLangName
        {
            get { return iOcrLangName; }
            set { iOcrLangName = value; }
        }

        /// <summary>
        /// Starts as true, so a new object reports all images selected until SelectAllFlag is set
        /// to false.
        /// </summary>
        private bool iSelectAllFlag = true; //是否选中所有图片
        private int iExcelModel; //excel的输出模式
        public int ExcelModel
        {
            get { return iExcelModel; }
            set { iExcelModel = value; }
        }
        private bool iDelBlackEdge;
        public bool DelBlackEdge
        {
            get { return iDelBlackEdge; }
            set { iDelBlackEdge = value; }
        }
        private bool iRgTxtDirect;
        public bool RgTxtDirect
        {
            get { return iRgTxtDirect; }
            set { iRgTxtDirect = value; }
        }
        private bool iReverseorder;
        public bool Reverseorder
        {
            get { return iReverseorder; }
            set { iReverseorder = value; }
        }

        /// <summary>
        /// Kept apart from iFormat, so setting RecFormat leaves Format untouched and vice versa.
        /// </summary>
        private int iRecFormat = 0;			//输出格式
        public int RecFormat
        {
            get { return iRecFormat; }
            set { iRecFormat = value; }
        }

        /// <summary>
        /// Starts at 1 rather than the int default of 0.
        /// </summary>
        private int iRecFps =1 ;
        public int RecFps
        {
            get { return iRecFps;}
            set { iRecFps = value; }
        }

        private int iRecSource;
        public int RecSource
        {
            get { return iRecSource; }
            set { iRecSource = value; }
        }

        private int iZpMode;//占版模式
        public int ZpMode
        {
            get { return iZpMode;}
            set { iZpMode = value;}
        }

        public int CutType
        {
            get { return iCutType;}
            set { iCutType = value;}
        }

        public int ScanMode
        {
            get { return iScanMode;}
            set { iScanMode = value;}
        }

        public int Format
        {
            get { return iFormat;}
            set { iFormat = value;}
        }

        public int ColorMode
        {
            get { return iColorMode;}
            set { iColorMode = value;}
        }

        public int NameType
        {
            get { return iNameType;}
            set { iNameType = value;}
        }

        public int PageType
        {
            get { return iPageType;}
            set { iPageType = value;}
        }

        public int Region
        {
            get { return iRegion;}
            set { iRegion = value;}
        }

        public int CertType
        {
            get { return iCertType;}
            set { iCertType = value;}
        }

        /// <summary>
        /// Language exposes the int iLang; it is separate from the string OcrLangName, and nothing
        /// here keeps the two in step.
        /// </summary>
        public int Language
        {
            get { return iLang;}
            set { iLang = value;}
        }

        /// <summary>
        /// Like OcrLangName, Prefix is null until assigned.
        /// </summary>
        private string iPrefixStr;
        public string Prefix
        {
            get { return iPrefixStr;}
            set { iPrefixStr = value;}
        }

        public bool SelectAllFlag
        {
            get { return iSelectAllFlag; }
            set { iSelectAllFlag = value; }
        }
    }
}
