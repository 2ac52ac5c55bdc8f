/*
 * A toolbar control whose buttons act on the MainWindow that hosts it. Rotate, zoom, true size and
 * best size go to the OcrMod image when module type 8 is in picture mode, otherwise to the camera
 * display through CameraHelp. Other buttons open the settings window once, show the manual cut
 * mark, trigger focus, toggle the second camera and switch a full-screen layout. The two rotate
 * handlers share Ro_BtDown, dt1 and dt2 to drop quick repeat clicks, and the full-screen toggle
 * keeps panel visibility between its two calls.
 */
using JALDEFEN.Msgbox;
using System;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows;
using System.Windows.Controls;

namespace JALDEFEN
{
    /// <summary>
    /// ToolControl.xaml 的交互逻辑
    /// </summary>
    public partial class ToolControl : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Delegate used to post FocusPro back to the UI thread.
        /// </summary>
        private delegate void FocusDelegate();

        private string cmdStr;
        /// <summary>
        /// Alternate rotate-click timestamps; both start at construction time.
        /// </summary>
        private DateTime dt1 = DateTime.Now;
        private DateTime dt2 = DateTime.Now;
        /// <summary>
        /// Flips on every rotate click made while not recording and decides whether dt1 or dt2
        /// takes the new timestamp.
        /// </summary>
        private bool Ro_BtDown = false;

        public VideoSetWindow mSetWindow;
        /// <summary>
        /// True while the full-screen layout is on; the two flags below hold those panels'
        /// visibility from before entering it.
        /// </summary>
        private bool isScreenFull = false;
        private bool PhotoPanelViFlag;
        private bool CombinePanelViFlag;

        public ToolControl()
        {
            this.InitializeComponent();
        }

        public void SetCmd(string cmd)
        {
            this.cmdStr = cmd;
        }

        /// <summary>
        /// 参数设置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bt_set_Click(object sender, RoutedEventArgs e)
        {
            // The shared flag allows one settings window at a time; it is set after Show and is
            // not cleared in this control.
            if (CfgHandle.pVideoSetWindowHaveRun == true)
            {
                return;
            }

            MainWindow WIN = (MainWindow)(Window.GetWindow(this));
            mSetWindow = new VideoSetWindow();
            mSetWindow.Owner = WIN;
            mSetWindow.SetParentWindow(WIN);
            mSetWindow.Show();

            CfgHandle.pVideoSetWindowHaveRun = true;
        }

        /// <summary>
        /// 左旋90Button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void bt_rotatel_Click(object sender, RoutedEventArgs e)
        {
            // While recording the click does nothing and no timestamp changes.
            if (MainWindow.IsRecording == false)
            {
                // Each click stamps dt2 or dt1 in turn, so the two always hold the latest and
                // previous click times. With clicks at 10.0 s and 10.3 s the gap is 300 ms and the
                // second is ignored; a third at 12.0 s is 1700 ms after the second and rotates.
                // The first click is compared with the construction time.
                if (Ro_BtDown)
                {
                    Ro_BtDown = false;
                    dt1 = DateTime.Now;
                }
                else
                {
                    Ro_BtDown = true;
                    dt2 = DateTime.Now;
                }
                TimeSpan ts1 = dt1.Subtract(dt2);
                double dbSec1 = Math.Abs(ts1.TotalMilliseconds);
                if (dbSec1 < 500.0)
                {
                    return;
                }
                else
                {
                    MainWindow WIN = (MainWindow)(Window.GetWindow(this));
                    if (CfgHandle.iModuleType == 8 && CfgHandle.ContractParmObj.IsPictureMode)      //合同
                    {
                         WIN.OcrMod.Img_RotateLeft(WIN);
                    }
                    else
                    {
                        CameraHelp.Display_RotateLeft(WIN);
                    }                   
                }

            }
        }

        /// <summary>
        /// 右旋90Button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void bt_rotater_Click(object sender, RoutedEventArgs e)
        {
            // Shares the timing state with left rotate, so a right click within 500 ms of a left
            // click is also ignored.
            if (MainWindow.IsRecording == false)
            {
                if (Ro_BtDown)
                {
                    Ro_BtDown = false;
                    dt1 = DateTime.Now;
                }
                else
                {
                    Ro_BtDown = true;
                    dt2 = DateTime.Now;
                }
                TimeSpan ts1 = dt1.Subtract(dt2);
                double dbSec1 = Math.Abs(ts1.TotalMilliseconds);
                if (dbSec1 < 500.0)
                {
                    return;
                }
                else
                {
                    MainWindow WIN = (MainWindow)(Window.GetWindow(this));
                    if (CfgHandle.iModuleType == 8 && CfgHandle.ContractParmObj.IsPictureMode)      //合同
                    {
                        WIN.OcrMod.Img_RotateRight(WIN);
                    }
                    else
                    {
                        CameraHelp.Display_RotateRight(WIN);
                    }                   
                }

            }
        }

