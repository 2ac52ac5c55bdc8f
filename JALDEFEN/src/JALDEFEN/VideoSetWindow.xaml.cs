/*
 * Shows and edits camera 0's image settings. On load it applies skin and language and registers a
 * parameter-change callback once. It then reads brightness, contrast and exposure ranges from
 * CameraHelp, clamps the values kept in CameraHelp.MainCamObj into those ranges, and shows them on
 * sliders and labels. Slider and checkbox handlers write each change to the camera and into
 * MainCamObj. When the camera reports a change, the callback queues VideoParamsPro on the UI
 * thread to reload the values and the auto-exposure state. Assist-camera options are stored
 * straight into CfgHandle. SetParentWindow must be called before the window loads, because the
 * skin and slave-position calls use that window.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Windows.Interop;


namespace comet
{
    /// <summary>
    /// VideoSet.xaml 的交互逻辑
    /// </summary>
    public partial class VideoSetWindow : System.Windows.Window
    {
        /// <summary>
        /// Matches VideoParamsPro's signature so the camera callback can queue it through the
        /// dispatcher.
        /// </summary>
        private delegate void VideoParamsChangeDelegate();

        /// <summary>
        /// Property indexes passed to GetVideoProcParms and SetVideoProcParms; only brightness and
        /// contrast are used here.
        /// </summary>
        private const int VideoBright   = 0;     //亮度  
        private const int VideoContrast = 1;     //对比度  
        private const int VideoHun      = 2;     //色调  
        private const int VideoSaturation = 3;     //饱和度  
        private const int VideoSharpness= 4;     //清晰度  
        private const int VideoGamma= 5;     //伽玛  
        private const int VideoBalance= 7;     //白平衡  
        private const int VideoBacklightCs= 8;     //背光补偿 
        private const int VideoGain   = 9;     //增益  
        /// <summary>
        /// Used only with GetCameraCotrolParms and SetCameraCotrolParms, never with the
        /// video-processing calls whose indexes include VideoSharpness.
        /// </summary>
        private const int VideoExposure = 4;     //曝光度  
 
        /// <summary>
        /// False while Window_Loaded sets the initial control values, so the slider and combo box
        /// handlers skip those assignments. The exposure and join checkbox handlers do not check
        /// this flag.
        /// </summary>
        bool isCanDo;
        private MainWindow mWin;

        public VideoSetWindow()
        {
            InitializeComponent();  
        }
        //设置主窗口
        public void SetParentWindow(MainWindow WIN)
        {
            mWin = WIN;
        }
        /*
         * description:
         *   获取视频参数并显示到界面
        */
        private void ToGetVideoParameter()
        {
            // Nothing is read or shown unless the main camera is open; in that case the sliders
            // keep their XAML ranges and values.
            if (CameraHelp.MainCamObj.OpenStatus != true) return;

            int ret = -1;
            int Min = 0;
            int Max = 0;
            int Step = 0;
            int Default = 0;
            int ParamFlags = 0;
            int cameraId = 0;

            //亮度
            ret = CameraHelp.GetVideoProcParms(cameraId, VideoBright, ref Min, ref Max,
                ref Step, ref Default, ref ParamFlags);
            // Each property is handled only when the query returns 0. A stored value outside [Min,
            // Max] is replaced by the camera default; for example, Bright 300 with a range of
            // -64..64 and a default of 0 becomes 0. The slider range is set before its value so
            // the value is not coerced into the old range.
            if (0 == ret)
            {
                if (CameraHelp.MainCamObj.Bright < Min ||
                    CameraHelp.MainCamObj.Bright > Max)
                {
                    CameraHelp.MainCamObj.Bright = Default;
                }

                SliderBright.Minimum = (double)Min;
                SliderBright.Maximum = (double)Max;
                SliderBright.Value = CameraHelp.MainCamObj.Bright;
                LableBright.Content = Convert.ToString(CameraHelp.MainCamObj.Bright);
            }
            //对比度
            ret = CameraHelp.GetVideoProcParms(cameraId, VideoContrast, ref Min, ref Max,
                ref Step, ref Default, ref ParamFlags);
            if (0 == ret)
            {
                if (CameraHelp.MainCamObj.Contrast < Min ||
                    CameraHelp.MainCamObj.Contrast > Max)
                {
                    CameraHelp.MainCamObj.Contrast = Default;
                }

                SliderContrast.Minimum = (double)Min;
                SliderContrast.Maximum = (double)Max;
                SliderContrast.Value = CameraHelp.MainCamObj.Contrast;
                LableContrast.Content = Convert.ToString(CameraHelp.MainCamObj.Contrast);
           
            }
            //曝光
            ret = CameraHelp.GetCameraCotrolParms(cameraId, VideoExposure, ref Min, ref Max,
                ref Step, ref Default, ref ParamFlags);
            if (0 == ret)
            {
                if (CameraHelp.MainCamObj.Exposure < Min ||
                    CameraHelp.MainCamObj.Exposure > Max)
                {
                    CameraHelp.MainCamObj.Exposure = Default;
                }
                
                SliderExp.Minimum = (double)Min;
                SliderExp.Maximum = (double)Max;
                SliderExp.Value = CameraHelp.MainCamObj.Exposure;
                LableExp.Content = Convert.ToString(CameraHelp.MainCamObj.Exposure);

                // If the state changes, setting IsChecked raises CheckBoxExp_Checked or
                // CheckBoxExp_Unchecked, which write the exposure mode and default value to the
                // camera. An IsAutoExp other than 0 or 1 leaves the box as it is.
                if (CameraHelp.MainCamObj.IsAutoExp == 0) 
                { CheckBoxExp.IsChecked = false; }
                if (CameraHelp.MainCamObj.IsAutoExp == 1) 
                {CheckBoxExp.IsChecked = true; }
            }
        }
        //设置属性发生变化处理函数
        public int Pro_VideoParamsCallback()
        {
            //调用委托事件改变界面显示
            this.Dispatcher.BeginInvoke(new VideoParamsChangeDelegate(VideoParamsPro));
            // Returns 0 at once; VideoParamsPro runs later on the window's dispatcher thread, so
            // controls are touched only there.
            return 0;
        }
        /// <summary>
        /// Unlike ToGetVideoParameter, this stores the default value that each query reports rather
        /// than clamping the stored one, and it moves only slider values, not their ranges.
        /// </summary>
        private void VideoParamsPro()
        {
            if (CameraHelp.MainCamObj.OpenStatus != true) return;
            int ret = -1;
            int Min = 0;
            int Max = 0;
            int Step = 0;
            int Default = 0;
            int ParamFlags = 0;
            int cameraId = 0;
            //亮度
            ret = CameraHelp.GetVideoProcParms(cameraId, VideoBright, ref Min, ref Max,
                ref Step, ref Default, ref ParamFlags);
            if (0 == ret)
            {
                CameraHelp.MainCamObj.Bright = Default;

                SliderBright.Value = CameraHelp.MainCamObj.Bright;
                LableBright.Content = Convert.ToString(CameraHelp.MainCamObj.Bright);
            }
            //对比度
            ret = CameraHelp.GetVideoProcParms(cameraId, VideoContrast, ref Min, ref Max,
                ref Step, ref Default, ref ParamFlags);
            if (0 == ret)
            {
                CameraHelp.MainCamObj.Contrast = Default;

                SliderContrast.Value = CameraHelp.MainCamObj.Contrast;
                LableContrast.Content = Convert.ToString(CameraHelp.MainCamObj.Contrast);
             
            }
            //曝光
            ret = CameraHelp.GetCameraCotrolParms(cameraId, VideoExposure, ref Min, ref Max, ref Step, ref Default, ref ParamFlags);
            if (0 == ret)
            {
                CameraHelp.MainCamObj.Exposure = Default;

                // If the value changes, this assignment raises SliderExp_ValueChanged, which
                // unchecks auto exposure and writes the value. The flags are applied afterwards,
                // so the mode reported by the camera wins.
                SliderExp.Value = CameraHelp.MainCamObj.Exposure;
                LableExp.Content = Convert.ToString(CameraHelp.MainCamObj.Exposure);
                // ParamFlags 0 or 2 is treated as manual and 1 as auto; any other flag leaves
                // IsAutoExp and the checkbox unchanged.
                if (0 == ParamFlags || 2 == ParamFlags)
                {
                    CameraHelp.MainCamObj.IsAutoExp = 0;
                    CheckBoxExp.IsChecked = false;
                }
                if (1 == ParamFlags)
                {
                    CameraHelp.MainCamObj.IsAutoExp = 1;
                    CheckBoxExp.IsChecked = true;
                }
            }
        }
        //标题条移动
        private void Grid_MouseMove(object sender, MouseEventArgs e)
        {
            // Dragging with the left button held moves the window.
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                DragMove();
            }
        }
        private void closebt_MouseEnter(object sender, MouseEventArgs e)
        {
            // Skins 0 and 2 use the plain hover image, and skins 1 and 3 use the _B variant; any
            // other skin value leaves the image as it is.
            if(CfgHandle.SkinType==0)
            closebt.Source = new BitmapImage(new Uri("/Images/close_i.png", UriKind.Relative));
            else if (CfgHandle.SkinType == 1)
            {
                closebt.Source = new BitmapImage(new Uri("/Images/close_i_B.png", UriKind.Relative));
            }
            else if (CfgHandle.SkinType == 2)//皮肤三关闭按钮
            {
                closebt.Source = new BitmapImage(new Uri("/Images/close_i.png", UriKind.Relative));
            }
            else if (CfgHandle.SkinType == 3)//皮肤四关闭按钮
            {
                closebt.Source = new BitmapImage(new Uri("/Images/close_i_B.png", UriKind.Relative));
            }
        }
        //关闭按钮
        private void closebt_MouseLeave(object sender, MouseEventArgs e)
        {
             // Uses the same skin mapping as on hover, with the normal-state images.
             if (CfgHandle.SkinType == 0)
            closebt.Source = new BitmapImage(new Uri("/Images/close_n.png", UriKind.Relative));
            else if (CfgHandle.SkinType == 1)
            {
                closebt.Source = new BitmapImage(new Uri("/Images/close_n_B.png", UriKind.Relative));
            }
             else if (CfgHandle.SkinType == 2)//皮肤三关闭按钮
             {
                 closebt.Source = new BitmapImage(new Uri("/Images/close_n.png", UriKind.Relative));
             }
             else if (CfgHandle.SkinType == 3)//皮肤四关闭按钮
             {
                 closebt.Source = new BitmapImage(new Uri("/Images/close_n_B.png", UriKind.Relative));
             }
        }
        private void closebt_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.Close();
        }
        
        //窗口关闭
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Clears CfgHandle.pVideoSetWindowHaveRun whenever the window closes, including
            // through the close image and the OK button.
            CfgHandle.pVideoSetWindowHaveRun = false;            
        }

        /*
         * description:
         *  窗口界面初始化
        */
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
              //设置窗体皮肤
            UiHelper.VideoSetFormUiSkinChange(mWin);           

              //设置窗体语言
            System.Windows.ResourceDictionary MyResourceDictionary = null;
            // A dictionary found for the language replaces every merged dictionary; if none is
            // found, the current resources stay.
            MyResourceDictionary = CfgHandle.GetResourceDictionary(CfgHandle.pLangusge);
            if (MyResourceDictionary != null)
            {
                if (this.Resources.MergedDictionaries.Count > 0)
                {
                    this.Resources.MergedDictionaries.Clear();
                }
                this.Resources.MergedDictionaries.Add(MyResourceDictionary);
            }

              //设置回调函数
            if (CameraHelp.pVideoParamCallback == null)
            {
                // The callback is registered only when none exists yet. It is bound to this window
                // and kept in a static field so it stays referenced, and a later window finds it
                // set and registers nothing.
                int cameraId = 0;
                CameraHelp.pVideoParamCallback = new CameraHelp.VideoParamCallback(this.Pro_VideoParamsCallback);
                CameraHelp.SetVideoParamsCallBack(cameraId, CameraHelp.pVideoParamCallback);
            }

              // 获取视频参数
            ToGetVideoParameter();

              //上位机同屏显示
            joinCamCheckBox.IsChecked = CfgHandle.pJoinCameraImg;
            // These run while isCanDo is false, so the combo box handlers ignore them. The join
            // checkbox assignment just above still reaches CheckBox_Checked or CheckBox_Unchecked,
            // which store the same value back.
            PositionCbBox.SelectedIndex = CfgHandle.pAssistCamPosition;
            SizeCbBox.SelectedIndex = CfgHandle.pAssistCamSize;


            isCanDo = true;

            // The device-count test below overwrites this result, so the group box ends enabled
            // exactly when more than one device is present, whatever iModuleType is.
            if (CfgHandle.iModuleType == 1)
                JoinCamGroupBox.IsEnabled = true;
            else
                JoinCamGroupBox.IsEnabled = false;

            if (CameraHelp.GetDeviceCount() > 1)
            {
                JoinCamGroupBox.IsEnabled = true;
            }
            else
            {
                JoinCamGroupBox.IsEnabled = false;
            }
 
        }

        //亮度
        private void SliderBright_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // The slider value is truncated to int, sent to camera 0, and mirrored in the label
            // and in MainCamObj.
            if (CameraHelp.MainCamObj.OpenStatus != true) return;
            if (!isCanDo) return;
            int Bright = 0;
            int cameraId = 0;
            Bright = (int)SliderBright.Value;
            CameraHelp.SetVideoProcParms(cameraId, VideoBright, Bright, 0);
            LableBright.Content = Convert.ToString(Bright);
            CameraHelp.MainCamObj.Bright = Bright;
        }
        //对比度
        private void SliderContrast_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (CameraHelp.MainCamObj.OpenStatus != true) return;
            if (!isCanDo) return;
            int Contrast = 0;
            int cameraId = 0;
            Contrast = (int)SliderContrast.Value;
            CameraHelp.SetVideoProcParms(cameraId, VideoContrast, Contrast, 0); 
            LableContrast.Content = Convert.ToString(Contrast);
            CameraHelp.MainCamObj.Contrast = Contrast;


        }


        //曝光值
        private void SliderExp_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (CameraHelp.MainCamObj.OpenStatus != true) return;
            if (!isCanDo) return;

            // Unchecking first raises CheckBoxExp_Unchecked, which switches to manual and writes
            // the default exposure. The slider's value is then written over it, so the camera ends
            // at the chosen value.
            CheckBoxExp.IsChecked = false;
            int Exposure = 0;
            int cameraId = 0;
            Exposure = (int)SliderExp.Value;
            CameraHelp.SetCameraCotrolParms(cameraId, VideoExposure, Exposure, 0); 
            LableExp.Content = Convert.ToString(Exposure);
            CameraHelp.MainCamObj.Exposure = Exposure;
        }
        //自动曝光
        private void CheckBoxExp_Checked(object sender, RoutedEventArgs e)
        {
            if (CameraHelp.MainCamObj.OpenStatus != true)
                return;
              int pMin = 0, pMax = 0, pStep = 0, pDefault = 0, pParamFlags = 0;
              int cameraId = 0;
              // Only pDefault is used from the query. Auto mode is written with flag 1 and the
              // label shows that default, while the slider keeps its position.
              int iRetAuto = CameraHelp.GetCameraCotrolParms(cameraId,VideoExposure, ref pMin, ref pMax, ref pStep, ref pDefault, ref pParamFlags);
              if (iRetAuto == 0)
              {
                  pParamFlags = 1;
                  CameraHelp.MainCamObj.IsAutoExp = pParamFlags;
                  CameraHelp.SetCameraCotrolParms(cameraId, VideoExposure, pDefault, pParamFlags);
                  LableExp.Content = Convert.ToString(pDefault);
              }
        }
        //手动曝光
        private void CheckBoxExp_Unchecked(object sender, RoutedEventArgs e)
        {
            if (CameraHelp.MainCamObj.OpenStatus != true) return;
             int pMin = 0, pMax = 0, pStep = 0, pDefault = 0, pParamFlags = 0;
             int cameraId = 0;
             int iRetManual = CameraHelp.GetCameraCotrolParms(cameraId, VideoExposure, ref pMin, ref pMax, ref pStep, ref pDefault, ref pParamFlags);
             if (iRetManual == 0)
             {
                 // Manual mode is written with flag 0 and the default exposure, so the label
                 // resets to the default rather than the slider value.
                 pParamFlags = 0;
                 CameraHelp.MainCamObj.IsAutoExp = pParamFlags;
                 CameraHelp.SetCameraCotrolParms(cameraId, VideoExposure, pDefault, pParamFlags);
                 LableExp.Content = Convert.ToString(pDefault);
             }
        }

        //默认   
        private void Bt_Default_Click(object sender, RoutedEventArgs e)
        {
            if (CameraHelp.MainCamObj.OpenStatus != true) return;
            int cameraId = 0;
            CameraHelp.ResetVideoDefaultParam(cameraId);  //恢复默认参数
            // IsAutoExp is read before the sliders move, because moving SliderExp unchecks the box
            // and CheckBoxExp_Unchecked then sets IsAutoExp to 0. The controls are filled from
            // MainCamObj after the reset, and each slider assignment writes its value to the
            // camera again through its ValueChanged handler.
            int isAutoExp = CameraHelp.MainCamObj.IsAutoExp;
            SliderBright.Value = CameraHelp.MainCamObj.Bright;
            SliderContrast.Value = CameraHelp.MainCamObj.Contrast;
            SliderExp.Value = CameraHelp.MainCamObj.Exposure;
            if (isAutoExp == 0) { CheckBoxExp.IsChecked = false; }
            if (isAutoExp == 1) { CheckBoxExp.IsChecked = true; }
        }  
        //更多    
        private void Bt_More_Click(object sender, RoutedEventArgs e)
        {
            if (CameraHelp.MainCamObj.OpenStatus != true) return;
            int cameraId = 0;
            // Opens the camera's own settings window for camera 0.
            CameraHelp.ShowCameraSettingWindow(cameraId);
        }

        //上位机同屏
        private void CheckBox_Checked(object sender, RoutedEventArgs e)
        {
            // This handler is not guarded by isCanDo, so the initial IsChecked assignment in
            // Window_Loaded also lands here.
            CfgHandle.pJoinCameraImg = true;
    
        }

        private void CheckBox_Unchecked(object sender, RoutedEventArgs e)
        {
            CfgHandle.pJoinCameraImg = false;
  
        }

        private void PositionCbBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!isCanDo) return;

            CfgHandle.pAssistCamPosition = PositionCbBox.SelectedIndex;
          

           
        }

        private void SizeCbBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!isCanDo) return;

            CfgHandle.pAssistCamSize = SizeCbBox.SelectedIndex;
            // Only a size change re-applies the slave display position; a position change is just
            // stored.
            CameraHelp.Display_SetSlavePosition(mWin);
        }

        private void Bt_ok_Click(object sender, RoutedEventArgs e)
        {
            // OK only closes the window, since every change has already been applied as it was
            // made.
            this.Close();
        }

   
       
     }
}
