/*
 * Toolbar control for the main window's preview, covering rotation, zoom, original and best size,
 * the manual crop marker, focus, an auxiliary camera toggle, full screen and the other-settings
 * window. Each handler finds its MainWindow through Window.GetWindow and works on it directly.
 * When the contract module is in picture mode, view commands go to the window's OCR module instead
 * of the camera display in CameraHelp. Shared state lives in CfgHandle's static members, such as
 * the module type, the rotation count and the open-window flag.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using RisCaptureLib;
using CameraActiveX;
using comet.Msgbox;
using comet.Enums;

namespace comet
{
    /// <summary>
    /// ToolControl.xaml 的交互逻辑
    /// </summary>
    public partial class ToolControl : UserControl
    {
        string cmdStr;
        
        //摄像头设置
        public VideoSetWindow mSetWindow = null;
        
        //其他设置
        public OtherSetWindow iOtherSetWindow = null;

        /// <summary>
        /// dt1 and dt2 record the times of alternate rotate clicks, left or right; their difference
        /// is the gap between the latest click and the one before it. Both start at construction
        /// time, so the first click is measured from when the control was created.
        /// </summary>
        private DateTime dt1 = DateTime.Now;
        private DateTime dt2 = DateTime.Now;
        private bool Ro_BtDown = false;

        public ToolControl()
        {
            InitializeComponent();
        }

        public void SetCmd(string cmd)
        {
            this.cmdStr = cmd;
        }

        //设置按钮
        private void SetBt_Click(object sender, RoutedEventArgs e)
        {
            // Once the flag is set, this handler does nothing until something clears it, so this
            // button opens at most one other-settings window at a time.
            if (CfgHandle.pOtherSetWindowHaveRun) // for 修复重复打开窗口的问题
            {
                return;
            }
            MainWindow MainWin = (MainWindow)Window.GetWindow(this);
            iOtherSetWindow = new OtherSetWindow();
            // As an owned window it stays above the main window and is minimized along with it.
            iOtherSetWindow.Owner = MainWin;
            iOtherSetWindow.Show();
            CfgHandle.pOtherSetWindowHaveRun = true;
            this.Focus();
        }

        // 向左旋转
        public void bt_rotatel_Click(object sender, RoutedEventArgs e)
        {
            // Rotation is refused while MainWindow reports that recording is in progress; zoom and
            // size commands have no such check.
            if (!MainWindow.IsRecording)
            {
                // Each click flips Ro_BtDown and writes the current time into dt1 or dt2 in turn,
                // so the other field holds the previous click's time. Example: clicks at 0 ms and
                // 300 ms give a gap of 300, so the second click is dropped; a click at 900 ms
                // gives 600 and goes through. A dropped click still updates its timestamp, so
                // steady clicks less than 500 ms apart are all dropped.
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
                TimeSpan ts = dt1.Subtract(dt2);
                double time = Math.Abs(ts.TotalMilliseconds);
                if (time < 500)
                {
                    return;
                }
                MainWindow mainWin = (MainWindow)Window.GetWindow(this);

                // In contract picture mode the OCR module rotates the image, and the camera
                // rotation count and direction flags are left unchanged.
                if (CfgHandle.iModuleType == (int)ModuleType.Contract && CfgHandle.ContractParmObj.IsPictureMode)
                {
                    mainWin.OcrMod.Img_RotateLeft(mainWin); //for OCR图片模式
                    return;
                }

                CameraHelp.Display_RotateLeft(mainWin);
                // Records that the last camera rotation went left; the right-rotate handler sets
                // the opposite pair.
                CfgHandle.isLeftBt = true;
                CfgHandle.isRightBt = false;

                // Keeps CamCanvasRotateCount between 0 and 3; a left turn from 3 wraps it to 0.
                CfgHandle.CamCanvasRotateCount++;
                if (CfgHandle.CamCanvasRotateCount > 3)
                {
                    CfgHandle.CamCanvasRotateCount = 0;
                }
            }
        }

        // 向右旋转
        public void bt_rotater_Click(object sender, RoutedEventArgs e)
        {
            if (!MainWindow.IsRecording)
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
                TimeSpan ts = dt1.Subtract(dt2);
                double time = Math.Abs(ts.TotalMilliseconds);
                if (time < 500)
                {
                    return;
                }
                MainWindow mainWin = (MainWindow)Window.GetWindow(this);

                if (CfgHandle.iModuleType == (int)ModuleType.Contract && CfgHandle.ContractParmObj.IsPictureMode)
                {
                    mainWin.OcrMod.Img_RotateRight(mainWin); //for OCR图片模式
                    return;
                }

                CameraHelp.Display_RotateRight(mainWin);
                CfgHandle.isLeftBt = false;
                CfgHandle.isRightBt = true;

                // Right turns count down and wrap from 0 to 3, so one left turn and one right turn
                // bring the count back to where it started.
                CfgHandle.CamCanvasRotateCount--;
                if (CfgHandle.CamCanvasRotateCount < 0)
                {
                    CfgHandle.CamCanvasRotateCount = 3;
                }
            }
        }

        // 放大
        public void bt_zoomin_Click(object sender, RoutedEventArgs e)
        {
            MainWindow mainWin = (MainWindow)Window.GetWindow(this);

            if (CfgHandle.iModuleType == (int)ModuleType.Contract && CfgHandle.ContractParmObj.IsPictureMode)
            {
                mainWin.OcrMod.Img_ZoomIn(mainWin); //for OCR图片模式
                return;
            }

            CameraHelp.Display_ZoomIn(mainWin);
        }

        // 缩小
        public void bt_zoomout_Click(object sender, RoutedEventArgs e)
        {
            MainWindow mainWin = (MainWindow)Window.GetWindow(this);

            if (CfgHandle.iModuleType == (int)ModuleType.Contract && CfgHandle.ContractParmObj.IsPictureMode)
            {
                mainWin.OcrMod.Img_ZoomOut(mainWin); //for OCR图片模式
                return;
            }

 
            CameraHelp.Display_ZoomOut(mainWin);
        }
        
        //手动裁边
        public void bt_cut_Click(object sender, RoutedEventArgs e)
        {
            MainWindow mainWin = (MainWindow)Window.GetWindow(this);

            // Only the shoot, document, book, cert, barcode and invoice modules can show the
            // marker, each only when its own CutType is 2. Other modules and cut types leave the
            // marker's visibility as it was.
            if (CfgHandle.iModuleType == (int)ModuleType.Shoot) //拍照模块
            {
                if (CfgHandle.ShootParmObj.CutType == 2) //手动裁切
                {
                    mainWin.ManualCutMark.Visibility = Visibility.Visible;
                }  
            }
            else if (CfgHandle.iModuleType == (int)ModuleType.Document)  //文件模块
            {
                if (CfgHandle.DocumentParmObj.CutType == 2) //手动裁切
                {
                    mainWin.ManualCutMark.Visibility = Visibility.Visible;
                }
            }
            else if (CfgHandle.iModuleType == (int)ModuleType.Book) //书本模块
            {
                if (CfgHandle.BookParmObj.CutType == 2) //手动裁切
                {
                    mainWin.ManualCutMark.Visibility = Visibility.Visible;
                }
            }
            else if (CfgHandle.iModuleType == (int)ModuleType.Cert) //证件模块
            {
                if (CfgHandle.CertParmObj.CutType == 2) //手动裁切
                {
                    mainWin.ManualCutMark.Visibility = Visibility.Visible;
                }
            }
            else if (CfgHandle.iModuleType == (int)ModuleType.Barcode) //条码模块
            {
                if (CfgHandle.BarQrParmObj.CutType == 2) //手动裁切
                {
                    mainWin.ManualCutMark.Visibility = Visibility.Visible;
                }
            }
            else if (CfgHandle.iModuleType == (int)ModuleType.Invoice) //发票模块
            {
                if (CfgHandle.InvoiceParmObj.CutType == 2) //手动裁切
                {
                    mainWin.ManualCutMark.Visibility = Visibility.Visible;
                }
            }

            // Runs for every module and cut type, including when the marker was not made visible
            // above.
            CfgHandle.ManuaMarkInitRefresh(mainWin);
        }

        // 原始尺寸
        public void bt_truesize_Click(object sender, RoutedEventArgs e)
        {
            MainWindow mainWin = (MainWindow)Window.GetWindow(this);
            if (CfgHandle.iModuleType == (int)ModuleType.Contract && CfgHandle.ContractParmObj.IsPictureMode)
            {
                mainWin.OcrMod.Img_TrueSize(mainWin); //for OCR图片模式
                return;
            }
  
            CameraHelp.Display_TrueSize(mainWin);
        }

        //最佳尺寸
        public void bt_bestsize_Click(object sender, RoutedEventArgs e)
        {
            MainWindow mainWin = (MainWindow)Window.GetWindow(this);

            if (CfgHandle.iModuleType == (int)ModuleType.Contract && CfgHandle.ContractParmObj.IsPictureMode)
            {
                mainWin.OcrMod.Img_BestSize(mainWin); //for OCR图片模式
                return;
            }

            CameraHelp.Display_BestSize(mainWin);
        }

        private delegate void FocusDelegate();

        /// <summary>
        /// FocusPro works on window elements, so the background thread started by bt_focus_Click
        /// only queues it onto the control's dispatcher with BeginInvoke and then ends.
        /// </summary>
        private void ToFocus()
        {
            this.Dispatcher.BeginInvoke(new FocusDelegate(FocusPro), new object[] { });
        }

        /// <summary>
        /// Closes the selected device, then reruns the main window's resolution-change handler,
        /// passing a null sender and null arguments.
        /// </summary>
        private void FocusPro()
        {
            MainWindow mainWin = (MainWindow)Window.GetWindow(this);
            int index = mainWin.DevNameCbBox.SelectedIndex;
            CameraHelp.CloseDevice(index);
            mainWin.ResolutionCbBox_SelectionChanged(null, null);
        }

        //对焦
        public void bt_focus_Click(object sender, RoutedEventArgs e)
        {
            MainWindow mainWin = (MainWindow)Window.GetWindow(this);
            int index = mainWin.DevNameCbBox.SelectedIndex;
            // GetDeviceVidPid returns a pointer to an ANSI string, which is converted here for
            // comparison. One exact id string takes the close-and-reset path on a separate thread;
            // every other device gets ManualFocus on the selected index.
            string vid_pid = Marshal.PtrToStringAnsi(CameraHelp.GetDeviceVidPid(index));
            if (vid_pid == "VID_2B18&PID_0200")
            {
                System.Threading.Thread th = new System.Threading.Thread(new System.Threading.ThreadStart(ToFocus));
                th.Start();
            }
            else
            {
                CameraHelp.ManualFocus(index);
            }
        }
        
        //辅助相机功能按钮
        private void bt_assistcam_Click(object sender, RoutedEventArgs e)
        {
            // At least two devices must be present; otherwise tip 19 is shown and nothing opens.
            if (CameraHelp.GetDeviceCount() < 2)
            {
                
                MsgDialog msgDialog = new MsgDialog(null);
                msgDialog.TipsIndex = 19; //辅助相机不存在
                msgDialog.ShowDialog();
                return;
            }

            MainWindow mainWin = (MainWindow)Window.GetWindow(this);
            // The button toggles: if the auxiliary camera is open it is closed, and the tooltip
            // goes back to the open text.
            if (CameraHelp.SlaveCamObj.OpenStatus) //辅助摄像头已经打开
            {
                CameraHelp.fun_CloseSlaveCamera(mainWin);
                bt_assistcam.SetResourceReference(ImageButton.ToolTipProperty, "ToolTips_AssistCam");                               
            }
            else //尝试打开辅助摄像头
            { 
                // When index 1 is selected in the device list and the main camera is open, opening
                // is refused with tip 20.
                if(mainWin.DevNameCbBox.SelectedIndex == 1 ) //主摄像头已打开
                {
                    if(CameraHelp.MainCamObj.OpenStatus)
                    {
                        MsgDialog msgDialog = new MsgDialog(null);
                        msgDialog.TipsIndex = 20;
                        msgDialog.ShowDialog();
                        return;                        
                    }

                }

                bool ret = false;
                ret = CameraHelp.fun_OpenSlaveCamera(mainWin);
                // On failure the same tip 20 is shown and the second preview image is cleared, and
                // the tooltip keeps its open text.
                if (!ret)
                {
                    MsgDialog msgDialog = new MsgDialog(null);
                    msgDialog.TipsIndex = 20;
                    msgDialog.ShowDialog();
                    mainWin.CameraPreview2.Source = null;                         
                }
                else
                {
                   bt_assistcam.SetResourceReference(ImageButton.ToolTipProperty, "ToolTips_CloseAssistCam"); 
                }
            }

        }

        // 全屏
        private bool isScreenFull = false;
        /// <summary>
        /// Visibility of the photo and combine panels just before entering full screen, restored on
        /// leaving it; the other four panels are always made visible again.
        /// </summary>
        private bool PhotoPanelViFlag = false;
        private bool CombinePanelViFlag = false;
        private void bt_fullscreen_Click(object sender, RoutedEventArgs e)
        {
            MainWindow mainWin = (MainWindow)Window.GetWindow(this);
            // Entering full screen collapses all six panels. The two flags must be read before
            // collapsing, because IsVisible would be false afterwards.
            if (!this.isScreenFull)
            {
                PhotoPanelViFlag = mainWin.PhotoPanel.IsVisible;
                CombinePanelViFlag = mainWin.CombinePanel.IsVisible;
                this.isScreenFull = true;
                mainWin.TopPanel.Visibility = Visibility.Collapsed;
                mainWin.FunctionPanel.Visibility = Visibility.Collapsed;
                mainWin.PhotoPanel.Visibility = Visibility.Collapsed;
                mainWin.CombinePanel.Visibility = Visibility.Collapsed;
                mainWin.RightPanel.Visibility = Visibility.Collapsed;
                mainWin.BottomPanel.Visibility = Visibility.Collapsed;
            }
            else
            {
                this.isScreenFull = false;
                mainWin.TopPanel.Visibility = Visibility.Visible;
                mainWin.FunctionPanel.Visibility = Visibility.Visible;
                if (PhotoPanelViFlag)
                {
                    mainWin.PhotoPanel.Visibility = Visibility.Visible;
                }
                else
                {
                    mainWin.PhotoPanel.Visibility = Visibility.Collapsed;
                }
                if (CombinePanelViFlag)
                {
                    mainWin.CombinePanel.Visibility = Visibility.Visible;
                }
                else
                {
                    mainWin.CombinePanel.Visibility = Visibility.Collapsed;
                }
                mainWin.RightPanel.Visibility = Visibility.Visible;
                mainWin.BottomPanel.Visibility = Visibility.Visible;
            }
        }
    }
}