        /// <summary>
        /// 放大Button
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void bt_zoomin_Click(object sender, RoutedEventArgs e)
        {
            MainWindow WIN = (MainWindow)(Window.GetWindow(this));
            // Module type 8 in picture mode zooms the OCR image; every other case zooms the camera
            // display.
            if (CfgHandle.iModuleType == 8 && CfgHandle.ContractParmObj.IsPictureMode)      //合同
            {
                WIN.OcrMod.Img_ZoomIn(WIN);
            }
            else
            {
                CameraHelp.Display_ZoomIn(WIN);
            }
        }

        /// <summary>
        /// 缩小
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void bt_zoomout_Click(object sender, RoutedEventArgs e)
        {
            MainWindow WIN = (MainWindow)(Window.GetWindow(this));
            if (CfgHandle.iModuleType == 8 && CfgHandle.ContractParmObj.IsPictureMode)      //合同
            {
                WIN.OcrMod.Img_ZoomOut(WIN);
            }
            else
            {
                CameraHelp.Display_ZoomOut(WIN);
            }  
        }

        /// <summary>
        /// 裁边
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void bt_cut_Click(object sender, RoutedEventArgs e)
        {
            MainWindow WIN = (MainWindow)(Window.GetWindow(this));

            // The manual cut mark is shown only for module types 0, 1, 2, 3 and 6 whose settings
            // have CutType 2; other modules and cut types leave its visibility as it is.
            if (CfgHandle.iModuleType == 0)
            {
                if (CfgHandle.ShootParmObj.CutType == 2)
                {
                    WIN.ManualCutMark.Visibility = Visibility.Visible;
                }
            }
            else if (CfgHandle.iModuleType == 1)
            {
                if (CfgHandle.DocumentParmObj.CutType == 2)
                {
                    WIN.ManualCutMark.Visibility = Visibility.Visible;
                }
            }
            else if (CfgHandle.iModuleType == 2)
            {
                if (CfgHandle.BookParmObj.CutType == 2)
                {
                    WIN.ManualCutMark.Visibility = Visibility.Visible;
                }
            }
            else if (CfgHandle.iModuleType == 3)
            {
                if (CfgHandle.CertParmObj.CutType == 2)
                {
                    WIN.ManualCutMark.Visibility = Visibility.Visible;
                }
            }
            else if (CfgHandle.iModuleType == 6)
            {
                if (CfgHandle.BarQrParmObj.CutType == 2)
                {
                    WIN.ManualCutMark.Visibility = Visibility.Visible;
                }
            }

            // The mark refresh runs for every module type, whether or not the mark was just shown.
            CfgHandle.ManuaMarkInitRefresh(WIN);
        }

        /// <summary>
        /// 原始
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void bt_truesize_Click(object sender, RoutedEventArgs e)
        {             
            MainWindow WIN = (MainWindow)(Window.GetWindow(this));
            if (CfgHandle.iModuleType == 8 && CfgHandle.ContractParmObj.IsPictureMode)      //合同
            {
                WIN.OcrMod.Img_TrueSize(WIN);
            }
            else
            {
                CameraHelp.Display_TrueSize(WIN);
            }  
        }

        /// <summary>
        /// 最佳
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void bt_bestsize_Click(object sender, RoutedEventArgs e)
        {
            MainWindow WIN = (MainWindow)(Window.GetWindow(this));
            if (CfgHandle.iModuleType == 8 && CfgHandle.ContractParmObj.IsPictureMode)      //合同
            {
                WIN.OcrMod.Img_BestSize(WIN);
            }
            else
            {
                CameraHelp.Display_BestSize(WIN);
            }  
        }

        /// <summary>
        /// 聚焦多线程调用
        /// </summary>
        private void ToFocus()
        {
            // The worker thread started in bt_focus_Click only posts FocusPro to the dispatcher,
            // so the window and camera calls run on the UI thread.
            Dispatcher.BeginInvoke(new FocusDelegate(FocusPro));
        }

        /// <summary>
        /// 聚焦
        /// </summary>
        private void FocusPro()
        {
            MainWindow WIN = (MainWindow)(Window.GetWindow(this));

            // Focus for this path closes the selected device and then runs the main window's
            // resolution selection handler with null sender and arguments.
            int iIndex = WIN.DevNameCbBox.SelectedIndex;
            CameraHelp.CloseDevice(iIndex);
            WIN.ResolutionCbBox_SelectionChanged(null, null);
        }

