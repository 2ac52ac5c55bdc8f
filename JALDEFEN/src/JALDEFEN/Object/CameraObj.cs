/*
 * Holds one camera's open state, its two resolution pairs and its image settings such as
 * brightness, gain, exposure and the auto flags, each as a private field behind a get/set
 * property. No member does any work beyond storing and returning a value. There is no validation,
 * no range check and no link between properties, so whatever a caller writes is exactly what a
 * later read returns. Until a setter runs, every int property reads 0 and OpenStatus reads false,
 * which are the C# field defaults, since none of the fields has an initializer.
 */
using System;


namespace comet.Object
{
    /// <summary>
    /// Keeps the OpenRes pair and the Actual pair of width and height as four separate fields, so
    /// setting one pair never changes the other.
    /// </summary>
    public class CameraObj
    {
        private Boolean isOpen ;                                         //摄像头的打开状态
        private int iOpenResWidth;                                      //打开摄像的分辨率的宽,用于计算正确坐标
        private int iOpenResHeight;                                     //打开摄像的分辨率的高，用于计算正确坐标
        private int iActualWidth;                                       //设置摄像头分辨率的宽
        private int iActualHeight;                                      //设置摄像头分辨率的高
        private int iAngle;                                             //摄像头显示角度
        private int iBright;                                            //亮度
        private int iContrast;                                          //对比度
        private int iHun;                                               //色调
        private int iSaturation;                                        //饱和度
        private int iSharpness;                                         //锐度
        private int iGamma;                                             //伽玛值
        private int iBalance;                                           //白平衡
        private int iBacklightCs;                                       //逆光对比
        private int iGain;                                              //增益
        private int iExposure;                                          //当前曝光度  
        /// <summary>
        /// Stored as a plain int, and the setter accepts any value, not only the 1 and 0 named
        /// here.
        /// </summary>
        private int iIsAutoExp;                                         //是否为自动曝光 =1 为自动 =0 手动
        private int iIsAutoBalance;                                     //是否为自动白平衡 =1 为自动 =0 手动


        /// <summary>
        /// Only records the flag. Setting it to true opens nothing; it just changes what later
        /// reads of OpenStatus return.
        /// </summary>
        public Boolean OpenStatus
        {
            set
            {
                isOpen = value;
            }
            get
            {
                return isOpen;
            }
        }

        /// <summary>
        /// Stored independently of OpenResHeight, so a caller changing the opened resolution has to
        /// set both properties.
        /// </summary>
        public int OpenResWidth
        {
            set
            {
                iOpenResWidth = value;
            }
            get
            {
                return iOpenResWidth ;
            }
        }

        public int OpenResHeight
        {
            set
            {
                iOpenResHeight = value;
            }
            get
            {
                return iOpenResHeight;
            }
        }

        /// <summary>
        /// Separate from OpenResWidth: writing ActualWidth never updates the opened width, and the
        /// reverse holds too.
        /// </summary>
        public int ActualWidth
        {
            get
            {
                return iActualWidth;
            }
            set
            {
                iActualWidth = value;
            }
        }

        public int ActualHeight
        {
            get
            {
                return iActualHeight;
            }
            set
            {
                iActualHeight = value;
            }
        }

        /// <summary>
        /// Any int is accepted here, including negative values or values past 360; no normalisation
        /// is done.
        /// </summary>
        public int Angle
        {
            set
            {
                iAngle = value;
            }
            get
            {
                return iAngle;
            }
        }
    
        public int Bright
        {
            set
            {
                iBright = value;
            }
            get
            {
                return iBright ;
            }
        }

        public int Contrast
        {
            set
            {
                iContrast = value;
            }

            get
            {
                return iContrast ;
            }
        }

        /// <summary>
        /// Stored exactly as given with no range check, the same as every other image setting in
        /// this class.
        /// </summary>
        public int Hun
        {
            set
            {
                iHun = value;
            }
            get
            {
                return iHun;
            }
        }

        public int Saturation
        {
            set
            {
                iSaturation = value;
            }
            get
            {
                return iSaturation;
            }
        }

        public int Sharpness
        {
            set
            {
                iSharpness = value;
            }
            get
            {
                return iSharpness;
            }
        }

        public int Gamma            
        {
            set
            {
                iGamma = value;
            }
            get
            {
                return iGamma;
            }
        }

        public int Balance
        {
            set
            {
                iBalance = value;
            }
            get
            {
                return iBalance;
            }
        }

        public int BacklightCs
        {
            set
            {
                iBacklightCs = value;
            }
            get
            {
                return iBacklightCs;
            }
        }

        public int Gain
        {
            set
            {
                iGain = value;
            }
            get
            {
                return iGain;
            }
        }

        /// <summary>
        /// Kept independently of IsAutoExp, so writing a value here does not switch the auto
        /// exposure flag to manual.
        /// </summary>
        public int Exposure
        {
            set
            {
                iExposure = value;
            }
            get
            {
                return iExposure;
            }
        }

        public int IsAutoExp
        {
            set
            {
                iIsAutoExp = value;
            }
            get
            {
                return iIsAutoExp;
            }
        }

        /// <summary>
        /// Same int flag pattern as IsAutoExp, and likewise independent of the Balance value stored
        /// above.
        /// </summary>
        public int IsAutoBalance
        {
            set
            {
                iIsAutoBalance = value;
            }
            get
            {
                return iIsAutoBalance;
            }
        }
      
    }
}
