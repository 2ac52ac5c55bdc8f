/*
 * Holds watermark settings as a plain property bag in which each public property reads and writes
 * one private field with no checks. The defaults are the text MARK, size 100, font 宋体, MarkTrans
 * 255 and both offsets 100, while every flag, font type and colour starts at 0.
 */
using System;

namespace comet.Object
{
    public class MarkObj
    {
        private string iMarkContent = "MARK";
        private int iMarkSize = 100;
        private string iMarkFont = "宋体";
        /// <summary>
        /// MarkTrans starts at 255, and its setter enforces no range.
        /// </summary>
        private int iMarkTrans = 255;

        private int iMarkXoffset = 100;
        private int iMarkYoffset = 100;

        /// <summary>
        /// The on/off settings IsAdd and IsAddTime are stored as int rather than bool and default
        /// to 0.
        /// </summary>
        private int iIsAdd = 0;
        private int iIsAddTime = 0;
        private int iMarkFontType = 0;
        private int iMarkColor = 0;
        private int iWaterMarkColor = 0;

        public int IsAddTime
        {
            get { return iIsAddTime; }
            set { iIsAddTime = value; }
        }
        public int MarkYoffset
        {
            get { return iMarkYoffset; }
            set { iMarkYoffset = value; }
        }

        public int MarkXoffset
        {
            get { return iMarkXoffset; }
            set { iMarkXoffset = value; }
        }

        public int IsAdd
        {
            get { return iIsAdd; }
            set { iIsAdd = value; }
        }
        public string MarkContent
        {
            get { return iMarkContent; }
            set { iMarkContent = value; }
        }

        public int MarkSize
        {
            get { return iMarkSize; }
            set { iMarkSize = value; }
        }

        public string MarkFont
        {
            get { return iMarkFont; }
            set { iMarkFont = value; }
        }

        public int MarkTrans
        {
            get { return iMarkTrans; }
            set { iMarkTrans = value; }
        }
        public int MarkFontType
        {
            get { return iMarkFontType; }
            set { iMarkFontType = value; }
        }

        public int MarkColor
        {
            get { return iMarkColor; }
            set { iMarkColor = value; }
        }
        public int WaterMarkColor
        {
            get { return iWaterMarkColor; }
            set { iWaterMarkColor = value; }
        }
    }
}
