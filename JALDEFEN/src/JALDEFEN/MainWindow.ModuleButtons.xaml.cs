/*
 * Switches the main window between its capture modules and handles the skin, settings, help,
 * editor and thumbnail-list actions. Each module handler follows the same order. If the window is
 * in U-disk mode it first switches the board back to camera. It then shows its own panel and
 * collapses the other eight, stores the new mode in the shared CfgHandle.iModuleType, and
 * refreshes the buttons and icons for that mode. Next it calls ChangeModule_CloseAutoWise and the
 * panel's ModuleChangeEvent, resets the camera extras, and ends with ShowCameraOrImage. Since the
 * UI helpers read the mode passed to them, iModuleType must be set before they run. ShowAtList
 * adds a captured file as a thumbnail to one of the two lists, skipping files already listed.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media.Imaging;
using System.IO;

using Microsoft.Win32;

using JALDEFEN.ToolControl;
using JALDEFEN.Http;
using System.Windows.Threading;
using JALDEFEN.Database;
using JALDEFEN.DataHandle;
using System.Security.Permissions;
using JALDEFEN.idcard;
using RisCaptureLib.RisCaptureWork;
using JALDEFEN.DialogWindow;
using JALDEFEN.Chive;

using JALDEFEN.OSSAPI;
using JALDEFEN.Msgbox;

using JALDEFEN.Contract;
using System.Windows.Media.Animation;
using JALDEFEN.ScanCaptureModule.ChangeButton;

namespace JALDEFEN
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Holds the number of logical drives counted just before the last U-disk/camera switch
        /// command was sent; SwitchUdiskOrCameraMode is the only code here that writes it.
        /// </summary>
        private int TmpDriverCount = 0;
        
        /// <summary>
        /// Created by SetBt_Click; public so other code can reach the open settings window.
        /// </summary>
        public OtherSetWindow iOtherSetWindow;
        /// <summary>
        /// Null until the first help click; after that the same instance is reused and only its
        /// visibility is toggled.
        /// </summary>
        private SupportWindow iSupportWindow;
        public SkinSeletcWindow iSkinSeletcWindow;
        /// <summary>
        /// When true, ShowAtList inserts new thumbnails at InsertPosition instead of appending them
        /// and scrolling to the end.
        /// </summary>
        bool isInsertImage = false;
       /// <summary>
       /// Index used for the insert when isInsertImage is true; it must be between 0 and the target
       /// list's count, or the insert throws and ShowAtList swallows the error.
       /// </summary>
       int InsertPosition = 0;
        /// <summary>
        /// Restores the normal skin-button image when the pointer leaves, choosing the image for
        /// the current skin; skin types 0 and 2 share the same image, and any other value leaves
        /// the current image unchanged.
        /// </summary>
        private void skinbt_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if(CfgHandle.SkinType==0)
            {
                skinbt.Source = new BitmapImage(new Uri("/Images/skin_n.png", UriKind.Relative));
            }    
            else if(CfgHandle.SkinType == 1)
            {
                skinbt.Source = new BitmapImage(new Uri("/Images/skin_n_B.png", UriKind.Relative));
            }     
            else if (CfgHandle.SkinType == 2)
            {
                skinbt.Source = new BitmapImage(new Uri("/Images/skin_n.png", UriKind.Relative));
            }

        }

        /// <summary>
        /// Places the skin picker near the window's top-right corner: 20 px from the top and 400 px
        /// in from the right edge. For example, Left 100 and ActualWidth 1280 give Left 980.
        /// iSkinSeletcWindow must already be assigned, or this throws.
        /// </summary>
        private void skinbt_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            iSkinSeletcWindow.Top = 20;
            iSkinSeletcWindow.Left = this.Left + this.ActualWidth - 400;
            iSkinSeletcWindow.Show();
        }
        
        ////-- Udisk or camera change   changeType= 1-camera   changeType=0-udisk
        public void SwitchUdiskOrCameraMode(int changeType)
        {
            int ret = -1;
            // The drive count is taken before the command goes out, so it reflects the drives
            // present before the board changes mode.
            string[] list = Environment.GetLogicalDrives();
            TmpDriverCount = list.Length;

            //// close the usb transfer port
            CloseHidDevice();
            //// open the ush port
            OpenHidDevice();

            //// send the cmd to the capture board
            if (UsartHelp.ch340Flag)
            {
                UsartHelp.mSerialPort.Write(txbufToUdisk, 0, txbufToUdisk.Length);
                ret = 0;
            }
            else
            {
                // On the HID path, any non-zero return counts as a failure.
                ret = CameraHelp.SendHidCmd((int)webCamCtl.SP_UDISK.BW_OFF);
            }
            // On failure the user gets the U-disk error tip and no wait dialog is started, so the
            // mode switch is abandoned at this point.
            if (ret != 0)
            {
                MsgDialog iMsgDialog = new MsgDialog();
                iMsgDialog.TipsIndex = (int)MsgInfo_Index.UDisk_Fail;
                iMsgDialog.ShowDialog();
                return;
            }
            /// show the udisk wait dialog
            StartUdiskWaitDialog(changeType);
        }

        /// <summary>
        /// Redraws the video into the resized canvas, but only while the main camera is open; with
        /// the camera closed, resizing does nothing here.
        /// </summary>
        private void CamCanvas_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (CameraHelp.MainCamObj.OpenStatus == true)
            {
                CameraHelp.Display_VideoShow(this);
            }
        }

        /// <summary>
        /// Switches to the ordinary shooting module (Module_Ordinary). The photo list is hidden,
        /// and the assist camera is closed because this mode uses one camera.
        /// </summary>
        public void ShootBt_Click(object sender, RoutedEventArgs e)
        {
            if (CfgHandle.iModuleType == (int)BsAppModuletype.Module_Udisk)
            {
                // Must run while iModuleType still holds Module_Udisk, so it comes before the new
                // mode is stored below.
                this.SwitchUdiskOrCameraMode((int)ChangeModeType.Auto2Camera);
            }
            //-- 设置视频参考线
            CameraHelp.SetShowReferenceLine(false);
            DocumentMod.Visibility = Visibility.Collapsed;
            BooktMod.Visibility = Visibility.Collapsed;
            CertMod.Visibility = Visibility.Collapsed;
            RecordtMod.Visibility = Visibility.Collapsed;
            BarQrMod.Visibility = Visibility.Collapsed;
            UdiskMod.Visibility = Visibility.Collapsed;
            ShootMod.Visibility = Visibility.Visible;
            OcrMod.Visibility = Visibility.Collapsed;
            ContractMod.Visibility = Visibility.Collapsed;
            bt_shoot.SetResourceReference(Button.ContentProperty, "BTtxt_Shoot");
            // The new mode is stored here, before the UI helpers and ChangeModule_CloseAutoWise,
            // which all receive it as an argument.
            CfgHandle.iModuleType = (int)BsAppModuletype.Module_Ordinary;
            UiHelper.UpdateFuntionButtonUI(this, CfgHandle.iModuleType);
            UiHelper.UpdateFunImgIcon(this, CfgHandle.iModuleType);
            // The selected camera index is read here for the barcode-recognition call further
            // down.
            int cameraSelectIndex = DevNameCbBox.SelectedIndex;
            bt_export.Visibility = System.Windows.Visibility.Visible;
            PhotoPanel.Visibility = System.Windows.Visibility.Collapsed;
            CombinePanel.Visibility = Visibility.Collapsed;
            iIdInfoWindow.Visibility = System.Windows.Visibility.Hidden;
            CfgHandle.ChangeModule_CloseAutoWise(this, CfgHandle.iModuleType, false);
            ShootMod.ModuleChangeEvent();
            ////////-- add for usb camera
            tool_ctl.bt_assistcam.Visibility = System.Windows.Visibility.Collapsed;
            // Any running slave camera is closed and joined-camera images are turned off, so the
            // next capture uses only the main camera.
            if (CameraHelp.SlaveCamObj.OpenStatus == true)
            {
                CameraHelp.fun_CloseSlaveCamera(this);
            }
            CfgHandle.pJoinCameraImg = false;
            //// set the zhanpin param
            CameraHelp.SetZhanPinParams(false, 0, 0, 0, 0, 0, 0);
            //-- 设置条码识别 ;
            CameraHelp.SetRecogBarQrCode(cameraSelectIndex, (int)eRecogProcess.Disable);
            // The manual-mark state is refreshed before ShowCameraOrImage redraws the view for the
            // new mode.
            CfgHandle.ManuaMarkInitRefresh(this);
            tool_ctl.bt_set.Visibility = Visibility.Visible;
            tool_ctl.bt_focus.Visibility = Visibility.Visible;
            tool_ctl.Visibility = System.Windows.Visibility.Visible;
            CfgHandle.ShowCameraOrImage(CfgHandle.iModuleType, this);
            this.Focus();
        }

        /// <summary>
        /// Switches to the document module, which keeps the photo list visible and offers the
        /// assist camera when more than one device is present.
        /// </summary>
        public void DocumentBt_Click(object sender, RoutedEventArgs e)
        {
            if (CfgHandle.iModuleType == (int)BsAppModuletype.Module_Udisk)
            {
                this.SwitchUdiskOrCameraMode((int)ChangeModeType.Auto2Camera);
            }
            // Coming from the OCR scan mode, which keeps its own photo list, the numbering and the
            // list are reset so OCR pictures do not carry over into this mode.
            if (CfgHandle.iModuleType == (int)BsAppModuletype.Module_UDisk_Scan) ////重命名与ocr模式下的photo分开判断
            {
                CfgHandle.photoOrder = 0;
                PhotoList.Items.Clear();
            }
            //-- 设置视频参考线
            CameraHelp.SetShowReferenceLine(false);
            DocumentMod.Visibility = Visibility.Visible;
            BooktMod.Visibility = Visibility.Collapsed;
            CertMod.Visibility = Visibility.Collapsed;
            BarQrMod.Visibility = Visibility.Collapsed;
            RecordtMod.Visibility = Visibility.Collapsed;
            ShootMod.Visibility = Visibility.Collapsed;
            UdiskMod.Visibility = Visibility.Collapsed;
            OcrMod.Visibility = Visibility.Collapsed;
            ContractMod.Visibility = Visibility.Collapsed;
            bt_shoot.SetResourceReference(Button.ContentProperty, "BTtxt_Shoot");
            CfgHandle.iModuleType = (int)BsAppModuletype.Module_Document;
            UiHelper.UpdateFuntionButtonUI(this, CfgHandle.iModuleType);
            UiHelper.UpdateFunImgIcon(this, CfgHandle.iModuleType);
            int cameraSelectIndex = DevNameCbBox.SelectedIndex;
            bt_export.Visibility = System.Windows.Visibility.Visible;
            PhotoPanel.Visibility = System.Windows.Visibility.Visible;
            CombinePanel.Visibility = Visibility.Collapsed;
            iIdInfoWindow.Visibility = System.Windows.Visibility.Hidden;
            ////-- add for cam and merge pic make
            UpdateSelectBtIcon();
            CfgHandle.ChangeModule_CloseAutoWise(this, CfgHandle.iModuleType, false);
            DocumentMod.ModuleChangeEvent();
            // The assist-camera button appears only with two or more devices; with zero or one
            // device it stays collapsed.
            int devCount = CameraHelp.GetDeviceCount();
            if (devCount > 1)
            {
                tool_ctl.bt_assistcam.Visibility = System.Windows.Visibility.Visible;
            }
            else
            {
                tool_ctl.bt_assistcam.Visibility = System.Windows.Visibility.Collapsed;
            }
            //// set the zhanpin param
            CameraHelp.SetZhanPinParams(false, 0, 0, 0, 0, 0, 0);
            //-- 设置条码识别 ;
            CameraHelp.SetRecogBarQrCode(cameraSelectIndex, (int)eRecogProcess.Disable);
            // mSetWindow is only touched after the video settings window has been run once;
            // document mode allows joined cameras, so the group box is enabled.
            if (CfgHandle.pVideoSetWindowHaveRun == true)
            {
                tool_ctl.mSetWindow.JoinCamGroupBox.IsEnabled = true;
            }
            tool_ctl.bt_set.Visibility = Visibility.Visible;
            tool_ctl.bt_focus.Visibility = Visibility.Visible;
            tool_ctl.Visibility = System.Windows.Visibility.Visible;
            CfgHandle.ManuaMarkInitRefresh(this);
            CfgHandle.ShowCameraOrImage(CfgHandle.iModuleType, this);
            this.Focus();
        }
        /// <summary>
        /// Switches to book mode. Unlike the other modules it turns the video reference line on,
        /// leaves the ZhanPin parameters unchanged, and hides the frame-merge area.
        /// </summary>
        public void BookBt_Click(object sender, RoutedEventArgs e)
        {
            if (CfgHandle.iModuleType == (int)BsAppModuletype.Module_Udisk)
            {
                this.SwitchUdiskOrCameraMode((int)ChangeModeType.Auto2Camera);
            }
            // Same reset as in DocumentBt_Click: leaving the OCR scan mode restarts the photo
            // numbering and empties PhotoList.
            if (CfgHandle.iModuleType == (int)BsAppModuletype.Module_UDisk_Scan)
            {
                CfgHandle.photoOrder = 0;
                PhotoList.Items.Clear();
            }
            //-- 设置视频参考线
            CameraHelp.SetShowReferenceLine(true);
            DocumentMod.Visibility = Visibility.Collapsed;
            BooktMod.Visibility = Visibility.Visible;
            CertMod.Visibility = Visibility.Collapsed;
            BarQrMod.Visibility = Visibility.Collapsed;
            RecordtMod.Visibility = Visibility.Collapsed;
            ShootMod.Visibility = Visibility.Collapsed;
            UdiskMod.Visibility = Visibility.Collapsed;
            OcrMod.Visibility = Visibility.Collapsed;
            ContractMod.Visibility = Visibility.Collapsed;
            bt_shoot.SetResourceReference(Button.ContentProperty, "BTtxt_Shoot");
            CfgHandle.iModuleType = (int)BsAppModuletype.Module_Book;
            UiHelper.UpdateFuntionButtonUI(this, CfgHandle.iModuleType);
            UiHelper.UpdateFunImgIcon(this, CfgHandle.iModuleType);
            int cameraSelectIndex = DevNameCbBox.SelectedIndex;
            bt_export.Visibility = System.Windows.Visibility.Visible;
            PhotoPanel.Visibility = System.Windows.Visibility.Visible;
            CombinePanel.Visibility = Visibility.Collapsed;
            iIdInfoWindow.Visibility = System.Windows.Visibility.Hidden;
            ////-- add for cam and merge pic make
            UpdateSelectBtIcon();
            CfgHandle.ChangeModule_CloseAutoWise(this, CfgHandle.iModuleType, false);
            BooktMod.ModuleChangeEvent();
            ////-- add for usb camera
            tool_ctl.bt_assistcam.Visibility = System.Windows.Visibility.Collapsed;
            if (CameraHelp.SlaveCamObj.OpenStatus == true)
            {
                CameraHelp.fun_CloseSlaveCamera(this);
            }
            CfgHandle.pJoinCameraImg = false;
            //// set the zhanpin param ; mode book not to use zhanpin
            //-- 设置条码识别 ;
            CameraHelp.SetRecogBarQrCode(cameraSelectIndex, (int)eRecogProcess.Disable);
            if (CfgHandle.pVideoSetWindowHaveRun == true)
            {
                // Book mode does not allow joined cameras, so the group box is disabled while the
                // settings window exists.
                tool_ctl.mSetWindow.JoinCamGroupBox.IsEnabled = false;
            }
            tool_ctl.bt_set.Visibility = Visibility.Visible;
            tool_ctl.bt_focus.Visibility = Visibility.Visible;
            tool_ctl.Visibility = System.Windows.Visibility.Visible;
            CfgHandle.ManuaMarkInitRefresh(this);
            // The frame-merge selection area is hidden only in book and OCR modes among these
            // handlers.
            MergeSelectArea.Visibility = Visibility.Collapsed;
            CfgHandle.ShowCameraOrImage(CfgHandle.iModuleType, this);
            this.Focus();
        }
        /// <summary>
        /// Switches to certificate mode, which shows CombinePanel instead of the photo list. Unlike
        /// the other handlers it leaves iIdInfoWindow's visibility as it is.
        /// </summary>
        public void CertBt_Click(object sender, RoutedEventArgs e)
        {
            if (CfgHandle.iModuleType == (int)BsAppModuletype.Module_Udisk)
            {
                this.SwitchUdiskOrCameraMode((int)ChangeModeType.Auto2Camera);
            }
            //-- 设置视频参考线
            CameraHelp.SetShowReferenceLine(false);
            DocumentMod.Visibility = Visibility.Collapsed;
            BooktMod.Visibility = Visibility.Collapsed;
            CertMod.Visibility = Visibility.Visible;
            BarQrMod.Visibility = Visibility.Collapsed;
            RecordtMod.Visibility = Visibility.Collapsed;
            ShootMod.Visibility = Visibility.Collapsed;
            UdiskMod.Visibility = Visibility.Collapsed;
            OcrMod.Visibility = Visibility.Collapsed;
            ContractMod.Visibility = Visibility.Collapsed;
            bt_shoot.SetResourceReference(Button.ContentProperty, "BTtxt_Shoot");
            CfgHandle.iModuleType = (int)BsAppModuletype.Module_Certificate;
            UiHelper.UpdateFuntionButtonUI(this, CfgHandle.iModuleType);
            UiHelper.UpdateFunImgIcon(this, CfgHandle.iModuleType);
            int cameraSelectIndex = DevNameCbBox.SelectedIndex;
            bt_export.Visibility = System.Windows.Visibility.Visible;
            PhotoPanel.Visibility = System.Windows.Visibility.Collapsed;
            // Among these handlers, only certificate mode makes CombinePanel visible; every other
            // handler collapses it.
            CombinePanel.Visibility = Visibility.Visible;
            CfgHandle.ChangeModule_CloseAutoWise(this, CfgHandle.iModuleType, false);
            CertMod.ModuleChangeEvent();
            ////-- add for usb camera
            tool_ctl.bt_assistcam.Visibility = System.Windows.Visibility.Collapsed;
            if (CameraHelp.SlaveCamObj.OpenStatus == true)
            {
                CameraHelp.fun_CloseSlaveCamera(this);
            }
            CfgHandle.pJoinCameraImg = false;
            //// set the zhanpin param
            CameraHelp.SetZhanPinParams(false, 0, 0, 0, 0, 0, 0);
            //-- 设置条码识别 ;
            CameraHelp.SetRecogBarQrCode(cameraSelectIndex, (int)eRecogProcess.Disable);
            if (CfgHandle.pVideoSetWindowHaveRun == true)
            {
                tool_ctl.mSetWindow.JoinCamGroupBox.IsEnabled = false;
            }
            tool_ctl.bt_set.Visibility = Visibility.Visible;
            tool_ctl.bt_focus.Visibility = Visibility.Visible;
            tool_ctl.Visibility = System.Windows.Visibility.Visible;
            CfgHandle.ManuaMarkInitRefresh(this);
            CfgHandle.ShowCameraOrImage(CfgHandle.iModuleType, this);
            this.Focus();
        }
        /// <summary>
        /// Switches to the barcode/QR module, stored as Module_Multimedia. Unlike its neighbours it
        /// does not collapse the assist-camera button and does not call SetRecogBarQrCode, so both
        /// keep their previous state.
        /// </summary>
        public void BarQrBt_Click(object sender, RoutedEventArgs e)
        {
            if (CfgHandle.iModuleType == (int)BsAppModuletype.Module_Udisk)
            {
                this.SwitchUdiskOrCameraMode((int)ChangeModeType.Auto2Camera);
            }
            //-- 设置视频参考线
            CameraHelp.SetShowReferenceLine(false);
            DocumentMod.Visibility = Visibility.Collapsed;
            BooktMod.Visibility = Visibility.Collapsed;
            CertMod.Visibility = Visibility.Collapsed;
            BarQrMod.Visibility = Visibility.Visible;
            RecordtMod.Visibility = Visibility.Collapsed;
            ShootMod.Visibility = Visibility.Collapsed;
            UdiskMod.Visibility = Visibility.Collapsed;
            OcrMod.Visibility = Visibility.Collapsed;
            ContractMod.Visibility = Visibility.Collapsed;
            bt_shoot.SetResourceReference(Button.ContentProperty, "BTtxt_Shoot");
            CfgHandle.iModuleType = (int)BsAppModuletype.Module_Multimedia;
            UiHelper.UpdateFuntionButtonUI(this, CfgHandle.iModuleType);
            UiHelper.UpdateFunImgIcon(this, CfgHandle.iModuleType);
            int cameraSelectIndex = DevNameCbBox.SelectedIndex;
            bt_export.Visibility = System.Windows.Visibility.Visible;
            PhotoPanel.Visibility = System.Windows.Visibility.Collapsed;
            CombinePanel.Visibility = Visibility.Collapsed;
            iIdInfoWindow.Visibility = System.Windows.Visibility.Hidden;
            CfgHandle.ChangeModule_CloseAutoWise(this, CfgHandle.iModuleType, false);
            BarQrMod.ModuleChangeEvent();
            ////-- add for usb camera
            if (CameraHelp.SlaveCamObj.OpenStatus == true)
            {
                CameraHelp.fun_CloseSlaveCamera(this);
            }
            CfgHandle.pJoinCameraImg = false;
            //// set the zhanpin param
            CameraHelp.SetZhanPinParams(false, 0, 0, 0, 0, 0, 0);
            if (CfgHandle.pVideoSetWindowHaveRun == true)
            {
                // Joined cameras stay enabled in this mode, as in document mode.
                tool_ctl.mSetWindow.JoinCamGroupBox.IsEnabled = true;
            }
            tool_ctl.bt_set.Visibility = Visibility.Visible;
            tool_ctl.bt_focus.Visibility = Visibility.Visible;
            tool_ctl.Visibility = System.Windows.Visibility.Visible;
            CfgHandle.ManuaMarkInitRefresh(this);
            CfgHandle.ShowCameraOrImage(CfgHandle.iModuleType, this);
            this.Focus();
        }
        /// <summary>
        /// Switches to video recording. The shoot button's text follows the recording flag, so
        /// returning here during a recording shows the stop caption. This handler does not set the
        /// reference line or refresh manual marks.
        /// </summary>
        public void RecordBt_Click(object sender, RoutedEventArgs e)
        {
            if (CfgHandle.iModuleType == (int)BsAppModuletype.Module_Udisk)
            {
                this.SwitchUdiskOrCameraMode((int)ChangeModeType.Auto2Camera);
            }
            DocumentMod.Visibility = Visibility.Collapsed;
            BooktMod.Visibility = Visibility.Collapsed;
            CertMod.Visibility = Visibility.Collapsed;
            BarQrMod.Visibility = Visibility.Collapsed;
            RecordtMod.Visibility = Visibility.Visible;
            ShootMod.Visibility = Visibility.Collapsed;
            UdiskMod.Visibility = Visibility.Collapsed;
            OcrMod.Visibility = Visibility.Collapsed;
            ContractMod.Visibility = Visibility.Collapsed;
            // iRecordFlag is read but not changed here; the caption reflects whatever recording
            // state is already held.
            if (CfgHandle.iRecordFlag == false)
            {
                bt_shoot.SetResourceReference(Button.ContentProperty, "BTtxt_StartRec");
            }
            else
            {
                bt_shoot.SetResourceReference(Button.ContentProperty, "BTtxt_StoptRec");
            }
            CfgHandle.iModuleType = (int)BsAppModuletype.Module_Video;
            UiHelper.UpdateFuntionButtonUI(this, CfgHandle.iModuleType);
            UiHelper.UpdateFunImgIcon(this, CfgHandle.iModuleType);
            int cameraSelectIndex = DevNameCbBox.SelectedIndex;
            bt_export.Visibility = System.Windows.Visibility.Visible;
            PhotoPanel.Visibility = System.Windows.Visibility.Collapsed;
            CombinePanel.Visibility = Visibility.Collapsed;
            iIdInfoWindow.Visibility = System.Windows.Visibility.Hidden;
            CfgHandle.ChangeModule_CloseAutoWise(this, CfgHandle.iModuleType, false);
            RecordtMod.ModuleChangeEvent();
            ////-- add for usb camera
            tool_ctl.bt_assistcam.Visibility = System.Windows.Visibility.Collapsed;
            if (CameraHelp.SlaveCamObj.OpenStatus == true)
            {
                CameraHelp.fun_CloseSlaveCamera(this);
            }
            CfgHandle.pJoinCameraImg = false;
            //// set the zhanpin param
            CameraHelp.SetZhanPinParams(false, 0, 0, 0, 0, 0, 0);
            //-- 设置条码识别 ;
            CameraHelp.SetRecogBarQrCode(cameraSelectIndex, (int)eRecogProcess.Disable);
            if (CfgHandle.pVideoSetWindowHaveRun == true)
            {
                tool_ctl.mSetWindow.JoinCamGroupBox.IsEnabled = false;
            }
            tool_ctl.bt_set.Visibility = Visibility.Visible;
            tool_ctl.bt_focus.Visibility = Visibility.Visible;
            tool_ctl.Visibility = System.Windows.Visibility.Visible;
            CfgHandle.ShowCameraOrImage(CfgHandle.iModuleType, this);
            this.Focus();
        }
        /// <summary>
        /// Switches to U-disk mode; a click while already in this mode returns at once, so the
        /// switch command is never sent twice.
        /// </summary>
        private void UdiskBt_Click(object sender, RoutedEventArgs e)
        {
            if (CfgHandle.iModuleType == (int)BsAppModuletype.Module_Udisk)
            {
                return;
            }
            DocumentMod.Visibility = Visibility.Collapsed;
            BooktMod.Visibility = Visibility.Collapsed;
            CertMod.Visibility = Visibility.Collapsed;
            BarQrMod.Visibility = Visibility.Collapsed;
            RecordtMod.Visibility = Visibility.Collapsed;
            ShootMod.Visibility = Visibility.Collapsed;
            UdiskMod.Visibility = Visibility.Visible;
            OcrMod.Visibility = Visibility.Collapsed;
            ContractMod.Visibility = Visibility.Collapsed;
            CfgHandle.iModuleType = (int)BsAppModuletype.Module_Udisk;
            UiHelper.UpdateFuntionButtonUI(this, CfgHandle.iModuleType);
            UiHelper.UpdateFunImgIcon(this, CfgHandle.iModuleType);

            // With the auto-wise flag set, ChangeModule_CloseAutoWise is called with true to
            // handle the U-disk switch; otherwise the switch command is sent directly. Exactly one
            // of the two paths runs.
            if (CfgHandle.iAutoWiseFlag == true)
            {
                bool UDiskAutoSwitchFlag = true;
                CfgHandle.ChangeModule_CloseAutoWise(this, CfgHandle.iModuleType, UDiskAutoSwitchFlag);
            }
            else
            {
                SwitchUdiskOrCameraMode((int)ChangeModeType.Camera2UDisk);
            }

            if (CfgHandle.pVideoSetWindowHaveRun == true)
            {
                tool_ctl.mSetWindow.JoinCamGroupBox.IsEnabled = false;
            }
            // Only the module panels, mode and UI are updated here. The shoot caption, export
            // button and camera extras are left as they were.
            CfgHandle.ShowCameraOrImage(CfgHandle.iModuleType, this);
            this.Focus();
        }

        /// <summary>
        /// Opens the settings window as a non-modal child of the main window. While
        /// pOtherSetWindowHaveRun is true further clicks are ignored; this method only sets the
        /// flag, so another window opens only after something else clears it.
        /// </summary>
        private void SetBt_Click(object sender, RoutedEventArgs e)
        {
            if (CfgHandle.pOtherSetWindowHaveRun == true)
            {
                return;
            }
            iOtherSetWindow = new OtherSetWindow();
            iOtherSetWindow.Owner = this;
            iOtherSetWindow.Show();
            CfgHandle.pOtherSetWindowHaveRun = true;
            this.Focus();
        }
        /// <summary>
        /// Switches to the OCR/scan module (Module_UDisk_Scan). The export button and the whole
        /// tool bar are hidden, and thumbnails from the preview list are copied into the photo
        /// list.
        /// </summary>
        public void OcrBt_Click(object sender, RoutedEventArgs e)
        {
            if (CfgHandle.iModuleType == (int)BsAppModuletype.Module_Udisk)
            {
                this.SwitchUdiskOrCameraMode((int)ChangeModeType.Auto2Camera);
            }
            DocumentMod.Visibility = Visibility.Collapsed;
            BooktMod.Visibility = Visibility.Collapsed;
            CertMod.Visibility = Visibility.Collapsed;
            BarQrMod.Visibility = Visibility.Collapsed;
            RecordtMod.Visibility = Visibility.Collapsed;
            ShootMod.Visibility = Visibility.Collapsed;
            UdiskMod.Visibility = Visibility.Collapsed;
            OcrMod.Visibility = Visibility.Visible;
            ContractMod.Visibility = Visibility.Collapsed;
            // The shoot button takes the OCR caption in this mode.
            bt_shoot.SetResourceReference(Button.ContentProperty, "BTtxt_OCRex");
            CfgHandle.iModuleType = (int)BsAppModuletype.Module_UDisk_Scan;
            UiHelper.UpdateFuntionButtonUI(this, CfgHandle.iModuleType);
            UiHelper.UpdateFunImgIcon(this, CfgHandle.iModuleType);
            int cameraSelectIndex = DevNameCbBox.SelectedIndex;
            bt_export.Visibility = System.Windows.Visibility.Collapsed;
            PhotoPanel.Visibility = System.Windows.Visibility.Visible;
            CombinePanel.Visibility = Visibility.Collapsed;
            iIdInfoWindow.Visibility = System.Windows.Visibility.Hidden;
            ////-- add for cam and merge pic make
            UpdateSelectBtIcon();
            CfgHandle.ChangeModule_CloseAutoWise(this, CfgHandle.iModuleType, false);
            OcrMod.ModuleChangeEvent();
            ////-- add for usb camera
            tool_ctl.bt_assistcam.Visibility = System.Windows.Visibility.Collapsed;
            if (CameraHelp.SlaveCamObj.OpenStatus == true)
            {
                CameraHelp.fun_CloseSlaveCamera(this);
            }
            CfgHandle.pJoinCameraImg = false;
            //// set the zhanpin param
            CameraHelp.SetZhanPinParams(false, 0, 0, 0, 0, 0, 0);
            //-- 设置条码识别 ;
            CameraHelp.SetRecogBarQrCode(cameraSelectIndex, (int)eRecogProcess.Disable);
            if (CfgHandle.pVideoSetWindowHaveRun == true)
            {
                tool_ctl.mSetWindow.JoinCamGroupBox.IsEnabled = false;
            }          
            // Unlike other modes, the whole tool control is collapsed, so settings and focus are
            // not reachable here.
            tool_ctl.Visibility = System.Windows.Visibility.Collapsed;
            CfgHandle.ManuaMarkInitRefresh(this);
            // The preview copy runs after the mode and marks are set and before the view is
            // redrawn, so the photo list is filled by the time the OCR view is shown.
            OcrMod.PreviewListImgToPhotoList(this);
            //-- 隐藏帧画面合成功能
            MergeSelectArea.Visibility = Visibility.Collapsed;
            CfgHandle.ShowCameraOrImage(CfgHandle.iModuleType, this);
            this.Focus();
        }
        /// <summary>
        /// Switches to contract generation. In picture mode the camera setting and focus buttons
        /// are hidden, and an image import is opened once the view is shown.
        /// </summary>
        public void ContractBt_Click(object sender, RoutedEventArgs e)
        {
            if (CfgHandle.iModuleType == (int)BsAppModuletype.Module_Udisk)
            {
                this.SwitchUdiskOrCameraMode((int)ChangeModeType.Auto2Camera);
            }
            //-- 设置视频参考线
            CameraHelp.SetShowReferenceLine(false);
            DocumentMod.Visibility = Visibility.Collapsed;
            BooktMod.Visibility = Visibility.Collapsed;
            CertMod.Visibility = Visibility.Collapsed;
            BarQrMod.Visibility = Visibility.Collapsed;
            RecordtMod.Visibility = Visibility.Collapsed;
            ShootMod.Visibility = Visibility.Collapsed;
            UdiskMod.Visibility = Visibility.Collapsed;
            OcrMod.Visibility = Visibility.Collapsed;
            ContractMod.Visibility = Visibility.Visible;
            bt_shoot.SetResourceReference(Button.ContentProperty, "BTtxt_Generate");
            
            CfgHandle.iModuleType = (int)BsAppModuletype.Module_Contract;
            UiHelper.UpdateFuntionButtonUI(this, CfgHandle.iModuleType);
            UiHelper.UpdateFunImgIcon(this, CfgHandle.iModuleType);
            int cameraSelectIndex = DevNameCbBox.SelectedIndex;
            bt_export.Visibility = System.Windows.Visibility.Visible;
            PhotoPanel.Visibility = System.Windows.Visibility.Collapsed;
            CombinePanel.Visibility = Visibility.Collapsed;
            iIdInfoWindow.Visibility = System.Windows.Visibility.Hidden;
            CfgHandle.ChangeModule_CloseAutoWise(this, CfgHandle.iModuleType, false);
            ContractMod.ModuleChangeEvent();
            //-- add for usb camera
            tool_ctl.bt_assistcam.Visibility = System.Windows.Visibility.Collapsed;
            if (CameraHelp.SlaveCamObj.OpenStatus == true)
            {
                CameraHelp.fun_CloseSlaveCamera(this);
            }
            CfgHandle.pJoinCameraImg = false;
            //// set the zhanpin param
            CameraHelp.SetZhanPinParams(false, 0, 0, 0, 0, 0, 0);
            //-- 设置条码识别 ;
            CameraHelp.SetRecogBarQrCode(cameraSelectIndex, (int)eRecogProcess.Disable);
            if (CfgHandle.pVideoSetWindowHaveRun == true)
            {
                tool_ctl.mSetWindow.JoinCamGroupBox.IsEnabled = false;
            }
            // Picture mode works from imported images rather than live video, so the camera
            // setting and focus buttons are hidden.
            if (CfgHandle.ContractParmObj.IsPictureMode == true)
            {
                tool_ctl.bt_set.Visibility = Visibility.Collapsed;
                tool_ctl.bt_focus.Visibility = Visibility.Collapsed;              
            }
            else
            {
                tool_ctl.bt_set.Visibility = Visibility.Visible;
                tool_ctl.bt_focus.Visibility = Visibility.Visible;
            } 
            tool_ctl.Visibility = System.Windows.Visibility.Visible;
            CfgHandle.ManuaMarkInitRefresh(this);
            CfgHandle.ShowCameraOrImage(CfgHandle.iModuleType, this);
            // The import is opened only after ShowCameraOrImage, so the contract view is in place
            // before the import starts.
            if (CfgHandle.ContractParmObj.IsPictureMode == true) { ContractMod.OpenImportImage(); }
            this.Focus();
        }

        /// <summary>
        /// Launches the external editor from the edit folder under the startup path. First it lays
        /// out its Language.xml files: removed for English and Traditional Chinese, copied from
        /// edit\lang for any other language.
        /// </summary>
        private void EditBt_Click(object sender, RoutedEventArgs e)
        {
            string fileName = System.Windows.Forms.Application.StartupPath + "\\edit\\Browser.exe";
            // For these two languages, both copies of Language.xml are deleted. Missing files are
            // skipped, and file errors are swallowed so the editor still starts.
            if (CfgHandle.pLangusge == (int)LanguageID.Language_EN || CfgHandle.pLangusge == (int)LanguageID.Language_TW)
            {
                try
                {
                    string lang_file_path = System.Windows.Forms.Application.StartupPath + "\\edit\\NimoPrint\\Language.xml";
                    string lang_upper_path = System.Windows.Forms.Application.StartupPath + "\\edit\\Language.xml";
                    if (System.IO.File.Exists(lang_file_path))
                    {
                        System.IO.File.Delete(lang_file_path);
                    }
                    if (System.IO.File.Exists(lang_upper_path))
                    {
                        System.IO.File.Delete(lang_upper_path);
                    }
                }
                catch (Exception) {}
            }
            else
            {
                try
                {
                    string lang_orgin_path = System.Windows.Forms.Application.StartupPath + "\\edit\\lang\\Language.xml";
                    string lang_file_path = System.Windows.Forms.Application.StartupPath + "\\edit\\NimoPrint\\Language.xml";
                    string lang_upper_path = System.Windows.Forms.Application.StartupPath + "\\edit\\Language.xml";
                    // The copies overwrite any existing files. If the source file is absent
                    // nothing is copied and the editor uses whatever files are already there.
                    if (System.IO.File.Exists(lang_orgin_path))
                    {
                        System.IO.File.Copy(lang_orgin_path, lang_file_path, true);
                        System.IO.File.Copy(lang_orgin_path, lang_upper_path, true);
                    }
                }
                catch (Exception) {}
            }
            // The editor is started with an empty argument list, and only if its executable
            // exists; otherwise the click does nothing.
            if (System.IO.File.Exists(fileName))
            {
                string[] localStr = new string[0];
                CfgHandle.StartProcess(fileName, localStr);
            }
        }

        /// <summary>
        /// The first click creates the support window and shows it modally, blocking until it
        /// closes. Later clicks reuse that instance and only flip its visibility between Visible
        /// and Collapsed.
        /// </summary>
        void HelpBt_Click(object sender, RoutedEventArgs e)
        {
            if (iSupportWindow == null)
            {
                iSupportWindow = new SupportWindow();
                iSupportWindow.ShowDialog();
            }
            else
            {
                if (iSupportWindow.Visibility == Visibility.Collapsed)
                {
                    iSupportWindow.Visibility = Visibility.Visible;
                }
                else
                {
                    iSupportWindow.Visibility = Visibility.Collapsed;
                }
            }
            this.Focus();
        }

        /// <summary>
        /// Adds the image at filepath as an sw×sh thumbnail. In ordinary mode it goes into
        /// PreviewImgList, unselected; in multi-page mode it goes into PhotoList, numbered and
        /// selected. Any exception is swallowed, so a failed load simply adds nothing.
        /// </summary>
        public void ShowAtList(string filepath, int sw, int sh, bool showflag)
        {
            try
            {

                // Memory is cleared before each thumbnail is built, even when the file turns out
                // to be missing or already listed.
                CameraHelp.ClearMemory();
                if (File.Exists(filepath) == true)
                {
                    // Duplicates are found by exact path string in either list. A path already in
                    // either list returns early, even if it would go into the other list.
                    for (int i = 0; i < PreviewImgList.Items.Count; i++)
                    {
                        PreviewItem temp = (PreviewItem)PreviewImgList.Items[i];
                        if (temp.FilePath == filepath)
                        {
                            return;
                        }
                    }
                    for (int i = 0; i < PhotoList.Items.Count; i++)
                    {
                        PreviewItem temp = (PreviewItem)PhotoList.Items[i];
                        if (temp.FilePath == filepath)
                        {
                            return;
                        }
                    }
                    // When showflag is false, the checks above still run but nothing is added.
                    if (showflag == true)
                    {
                        PreviewItem iPreviewItem = new PreviewItem();
                        iPreviewItem.SourceImage = CfgHandle.CreateImageSourceThumbnia(filepath, sw, sh, (int)ScaleValType.Original);

                        // The display name is the text after the last backslash. For example,
                        // C:\img\a.jpg gives pos 6 and name a.jpg. A path without a backslash
                        // gives pos -1 and keeps the whole string.
                        int pos = filepath.LastIndexOf("\\");
                        string name = filepath.Substring(pos + 1, filepath.Length - pos - 1);
                        iPreviewItem.FileName = name;
                        iPreviewItem.FilePath = filepath;

                        if (CfgHandle.IsMultiPageMode(this) == false)
                        {//-- ordinary mode
                            iPreviewItem.IsSelect = false;
                            if (isInsertImage == false)
                            {
                                PreviewImgList.Items.Add(iPreviewItem);
                                PreviewImgList.ScrollIntoView(PreviewImgList.Items[PreviewImgList.Items.Count - 1]);
                            }
                            else {
                                // An insert does not scroll the list; only an appended item is
                                // scrolled into view.
                                PreviewImgList.Items.Insert(InsertPosition, iPreviewItem);
                            }
                        }
                        else
                        {
                            // In multi-page mode, photoOrder is shared numbering: if it is 3, this
                            // item is labelled 4. Inserting at InsertPosition does not renumber
                            // the items after it.
                            CfgHandle.photoOrder++;
                            iPreviewItem.Order = Convert.ToString(CfgHandle.photoOrder);
                            iPreviewItem.IsSelect = true;
                            if (isInsertImage == false)
                            {
                                PhotoList.Items.Add(iPreviewItem);
                                PhotoList.ScrollIntoView(PhotoList.Items[PhotoList.Items.Count - 1]);
                            }
                            else
                            {
                                PhotoList.Items.Insert(InsertPosition, iPreviewItem);
                            }
                        }
                    }
                }

            }
            catch (Exception)
            {

            }
        }
    }
}