        public void bt_focus_Click(object sender, RoutedEventArgs e)
        {
            MainWindow WIN = (MainWindow)(Window.GetWindow(this));

            int iIndex = WIN.DevNameCbBox.SelectedIndex;
            // The native call returns a pointer to the device's VID/PID text; one matching
            // identifier takes the close-and-rerun path on a new thread, any other uses
            // CameraHelp.ManualFocus.
            string VIDPID = Marshal.PtrToStringAnsi(CameraHelp.GetDeviceVidPid(iIndex));
            if (VIDPID == "VID_2B18&PID_0200")
            {
                Thread delThd = new Thread(new ThreadStart(ToFocus));
                delThd.Start();
            }
            else
            {
                CameraHelp.ManualFocus(iIndex);
            }
        }

        /// <summary>
        /// 辅助相机
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bt_assistcam_Click(object sender, RoutedEventArgs e)
        {
            // Fewer than two devices shows message 14 and stops before any camera call.
            if ( CameraHelp.GetDeviceCount() < 2)
            {
                 MsgDialog msgBoxDialog = new Msgbox.MsgDialog();
                msgBoxDialog.TipsIndex = 14;
                msgBoxDialog.ShowDialog();
                return;
            }

            MainWindow WIN = (MainWindow)(Window.GetWindow(this));
            // When the second camera is open the click closes it and restores the open tooltip, so
            // the button toggles.
            if (CameraHelp.SlaveCamObj.OpenStatus == true)
            {
                CameraHelp.fun_CloseSlaveCamera(WIN);
                this.bt_assistcam.SetResourceReference(ImageButton.ToolTipProperty, "ToolTips_AssistCam");
                return;
            }
            else
            {
                // With device index 1 selected and the main camera open, message 15 is shown and
                // nothing opens; a failed open also shows message 15 and clears CameraPreview2.
                if(WIN.DevNameCbBox.SelectedIndex == 1 && CameraHelp.MainCamObj.OpenStatus == true)
                {
                    MsgDialog msgBoxDialog = new Msgbox.MsgDialog();
                    msgBoxDialog.TipsIndex = 15;
                    msgBoxDialog.ShowDialog();
                    return;
                }
                bool camStatus = CameraHelp.fun_OpenSlaveCamera(WIN);
                if (camStatus == false)
                {                   
                    MsgDialog msgBoxDialog = new Msgbox.MsgDialog();
                    msgBoxDialog.TipsIndex = 15;
                    msgBoxDialog.ShowDialog();

                    WIN.CameraPreview2.Source = null;
                    return;
                }
                // The tooltip switches to the close caption only after a successful open.
                this.bt_assistcam.SetResourceReference(ImageButton.ToolTipProperty, "ToolTips_CloseAssistCam");
            }

        }

        /// <summary>
        /// 全屏
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bt_fullscreen_Click(object sender, RoutedEventArgs e)
        {
            MainWindow WIN = (MainWindow)(Window.GetWindow(this));
            if (!isScreenFull)
            {
                // IsVisible is read before collapsing so leaving full screen can restore
                // PhotoPanel and CombinePanel as they were; the top, function, right and bottom
                // panels are always made visible on exit whatever their earlier state.
                PhotoPanelViFlag = WIN.PhotoPanel.IsVisible;
                CombinePanelViFlag = WIN.CombinePanel.IsVisible;

                isScreenFull = true;
                WIN.TopPanel.Visibility = Visibility.Collapsed;
                WIN.FunctionPanel.Visibility = Visibility.Collapsed;
                WIN.PhotoPanel.Visibility = Visibility.Collapsed;
                WIN.CombinePanel.Visibility = Visibility.Collapsed;
                WIN.RightPanel.Visibility = Visibility.Collapsed;
                WIN.BottomPanel.Visibility = Visibility.Collapsed;            
            }
            else
            {
                isScreenFull = false;
                WIN.TopPanel.Visibility = Visibility.Visible;
                WIN.FunctionPanel.Visibility = Visibility.Visible;
                if (PhotoPanelViFlag)
                {
                    WIN.PhotoPanel.Visibility = Visibility.Visible;
                }
                else
                {
                    WIN.PhotoPanel.Visibility = Visibility.Collapsed;
                }
                if (CombinePanelViFlag)
                {
                    WIN.CombinePanel.Visibility = Visibility.Visible;
                }
                else
                {
                    WIN.CombinePanel.Visibility = Visibility.Collapsed;
                }
                
                WIN.RightPanel.Visibility = Visibility.Visible;
                WIN.BottomPanel.Visibility = Visibility.Visible;
            }
        }
    }
}
