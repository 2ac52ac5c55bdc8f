/*
 * Switches the main window between capture modules in response to toolbar and menu clicks. Each
 * module handler returns at once while a recording is running. Otherwise it resets the shared
 * option flags, shows one module panel and hides the rest, and stores the new module in
 * CfgHandle.iModuleType. That value then drives the helper calls: UiHelper refreshes the buttons
 * and icons, CfgHandle and CameraHelp apply the module's camera settings, and
 * CfgHandle.ShowCameraOrImage redraws the display. Most handlers first check whether the previous
 * module type was 7 and, if so, call SwitchUdiskOrCameraMode(1); UdiskBt_Click is the one that
 * enters that type. The AI picture and OCR text buttons only pop up their context menus, whose
 * entries (such as DeleteWaterMark_Click and EraseHand_Click) do the switch.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using comet.Enums;

namespace comet
{
    /// <summary> 主窗体的XMAL交互逻辑 </summary>
    public partial class MainWindow : Window
    {

        #region 点击事件 ***********************************************************************************

        /// <summary> 单张证件点击 </summary>
        public void CertBt_Click(object sender, RoutedEventArgs e)
        {
            // Returns before any state changes while IsRecording is true, so the active module
            // cannot be swapped out during a recording; the module handlers below open with the
            // same guard.
            if (IsRecording == true)
            {
                return;
            }


            // Resets every per-module option flag to 0 so that choices made in a previous module
            // do not carry over into this one.
            IsDocument = 0;
            IsWhichAiPic = 0;
            IsAddWaterMake = 0;
            IsDocumentRecog = 0;
            IsTableRecog = 0;
            IsCardRecog = 0;
            ISTicketRecog = 0;
            IsWhichMode = 0;

            // The serial port is written to only when UsartHelp.ch340Flag is set and
            // CameraHelp.IsWenGaoTai equals 1; the whole txbufToRadiumOff buffer is sent, from
            // offset 0 to its full length. On any other hardware this step is skipped.
            var ch340Flag = UsartHelp.ch340Flag;
            if (ch340Flag && CameraHelp.IsWenGaoTai == 1)
            {
                var serialPort = UsartHelp.mSerialPort;
                serialPort.Write(txbufToRadiumOff, 0, txbufToRadiumOff.Length);
            }

            int moduleType3 = CfgHandle.iModuleType;
            if (moduleType3 == 7)
            {
                SwitchUdiskOrCameraMode(1);
            }

            CameraHelp.SetShowReferenceLine(false);

            // Exactly one module panel, CertMod, ends up visible. A module panel added to the
            // window must be collapsed in this list and in every sibling handler, or it stays on
            // screen next to the new module.
            DocumentMod.Visibility = Visibility.Collapsed;
            BooktMod.Visibility = Visibility.Collapsed;
            CertMod.Visibility = Visibility.Visible;
            AiPicMod.Visibility = Visibility.Collapsed;
            OcrTextMod.Visibility = Visibility.Collapsed;
            BarQrMod.Visibility = Visibility.Collapsed;
            RecordtMod.Visibility = Visibility.Collapsed;
            ShootMod.Visibility = Visibility.Collapsed;
            UdiskMod.Visibility = Visibility.Collapsed;
            OcrMod.Visibility = Visibility.Collapsed;
            ContractMod.Visibility = Visibility.Collapsed;
            DocConvertMod.Visibility = Visibility.Collapsed;

            // Hides the conversion icon and the description and remark texts that other modules
            // may have left visible.
            ConvertIcon.Visibility = Visibility.Collapsed;
            DescriptionOfTheFunction.Visibility = Visibility.Collapsed;
            Remark1.Visibility = Visibility.Collapsed;
            Remark2.Visibility = Visibility.Collapsed;

            // SetResourceReference binds the button text to a resource key rather than a fixed
            // string, so the text follows later changes to the resource dictionary.
            bt_shoot.Visibility = Visibility.Visible;
            bt_shoot.SetResourceReference(Button.ContentProperty, "BTtxt_Shoot");
            bt_export.SetResourceReference(Button.ContentProperty, "BTtxt_OCR");

            // Turns invoice mode off in the camera helper and hides its tip, so an earlier
            // module's invoice mode does not stay active here.
            CameraHelp.SetInvoiceMode(false);
            InvoiceTips.Visibility = Visibility.Collapsed;

            // The module type is assigned before UpdateFuntionButtonUI, UpdateFunImgIcon,
            // ChangeModule_CloseAutoWise and ShowCameraOrImage, because each of them receives
            // CfgHandle.iModuleType and would otherwise act on the previous module.
            CfgHandle.iModuleType = (int)ModuleType.Cert;
            UiHelper.UpdateFuntionButtonUI(this, CfgHandle.iModuleType);
            UiHelper.UpdateFunImgIcon(this, CfgHandle.iModuleType);
            int DevNameCbBoxIndex = DevNameCbBox.SelectedIndex;

            bt_export.Visibility = Visibility.Visible;
            PhotoPanel.Visibility = Visibility.Collapsed;
            // Of the handlers here, only this one leaves CombinePanel visible; the others collapse
            // it.
            CombinePanel.Visibility = Visibility.Visible;
            // Passes false as the last argument; UdiskBt_Click is the only handler that passes
            // true, and only when CfgHandle.iAutoWiseFlag is set.
            CfgHandle.ChangeModule_CloseAutoWise(this, CfgHandle.iModuleType, false);

            // Notifies the certificate panel only after it is visible and the module type has been
            // stored.
            CertMod.ModuleChangeEvent();

            //辅助摄像头模式切换 开关隐藏
            tool_ctl.bt_assistcam.Visibility = Visibility.Collapsed;

            // The slave camera is closed only if its OpenStatus reports it open. pJoinCameraImg is
            // then cleared, so no joined image from a second camera is used in this module.
            if (CameraHelp.SlaveCamObj.OpenStatus)
                CameraHelp.fun_CloseSlaveCamera(this);
            CfgHandle.pJoinCameraImg = false;

            // Turns off the SetZhanPinParams feature with all numeric arguments 0. It also calls
            // SetRecogBarQrCode with the current device index and 0.
            CameraHelp.SetZhanPinParams(false, 0, 0, 0, 0, 0, 0);
            CameraHelp.SetRecogBarQrCode(DevNameCbBoxIndex, 0);

            // mSetWindow is touched only while CfgHandle.pVideoSetWindowHaveRun reports the video
            // settings window as running. This module disables its JoinCamGroupBox.
            if (CfgHandle.pVideoSetWindowHaveRun == true)
            {
                mSetWindow.JoinCamGroupBox.IsEnabled = false;
            }

            tool_ctl.bt_set.Visibility = Visibility.Visible;
            tool_ctl.bt_focus.Visibility = Visibility.Visible;

            // Shows the tool control and reinitialises the manual marking state for the new
            // module.
            tool_ctl.Visibility = Visibility.Visible;
            CfgHandle.ManuaMarkInitRefresh(this);

            // Empties the thumbnail list before ShowCameraOrImage, so images from the previous
            // module do not remain listed.
            PhotoList.Items.Clear();
            CfgHandle.ShowCameraOrImage(CfgHandle.iModuleType, this);

            // Returns keyboard focus to the main window after the click.
            this.Focus();
        }

        /// <summary> 条形码/二维码点击 </summary>
        public void BarQrBt_Click(object sender, RoutedEventArgs e)
        {
            // Same recording guard as in CertBt_Click: nothing changes while IsRecording is true.
            if (IsRecording == true)
            {
                return;
            }


            IsDocument = 0;
            IsWhichAiPic = 0;
            IsAddWaterMake = 0;
            IsDocumentRecog = 0;
            IsTableRecog = 0;
            IsCardRecog = 0;
            ISTicketRecog = 0;
            IsWhichMode = 0;

            // Same serial write as in CertBt_Click, made only when ch340Flag is set and
            // IsWenGaoTai equals 1.
            var ch340Flag = UsartHelp.ch340Flag;
            if (ch340Flag && CameraHelp.IsWenGaoTai == 1)
            {
                var serialPort = UsartHelp.mSerialPort;
                serialPort.Write(txbufToRadiumOff, 0, txbufToRadiumOff.Length);
            }


            int moduleType3 = CfgHandle.iModuleType;
            if (moduleType3 == 7)
            {
                SwitchUdiskOrCameraMode(1);
            }
            CameraHelp.SetShowReferenceLine(false);

            DocumentMod.Visibility = Visibility.Collapsed;
            BooktMod.Visibility = Visibility.Collapsed;
            CertMod.Visibility = Visibility.Collapsed;
            // BarQrMod is the single module panel left visible; all the others are collapsed.
            BarQrMod.Visibility = Visibility.Visible;
            AiPicMod.Visibility = Visibility.Collapsed;
            OcrTextMod.Visibility = Visibility.Collapsed;
            RecordtMod.Visibility = Visibility.Collapsed;
            ShootMod.Visibility = Visibility.Collapsed;
            UdiskMod.Visibility = Visibility.Collapsed;
            OcrMod.Visibility = Visibility.Collapsed;
            ContractMod.Visibility = Visibility.Collapsed;
            DocConvertMod.Visibility = Visibility.Collapsed;


            ConvertIcon.Visibility = Visibility.Collapsed;
            DescriptionOfTheFunction.Visibility = Visibility.Collapsed;
            Remark1.Visibility = Visibility.Collapsed;
            Remark2.Visibility = Visibility.Collapsed;

            bt_shoot.Visibility = Visibility.Visible;
            bt_shoot.SetResourceReference(Button.ContentProperty, "BTtxt_Shoot");
            bt_export.SetResourceReference(Button.ContentProperty, "BTtxt_OCR");

            CameraHelp.SetInvoiceMode(false);
            InvoiceTips.Visibility = Visibility.Collapsed;

            // Stores the barcode module before the helper calls below, which read
            // CfgHandle.iModuleType.
            CfgHandle.iModuleType = (int)ModuleType.Barcode;
            UiHelper.UpdateFuntionButtonUI(this, CfgHandle.iModuleType);
            UiHelper.UpdateFunImgIcon(this, CfgHandle.iModuleType);
            int DevNameCbBoxIndex = DevNameCbBox.SelectedIndex;

            bt_export.Visibility = Visibility.Visible;
            PhotoPanel.Visibility = Visibility.Collapsed;
            // Collapsed removes a panel from layout, while Hidden keeps its space reserved;
            // iIdInfoWindow is hidden rather than collapsed.
            CombinePanel.Visibility = Visibility.Collapsed;
            iIdInfoWindow.Visibility = Visibility.Hidden;

            CfgHandle.ChangeModule_CloseAutoWise(this, CfgHandle.iModuleType, false);
            // This handler leaves tool_ctl.bt_assistcam untouched and does not call
            // SetRecogBarQrCode, unlike the other module handlers that close the slave camera.
            BarQrMod.ModuleChangeEvent();
            if (CameraHelp.SlaveCamObj.OpenStatus)
                CameraHelp.fun_CloseSlaveCamera(this);
            CfgHandle.pJoinCameraImg = false;
            CameraHelp.SetZhanPinParams(false, 0, 0, 0, 0, 0, 0);

            // The only handler in this group that enables the settings window's JoinCamGroupBox;
            // the others disable it.
            if (CfgHandle.pVideoSetWindowHaveRun == true)
            {
                mSetWindow.JoinCamGroupBox.IsEnabled = true;
            }

            tool_ctl.bt_set.Visibility = Visibility.Visible;
            tool_ctl.bt_focus.Visibility = Visibility.Visible;

            // Shows the tool control and refreshes manual marking, as the certificate handler
            // does.
            tool_ctl.Visibility = Visibility.Visible;

            CfgHandle.ManuaMarkInitRefresh(this);

            // The list is cleared before the display refresh, so the barcode view starts with an
            // empty thumbnail list.
            PhotoList.Items.Clear();
            CfgHandle.ShowCameraOrImage(CfgHandle.iModuleType, this);

            this.Focus();
        }

        /// <summary> 视频录制点击 </summary>
        public void RecordBt_Click(object sender, RoutedEventArgs e)
        {
            // Recording guard: while recording, this handler also returns without changing
            // anything.
            if (IsRecording == true)
            {
                return;
            }


            IsDocument = 0;
            IsWhichAiPic = 0;
            IsAddWaterMake = 0;
            IsDocumentRecog = 0;
            IsTableRecog = 0;
            IsCardRecog = 0;
            ISTicketRecog = 0;
            IsWhichMode = 0;

            var ch340Flag = UsartHelp.ch340Flag;
            if (ch340Flag && CameraHelp.IsWenGaoTai == 1)
            {
                var serialPort = UsartHelp.mSerialPort;
                serialPort.Write(txbufToRadiumOff, 0, txbufToRadiumOff.Length);
            }

            int moduleType3 = CfgHandle.iModuleType;
            if (moduleType3 == 7)
            {
                SwitchUdiskOrCameraMode(1);
            }


            DocumentMod.Visibility = Visibility.Collapsed;
            BooktMod.Visibility = Visibility.Collapsed;
            CertMod.Visibility = Visibility.Collapsed;
            BarQrMod.Visibility = Visibility.Collapsed;
            // RecordtMod becomes the only visible module panel.
            RecordtMod.Visibility = Visibility.Visible;
            AiPicMod.Visibility = Visibility.Collapsed;
            OcrTextMod.Visibility = Visibility.Collapsed;
            ShootMod.Visibility = Visibility.Collapsed;
            UdiskMod.Visibility = Visibility.Collapsed;
            OcrMod.Visibility = Visibility.Collapsed;
            ContractMod.Visibility = Visibility.Collapsed;
            DocConvertMod.Visibility = Visibility.Collapsed;


            ConvertIcon.Visibility = Visibility.Collapsed;
            DescriptionOfTheFunction.Visibility = Visibility.Collapsed;
            Remark1.Visibility = Visibility.Collapsed;
            Remark2.Visibility = Visibility.Collapsed;

            // The shoot button's label follows CfgHandle.iRecordFlag: false gives the
            // "BTtxt_StartRec" resource and true gives "BTtxt_StoptRec". Re-entering the module
            // therefore shows whichever action matches the current flag.
            if (!CfgHandle.iRecordFlag)
            {
                bt_shoot.SetResourceReference(Button.ContentProperty, "BTtxt_StartRec");
            }
            else
            {
                bt_shoot.SetResourceReference(Button.ContentProperty, "BTtxt_StoptRec");
            }

            // The reference line and invoice mode are turned off here, later than in the other
            // handlers, but still before the module type changes.
            CameraHelp.SetShowReferenceLine(false);

            CameraHelp.SetInvoiceMode(false);
            InvoiceTips.Visibility = Visibility.Collapsed;

            // Stores the record module before the UI and camera helpers read it.
            CfgHandle.iModuleType = (int)ModuleType.Record;
            UiHelper.UpdateFuntionButtonUI(this, CfgHandle.iModuleType);
            UiHelper.UpdateFunImgIcon(this, CfgHandle.iModuleType);
            int DevNameCbBoxIndex = DevNameCbBox.SelectedIndex;
            bt_export.Visibility = Visibility.Visible;
            PhotoPanel.Visibility = Visibility.Collapsed;
            CombinePanel.Visibility = Visibility.Collapsed;
            iIdInfoWindow.Visibility = Visibility.Hidden;

            CfgHandle.ChangeModule_CloseAutoWise(this, CfgHandle.iModuleType, false);
            // Notifies the record panel after the shared panels are collapsed and the module type
            // is stored.
            RecordtMod.ModuleChangeEvent();
            tool_ctl.bt_assistcam.Visibility = Visibility.Collapsed;

            if (CameraHelp.SlaveCamObj.OpenStatus)
                CameraHelp.fun_CloseSlaveCamera(this);
            CfgHandle.pJoinCameraImg = false;
            CameraHelp.SetZhanPinParams(false, 0, 0, 0, 0, 0, 0);
            CameraHelp.SetRecogBarQrCode(DevNameCbBoxIndex, 0);

            if (CfgHandle.pVideoSetWindowHaveRun == true)
            {
                mSetWindow.JoinCamGroupBox.IsEnabled = false;
            }

            tool_ctl.bt_set.Visibility = Visibility.Visible;
            tool_ctl.bt_focus.Visibility = Visibility.Visible;

            tool_ctl.Visibility = Visibility.Visible;
            CfgHandle.ManuaMarkInitRefresh(this);

            // Clears thumbnails and then redraws for the record module.
            PhotoList.Items.Clear();
            CfgHandle.ShowCameraOrImage(CfgHandle.iModuleType, this);

            this.Focus();
        }

        /// <summary> U盘扫描点击 </summary>
        private void UdiskBt_Click(object sender, RoutedEventArgs e)
        {
            // Even this mode cannot be entered while a recording is running.
            if (IsRecording == true)
            {
                return;
            }

            // Returns when the current module is already type 7, so a second click does not run
            // the mode switch or the hiding steps again.
            int moduleType = CfgHandle.iModuleType;
            if (moduleType == 7)
            {
                return;
            }

            // IsUdiskBt is set to 1 here. IsDocument, unlike in the other module handlers, is not
            // reset.
            IsUdiskBt = 1;

            IsWhichAiPic = 0;
            IsAddWaterMake = 0;
            IsDocumentRecog = 0;
            IsTableRecog = 0;
            IsCardRecog = 0;
            ISTicketRecog = 0;
            IsWhichMode = 0;

            // Hides the module selection buttons and the tool control, in addition to the module
            // panels hidden below.
            OcrBt.Visibility = Visibility.Collapsed;
            BookBt.Visibility = Visibility.Collapsed;
            CertBt.Visibility = Visibility.Collapsed;
            AiPicBt.Visibility = Visibility.Collapsed;
            OCRTextBt.Visibility = Visibility.Collapsed;
            DocumentConvertBt.Visibility = Visibility.Collapsed;
            BarQrBt.Visibility = Visibility.Collapsed;
            RecordBt.Visibility = Visibility.Collapsed;
            tool_ctl.Visibility = Visibility.Collapsed;

            // Every module panel, UdiskMod included, is collapsed, and bt_shoot is hidden along
            // with them.
            DocumentMod.Visibility = Visibility.Collapsed;
            BooktMod.Visibility = Visibility.Collapsed;
            CertMod.Visibility = Visibility.Collapsed;
            BarQrMod.Visibility = Visibility.Collapsed;
            AiPicMod.Visibility = Visibility.Collapsed;
            OcrTextMod.Visibility = Visibility.Collapsed;
            RecordtMod.Visibility = Visibility.Collapsed;
            ShootMod.Visibility = Visibility.Collapsed;
            UdiskMod.Visibility = Visibility.Collapsed;
            OcrMod.Visibility = Visibility.Collapsed;
            ContractMod.Visibility = Visibility.Collapsed;
            bt_shoot.Visibility = Visibility.Collapsed;
            DocConvertMod.Visibility = Visibility.Collapsed;


            ConvertIcon.Visibility = Visibility.Collapsed;
            DescriptionOfTheFunction.Visibility = Visibility.Collapsed;
            Remark1.Visibility = Visibility.Collapsed;
            Remark2.Visibility = Visibility.Collapsed;

            // Invoice mode is cleared here too, so it is off in every module reached through these
            // handlers.
            CameraHelp.SetInvoiceMode(false);
            InvoiceTips.Visibility = Visibility.Collapsed;

            // Stores ModuleType.Udisk before the helper calls; other handlers compare the stored
            // value with 7 at their start.
            CfgHandle.iModuleType = (int)ModuleType.Udisk;
            UiHelper.UpdateFuntionButtonUI(this, CfgHandle.iModuleType);
            UiHelper.UpdateFunImgIcon(this, CfgHandle.iModuleType);

            // With CfgHandle.iAutoWiseFlag set, ChangeModule_CloseAutoWise is called with true.
            // Otherwise SwitchUdiskOrCameraMode(0) is called, so only one of the two runs on each
            // entry.
            if (CfgHandle.iAutoWiseFlag)
            {
                bool isAuto = true;
                CfgHandle.ChangeModule_CloseAutoWise(this, CfgHandle.iModuleType, isAuto);
            }
            else
            {
                SwitchUdiskOrCameraMode(0);
            }
            // The settings window's JoinCamGroupBox is disabled only if that window is running.
            if (CfgHandle.pVideoSetWindowHaveRun == true)
            {
                mSetWindow.JoinCamGroupBox.IsEnabled = false;
            }
            // This handler neither clears PhotoList nor calls a module panel's ModuleChangeEvent;
            // it goes straight to the display refresh.
            CfgHandle.ShowCameraOrImage(CfgHandle.iModuleType, this);

            this.Focus();
        }

        /// <summary> 设置点击 </summary>
        private void SetBt_Click(object sender, RoutedEventArgs e)
        {
            // As long as CfgHandle.pOtherSetWindowHaveRun is true, clicks return without opening a
            // second settings window.
            if (CfgHandle.pOtherSetWindowHaveRun == true)
            {
                return;
            }
            // Setting Owner makes the settings window stay above the main window and minimise with
            // it, which is standard WPF owner behaviour.
            iOtherSetWindow = new OtherSetWindow();
            iOtherSetWindow.Owner = this;
            iOtherSetWindow.Show();
            // The flag is set only after Show, so a window is already on screen when later clicks
            // are refused.
            CfgHandle.pOtherSetWindowHaveRun = true;

            this.Focus();
        }

        /// <summary> 智能识别 </summary>
        public void OcrBt_Click(object sender, RoutedEventArgs e)
        {
            // Recording guard, as in the other module handlers.
            if (IsRecording == true)
            {
                return;
            }


            IsDocument = 0;
            IsWhichAiPic = 0;
            IsAddWaterMake = 0;
            IsDocumentRecog = 0;
            IsTableRecog = 0;
            IsCardRecog = 0;
            ISTicketRecog = 0;
            IsWhichMode = 0;

            var ch340Flag = UsartHelp.ch340Flag;
            if (ch340Flag && CameraHelp.IsWenGaoTai == 1)
            {
                var serialPort = UsartHelp.mSerialPort;
                serialPort.Write(txbufToRadiumOff, 0, txbufToRadiumOff.Length);
            }

            int moduleType3 = CfgHandle.iModuleType;
            if (moduleType3 == 7)
            {
                SwitchUdiskOrCameraMode(1);
            }
            DocumentMod.Visibility = Visibility.Collapsed;
            BooktMod.Visibility = Visibility.Collapsed;
            CertMod.Visibility = Visibility.Collapsed;
            BarQrMod.Visibility = Visibility.Collapsed;
            RecordtMod.Visibility = Visibility.Collapsed;
            AiPicMod.Visibility = Visibility.Collapsed;
            OcrTextMod.Visibility = Visibility.Collapsed;
            ShootMod.Visibility = Visibility.Collapsed;
            UdiskMod.Visibility = Visibility.Collapsed;
            // OcrMod becomes the only visible module panel.
            OcrMod.Visibility = Visibility.Visible;
            ContractMod.Visibility = Visibility.Collapsed;
            DocConvertMod.Visibility = Visibility.Collapsed;


            ConvertIcon.Visibility = Visibility.Collapsed;
            DescriptionOfTheFunction.Visibility = Visibility.Collapsed;
            Remark1.Visibility = Visibility.Collapsed;
            Remark2.Visibility = Visibility.Collapsed;

            bt_shoot.Visibility = Visibility.Visible;
            // In this module the shoot button uses the "BTtxt_OCRex" resource rather than
            // "BTtxt_Shoot".
            bt_shoot.SetResourceReference(Button.ContentProperty, "BTtxt_OCRex");
            bt_export.SetResourceReference(Button.ContentProperty, "BTtxt_OCR");

            CameraHelp.SetInvoiceMode(false);
            InvoiceTips.Visibility = Visibility.Collapsed;

            // Stores the OCR module before the UI helpers, ChangeModule_CloseAutoWise and the
            // display refresh read it.
            CfgHandle.iModuleType = (int)ModuleType.OCR;
            UiHelper.UpdateFuntionButtonUI(this, CfgHandle.iModuleType);
            UiHelper.UpdateFunImgIcon(this, CfgHandle.iModuleType);
            int DevNameCbBoxIndex = DevNameCbBox.SelectedIndex;

            // Hides the export button and shows PhotoPanel instead, the reverse of the
            // certificate, barcode and record handlers.
            bt_export.Visibility = Visibility.Collapsed;
            PhotoPanel.Visibility = Visibility.Visible;
            CombinePanel.Visibility = Visibility.Collapsed;
            iIdInfoWindow.Visibility = Visibility.Hidden;
            // Refreshes the select button icon after the panels are swapped.
            UpdateSelectBtIcon();
            CfgHandle.ChangeModule_CloseAutoWise(this, CfgHandle.iModuleType, false);
            OcrMod.ModuleChangeEvent();

            tool_ctl.bt_assistcam.Visibility = Visibility.Collapsed;

            if (CameraHelp.SlaveCamObj.OpenStatus)
                CameraHelp.fun_CloseSlaveCamera(this);
            CfgHandle.pJoinCameraImg = false;
            CameraHelp.SetZhanPinParams(false, 0, 0, 0, 0, 0, 0);
            CameraHelp.SetRecogBarQrCode(DevNameCbBoxIndex, 0);

            if (CfgHandle.pVideoSetWindowHaveRun == true)
            {
                mSetWindow.JoinCamGroupBox.IsEnabled = false;
            }

            // Unlike the certificate, barcode and record handlers, this one hides the whole tool
            // control.
            tool_ctl.Visibility = Visibility.Collapsed;
            CfgHandle.ManuaMarkInitRefresh(this);

            // The list is cleared before PreviewListImgToPhotoList refills it from the OCR panel.
            // In the opposite order, the clear would wipe the freshly loaded previews.
            PhotoList.Items.Clear();
            OcrMod.PreviewListImgToPhotoList(this);
            // Collapses the merge-area selector before the display is redrawn.
            MergeSelectArea.Visibility = Visibility.Collapsed;
            CfgHandle.ShowCameraOrImage(CfgHandle.iModuleType, this);

            this.Focus();
        }


        /// <summary>
        /// Changes no module state; it only opens the button's own context menu. Setting
        /// PlacementTarget to the button makes PlacementMode.Bottom position the menu directly
        /// below it. When the sender is not a Button or has no ContextMenu, nothing happens.
        /// </summary>
        public void AiPicBt_Click(object sender, RoutedEventArgs e)
        {
            // 当AI增强被点击时，弹出菜单
            if (sender is Button button && button.ContextMenu != null)
            {
                button.ContextMenu.PlacementTarget = button;
                button.ContextMenu.Placement = System.Windows.Controls.Primitives.PlacementMode.Bottom;
                button.ContextMenu.IsOpen = true;
            }
        }

        public void AddWaterMark_Click(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Selects the AI picture module with variant 1 in IsWhichAiPic; all other option flags go
        /// to 0.
        /// </summary>
        public void DeleteWaterMark_Click(object sender, RoutedEventArgs e)
        {
            if (IsRecording == true)
            {
                return;
            }
            // Passes the clicked entry as a MenuItem so UpdateMenuItemStyle can mark which AI
            // picture entry is active.
            UpdateMenuItemStyle(sender as MenuItem);

            IsDocument = 0;
            // The value 1 is what separates this entry from EraseHand_Click, which sets 2 and
            // otherwise switches to the same ModuleType.AiPic.
            IsWhichAiPic = 1;
            IsAddWaterMake = 0;
            IsDocumentRecog = 0;
            IsTableRecog = 0;
            IsCardRecog = 0;
            ISTicketRecog = 0;
            IsWhichMode = 0;

            // Same serial write as the other handlers, made only when ch340Flag is set and
            // IsWenGaoTai equals 1.
            var ch340Flag = UsartHelp.ch340Flag;
            if (ch340Flag && CameraHelp.IsWenGaoTai == 1)
            {
                var serialPort = UsartHelp.mSerialPort;
                serialPort.Write(txbufToRadiumOff, 0, txbufToRadiumOff.Length);
            }

            DocumentMod.Visibility = Visibility.Collapsed;
            BooktMod.Visibility = Visibility.Collapsed;
            CertMod.Visibility = Visibility.Collapsed;
            BarQrMod.Visibility = Visibility.Collapsed;
            RecordtMod.Visibility = Visibility.Collapsed;
            ShootMod.Visibility = Visibility.Collapsed;
            OcrTextMod.Visibility = Visibility.Collapsed;
            UdiskMod.Visibility = Visibility.Collapsed;
            // AiPicMod is the one module panel made visible.
            AiPicMod.Visibility = Visibility.Visible;
            DocConvertMod.Visibility = Visibility.Collapsed;
            OcrMod.Visibility = Visibility.Collapsed;
            ContractMod.Visibility = Visibility.Collapsed;

            ConvertIcon.Visibility = Visibility.Collapsed;
            DescriptionOfTheFunction.Visibility = Visibility.Collapsed;
            Remark1.Visibility = Visibility.Collapsed;
            Remark2.Visibility = Visibility.Collapsed;

            // Selects the Photo item of the AI picture panel and enables Diy each time the module
            // is entered.
            AiPicMod.Photo.IsSelected = true;
            AiPicMod.Diy.IsEnabled = true;

            // Sets the upload label of OcrTextMod even though that panel was just collapsed, along
            // with the shoot and generate labels.
            OcrTextMod.Upload.SetResourceReference(Button.ContentProperty, "Label_UploadMode1");
            bt_shoot.SetResourceReference(Button.ContentProperty, "Label_Shoot");
            bt_export.SetResourceReference(Button.ContentProperty, "Label_Generate");
            CameraHelp.SetShowReferenceLine(false);
            CameraHelp.SetInvoiceMode(false);
            InvoiceTips.Visibility = Visibility.Collapsed;


            // Stores ModuleType.AiPic before the UI helpers and the display refresh read it.
            CfgHandle.iModuleType = (int)ModuleType.AiPic;
            UiHelper.UpdateFuntionButtonUI(this, CfgHandle.iModuleType);
            UiHelper.UpdateFunImgIcon(this, CfgHandle.iModuleType);
            int DevNameCbBoxIndex = DevNameCbBox.SelectedIndex;

            bt_export.Visibility = Visibility.Visible;
            PhotoPanel.Visibility = Visibility.Collapsed;
            CombinePanel.Visibility = Visibility.Collapsed;
            iIdInfoWindow.Visibility = Visibility.Hidden;
            UpdateSelectBtIcon();

            // Auto mode is passed as false, as in every handler except UdiskBt_Click.
            CfgHandle.ChangeModule_CloseAutoWise(this, CfgHandle.iModuleType, false);

            tool_ctl.bt_assistcam.Visibility = Visibility.Collapsed;

            if (CameraHelp.SlaveCamObj.OpenStatus)
                CameraHelp.fun_CloseSlaveCamera(this);
            CfgHandle.pJoinCameraImg = false;
            CameraHelp.SetZhanPinParams(false, 0, 0, 0, 0, 0, 0);
            CameraHelp.SetRecogBarQrCode(DevNameCbBoxIndex, 0);

            if (CfgHandle.pVideoSetWindowHaveRun == true)
            {
                mSetWindow.JoinCamGroupBox.IsEnabled = false;
            }
            tool_ctl.bt_set.Visibility = Visibility.Visible;
            tool_ctl.bt_focus.Visibility = Visibility.Visible;

            tool_ctl.Visibility = Visibility.Visible;
            CfgHandle.ManuaMarkInitRefresh(this);

            // Collapses the merge area and clears the thumbnail list before the redraw.
            MergeSelectArea.Visibility = Visibility.Collapsed;
            PhotoList.Items.Clear();

            CfgHandle.ShowCameraOrImage(CfgHandle.iModuleType, this);

            // Here the panel notification comes after ShowCameraOrImage, whereas the other module
            // handlers notify their panel before the redraw.
            AiPicMod.ModuleChangeEvent();
            this.Focus();
        }

        /// <summary>
        /// Enters the same AI picture module as DeleteWaterMark_Click but with variant 2; it also
        /// runs the type-7 switch-back before changing module.
        /// </summary>
        public void EraseHand_Click(object sender, RoutedEventArgs e)
        {
            if (IsRecording == true)
            {
                return;
            }
            UpdateMenuItemStyle(sender as MenuItem);

            IsDocument = 0;
            // Variant 2 is the only flag value that differs from DeleteWaterMark_Click.
            IsWhichAiPic = 2;
            IsAddWaterMake = 0;
            IsDocumentRecog = 0;
            IsTableRecog = 0;
            IsCardRecog = 0;
            ISTicketRecog = 0;
            IsWhichMode = 0;

            var ch340Flag = UsartHelp.ch340Flag;
            if (ch340Flag && CameraHelp.IsWenGaoTai == 1)
            {
                var serialPort = UsartHelp.mSerialPort;
                serialPort.Write(txbufToRadiumOff, 0, txbufToRadiumOff.Length);
            }

            int moduleType3 = CfgHandle.iModuleType;
            if (moduleType3 == 7)
            {
                SwitchUdiskOrCameraMode(1);
            }
            DocumentMod.Visibility = Visibility.Collapsed;
            BooktMod.Visibility = Visibility.Collapsed;
            CertMod.Visibility = Visibility.Collapsed;
            BarQrMod.Visibility = Visibility.Collapsed;
            RecordtMod.Visibility = Visibility.Collapsed;
            ShootMod.Visibility = Visibility.Collapsed;
            OcrTextMod.Visibility = Visibility.Collapsed;
            UdiskMod.Visibility = Visibility.Collapsed;
            // As in DeleteWaterMark_Click, AiPicMod is the only visible module panel.
            AiPicMod.Visibility = Visibility.Visible;
            OcrMod.Visibility = Visibility.Collapsed;
            ContractMod.Visibility = Visibility.Collapsed;
            DocConvertMod.Visibility = Visibility.Collapsed;

            ConvertIcon.Visibility = Visibility.Collapsed;
            DescriptionOfTheFunction.Visibility = Visibility.Collapsed;
            Remark1.Visibility = Visibility.Collapsed;
            Remark2.Visibility = Visibility.Collapsed;

            AiPicMod.Photo.IsSelected = true;
            AiPicMod.Diy.IsEnabled = true;

            OcrTextMod.Upload.SetResourceReference(Button.ContentProperty, "Label_UploadMode1");
            bt_shoot.SetResourceReference(Button.ContentProperty, "Label_Shoot");
            bt_export.SetResourceReference(Button.ContentProperty, "Label_Generate");
            CameraHelp.SetShowReferenceLine(false);
            CameraHelp.SetInvoiceMode(false);
            InvoiceTips.Visibility = Visibility.Collapsed;


            // Both AI picture entries store the same module type; IsWhichAiPic alone tells them
            // apart.
            CfgHandle.iModuleType = (int)ModuleType.AiPic;
            UiHelper.UpdateFuntionButtonUI(this, CfgHandle.iModuleType);
            UiHelper.UpdateFunImgIcon(this, CfgHandle.iModuleType);
            int DevNameCbBoxIndex = DevNameCbBox.SelectedIndex;

            bt_export.Visibility = Visibility.Visible;
            PhotoPanel.Visibility = Visibility.Collapsed;
            CombinePanel.Visibility = Visibility.Collapsed;
            iIdInfoWindow.Visibility = Visibility.Hidden;
            UpdateSelectBtIcon();

            CfgHandle.ChangeModule_CloseAutoWise(this, CfgHandle.iModuleType, false);

            tool_ctl.bt_assistcam.Visibility = Visibility.Collapsed;

            if (CameraHelp.SlaveCamObj.OpenStatus)
                CameraHelp.fun_CloseSlaveCamera(this);
            CfgHandle.pJoinCameraImg = false;
            CameraHelp.SetZhanPinParams(false, 0, 0, 0, 0, 0, 0);
            CameraHelp.SetRecogBarQrCode(DevNameCbBoxIndex, 0);

            if (CfgHandle.pVideoSetWindowHaveRun == true)
            {
                mSetWindow.JoinCamGroupBox.IsEnabled = false;
            }
            tool_ctl.bt_set.Visibility = Visibility.Visible;
            tool_ctl.bt_focus.Visibility = Visibility.Visible;

            tool_ctl.Visibility = Visibility.Visible;
            CfgHandle.ManuaMarkInitRefresh(this);

            MergeSelectArea.Visibility = Visibility.Collapsed;
            PhotoList.Items.Clear();

            CfgHandle.ShowCameraOrImage(CfgHandle.iModuleType, this);

            // Notified after the display refresh, the same order as in DeleteWaterMark_Click.
            AiPicMod.ModuleChangeEvent();
            this.Focus();
        }
        /// <summary>
        /// Searches the AI picture button's context menu and returns the first entry whose Tag,
        /// converted to a string, equals tagValue. It returns null when the button has no context
        /// menu or no entry matches. The comparison is ordinal and case-sensitive; entries with a
        /// null Tag are skipped.
        /// </summary>
        private MenuItem FindMenuItem(String tagValue)
        {
            var aiPicBt = this.AiPicBt;
            var pic1 = aiPicBt.ContextMenu;
            if (pic1 is null)
            {
                return null;
            }
            var menuItems = pic1.Items;
            // The foreach casts each menu entry to MenuItem.
            foreach (MenuItem item in menuItems)
            {
                if (item.Tag != null && item.Tag.ToString() == tagValue)
                {
                    return item;
                }
            }

            return null;
        }
        

        /// <summary>
        /// Works like AiPicBt_Click, but for the OCR text button: it opens that button's context
        /// menu below it and changes no module state.
        /// </summary>
        public void OCRTextBt_Click(object sender, RoutedEventArgs e)
        {
            if (sender is Button button && button.ContextMenu != null)
            {
                button.ContextMenu.PlacementTarget = button;
                button.ContextMenu.Placement = System.Windows.Controls.Primitives.PlacementMode.Bottom;
                button.ContextMenu.IsOpen = true;
            }
        }
        #endregion 点击事件

    }
}
