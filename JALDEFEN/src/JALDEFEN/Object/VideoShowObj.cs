/*
 * Holds where and how large a video picture is shown: a start point, a width and height, and two
 * scale factors, all as doubles behind get/set properties. Every field starts at 0.0, and the
 * setters store values unchanged with no checks. Both scales read 0.0 until set, so a caller
 * dividing by either must set it first; double division by 0.0 yields Infinity or NaN rather than
 * throwing.
 */
using System;


namespace comet.Object
{
    public class VideoShowObj
    {
       
        private double iStartX = 0.0;                                   //开始X坐标
        private double iStartY = 0.0;                                   //开始Y坐标
        private double iWidth = 0.0;                                    //视频显示的宽度
        private double iHeight = 0.0;                                   //视频显示的高度
        private double iShowScale = 0.0;                                //视频在界面上的显示比例，计算正式坐标需用到此项值
        private double iBestScale = 0.0;                                //视频在界面上的最佳显示比例，计就时需要用到此项值

        /// <summary>
        /// Kept as double so fractional positions are not rounded when stored.
        /// </summary>
        public double StartX
        {
            set
            {
                iStartX = value;
            }

            get
            {
                return iStartX;
            }
        }

        public double StartY
        {
            set
            {
                iStartY = value;
            }

            get
            {
                return iStartY;
            }
        }

        public double Width
        {
            set
            {
                iWidth = value;
            }
            get
            {
                return iWidth;
            }
        }

        public double Height
        {
            set
            {
                iHeight = value;
            }

            get
            {
                return iHeight;
            }
        }

        /// <summary>
        /// Stored separately from BestScale; setting one never adjusts the other.
        /// </summary>
        public double ShowScale
        {
            set
            {
                iShowScale = value;
            }

            get
            {
                return iShowScale;
            }
        }

        public double BestScale
        {
            set
            {
                iBestScale = value;
            }

            get
            {
                return iBestScale;
            }
        }
       

    }
}
