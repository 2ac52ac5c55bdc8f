/*
 * Holds capture settings as plain properties over private fields. The setters store values as
 * given, so the int settings take any value and Prefix may be null.
 */
using System;

namespace comet.Object
{
    public class ContractParmObj
    {
        private bool iPictureMode;          //手机拍照功能
        private int iCutType;			    //裁剪模式
        private int iFormat;				//输出格式
        private int iColorMode;				//色彩模式
        private int iNameType;				//命名类型

        /// <summary>
        /// iPrefixStr and iDelBlackEdge have no initializers, so Prefix starts null and
        /// DelBlackEdge false; the int settings start at 0 and IsPictureMode at false until
        /// assigned.
        /// </summary>
        private string iPrefixStr;
        private bool iDelBlackEdge;
        public bool IsPictureMode
        {
            get { return iPictureMode; }
            set { iPictureMode = value; }
        }

        public bool DelBlackEdge
        {
            get { return iDelBlackEdge; }
            set { iDelBlackEdge = value; }
        }

        public int CutType
        {
            get { return iCutType; }
            set { iCutType = value; }
        }

        public int Format
        {
            get { return iFormat; }
            set { iFormat = value; }
        }

        public int ColorMode
        {
            get { return iColorMode; }
            set { iColorMode = value; }
        }

        public int NameType
        {
            get { return iNameType; }
            set { iNameType = value; }
        }

        public string Prefix
        {
            get { return iPrefixStr; }
            set { iPrefixStr = value; }
        }
    }
}
