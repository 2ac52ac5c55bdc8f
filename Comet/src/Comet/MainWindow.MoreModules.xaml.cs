/*
 * Switches the main window between its document-conversion, contract and invoice modules, and also
 * handles the edit, message-board and help buttons and adds captured files to the preview lists.
 * Each module handler follows one pattern. It leaves folder mode if needed, resets the shared
 * recognition flags, and shows only its own panel among the module panels. It then stores its
 * module in CfgHandle.iModuleType, lets UiHelper and CfgHandle refresh the toolbar and view from
 * that value, closes the secondary camera, and clears joining, ZhanPin and barcode settings.
 * ShowAtList is the single path by which a file path becomes a PreviewItem in either
 * PreviewImgList or PhotoList, depending on CfgHandle.IsMultiPageMode.
 */
using System;
using System.IO;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using Application = System.Windows.Forms.Application;
using comet.Enums;

namespace comet
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Enters picture-to-PDF conversion. It shares the DocumentConvert module type with the two
        /// PDF handlers below, so the IsWhichMode value set here is what marks which conversion is
        /// active.
        /// </summary>
        public void PicToPDF_Click(object sender, RoutedEventArgs e)
        { 
            // While a recording is running the click is ignored, so the mode can't change under an
            // active recording.
            if(IsRecording)
            {
                return;
            }

            UpdateMenuItemStyle(sender as MenuItem);

            // Every recognition flag goes back to 0 so no earlier module's behaviour carries over.
            // IsWhichMode is 2 here, 3 in PDFToWord_Click and 4 in PDFToExcel_Click.
            IsDocument = 0;
            IsWhichAiPic = 0;
            IsAddWaterMake = 0;
            IsDocumentRecog = 0;
            IsTableRecog = 0;
            IsCardRecog = 0;
            ISTicketRecog = 0;
            IsWhichMode = 2;

            // When both the ch340 flag and IsWenGaoTai == 1 are set, the txbufToRadiumOff bytes
            // are written to UsartHelp.mSerialPort. If either is unset, nothing is sent.
            if (UsartHelp.ch340Flag && CameraHelp.IsWenGaoTai == 1)
            {
                UsartHelp.mSerialPort.Write(txbufToRadiumOff, 0, txbufToRadiumOff.Length);
            }

            // This check must run before iModuleType is overwritten below, because it reads the
            // module being left; after the assignment folder mode could no longer be detected.
            if (CfgHandle.iModuleType == (int)ModuleType.Udisk)//文件夹模式
            {
                SwitchUdiskOrCameraMode(1);
            }
            // All other module panels are hidden so that DocConvertMod is the only one visible.
            DocumentMod.Visibility = Visibility.Hidden;
            BooktMod.Visibility = Visibility.Hidden;
            CertMod.Visibility = Visibility.Hidden;
            BarQrMod.Visibility = Visibility.Hidden;
            RecordtMod.Visibility = Visibility.Hidden;
            AiPicMod.Visibility = Visibility.Hidden;
            ShootMod.Visibility = Visibility.Hidden;
            UdiskMod.Visibility = Visibility.Hidden;

            OcrTextMod.Visibility = Visibility.Hidden;
            OcrMod.Visibility = Visibility.Hidden;
            ContractMod.Visibility = Visibility.Hidden;

            DocConvertMod.Visibility = Visibility.Visible;

            // A relative pack URI loads the icon from the application's own resources; the PDF
            // handlers swap only this image and Remark1's text.
            ConvertIcon.Source = new BitmapImage(new Uri("/Images/PicToPdf.png", UriKind.Relative));

            bt_shoot.Visibility = Visibility.Visible;
            // SetResourceReference binds the button text to the "Label_Generate" resource key, so
            // the label follows resource changes such as a language switch instead of being a
            // fixed string.
            bt_shoot.SetResourceReference(Button.ContentProperty, "Label_Generate");

            Remark1.SetResourceReference(TextBlock.TextProperty, "Label_RemarkPic");

            CameraHelp.SetInvoiceMode(false);
            InvoiceTips.Visibility = Visibility.Collapsed;
            // The new module type is stored before the UiHelper and CfgHandle calls, which take it
            // as an argument and update the buttons and icons for it.
            CfgHandle.iModuleType = (int)ModuleType.DocumentConvert;
            UiHelper.UpdateFuntionButtonUI(this, CfgHandle.iModuleType);
            UiHelper.UpdateFunImgIcon(this, CfgHandle.iModuleType);
            // The selected device index is captured here and used below to turn off barcode
            // recognition on that camera.
            int index = DevNameCbBox.SelectedIndex;
            bt_export.Visibility = Visibility.Hidden;
            PhotoPanel.Visibility = Visibility.Visible;
            PhotoList.Items.Clear();
            ImgPreview.Source = null;

            // With no items, the conversion icon, description and two remarks show as a
            // placeholder; with items, they collapse so the list takes their place.
            if (PhotoList.Items.Count > 0)
            {
                ConvertIcon.Visibility = Visibility.Collapsed;
                DescriptionOfTheFunction.Visibility = Visibility.Collapsed;
                Remark1.Visibility = Visibility.Collapsed;
                Remark2.Visibility = Visibility.Collapsed;
            }
            else
            {
                ConvertIcon.Visibility = Visibility.Visible;
                DescriptionOfTheFunction.Visibility = Visibility.Visible;
                Remark1.Visibility = Visibility.Visible;
                Remark2.Visibility = Visibility.Visible;
            }

            CombinePanel.Visibility = Visibility.Hidden;
            iIdInfoWindow.Visibility = Visibility.Collapsed;
            UpdateSelectBtIcon();

            // CloseAutoWise is called with false for the new module; the same call with false
            // appears in every module handler in this file.
            CfgHandle.ChangeModule_CloseAutoWise(this, CfgHandle.iModuleType, false);
            tool_ctl.bt_assistcam.Visibility = Visibility.Hidden;

            //关闭辅摄像头
            if (CameraHelp.SlaveCamObj.OpenStatus)
            {
                // The secondary camera is closed only when its OpenStatus says it is open.
                CameraHelp.fun_CloseSlaveCamera(this);
            }

            // Camera joining and the ZhanPin parameters (all zeros, flag false) are cleared so the
            // conversion view starts from a plain single-camera state.
            CfgHandle.pJoinCameraImg = false;
            CameraHelp.SetZhanPinParams(false, 0, 0, 0, 0, 0, 0);
            CameraHelp.SetRecogBarQrCode(index, 0);//设置主摄像头条码识别状态为0

            // mSetWindow is only touched when pVideoSetWindowHaveRun is set; in that case its
            // join-camera group is disabled for this module.
            if (CfgHandle.pVideoSetWindowHaveRun)
            {
                mSetWindow.JoinCamGroupBox.IsEnabled = false;
            }
            tool_ctl.Visibility = Visibility.Hidden;
            CfgHandle.ManuaMarkInitRefresh(this);
            MergeSelectArea.Visibility = Visibility.Hidden;//默认隐藏自定义区域设置选项
            PhotoList.Items.Clear();
            // ShowCameraOrImage runs last, after the panels and lists are reset, and takes the new
            // module type to decide what the main view shows.
            CfgHandle.ShowCameraOrImage(CfgHandle.iModuleType, this);
            // Keyboard focus returns to the main window after the menu click.
            Focus();
        }

        /// <summary>
        /// Enters PDF-to-Word conversion. It runs the same steps as PicToPDF_Click, with
        /// IsWhichMode 3, the PdfToDoc icon and the PDF remark text.
        /// </summary>
        public void PDFToWord_Click(object sender, RoutedEventArgs e)
        {
            if (IsRecording)
            {
                return;
            }

            UpdateMenuItemStyle(sender as MenuItem);

            IsDocument = 0;
            IsWhichAiPic = 0;
            IsAddWaterMake = 0;
            IsDocumentRecog = 0;
            IsTableRecog = 0;
            IsCardRecog = 0;
            ISTicketRecog = 0;
            IsWhichMode = 3;

            if (UsartHelp.ch340Flag && CameraHelp.IsWenGaoTai == 1)
            {
                UsartHelp.mSerialPort.Write(txbufToRadiumOff, 0, txbufToRadiumOff.Length);
            }

            if (CfgHandle.iModuleType == (int)ModuleType.Udisk)//文件夹模式
            {
                SwitchUdiskOrCameraMode(1);
            }
            DocumentMod.Visibility = Visibility.Hidden;
            BooktMod.Visibility = Visibility.Hidden;
            CertMod.Visibility = Visibility.Hidden;
            BarQrMod.Visibility = Visibility.Hidden;
            RecordtMod.Visibility = Visibility.Hidden;
            AiPicMod.Visibility = Visibility.Hidden;
            ShootMod.Visibility = Visibility.Hidden;
            UdiskMod.Visibility = Visibility.Hidden;

            OcrTextMod.Visibility = Visibility.Hidden;
            OcrMod.Visibility = Visibility.Hidden;
            ContractMod.Visibility = Visibility.Hidden;

            DocConvertMod.Visibility = Visibility.Visible;
            ConvertIcon.Source = new BitmapImage(new Uri("/Images/PdfToDoc.png", UriKind.Relative));
            bt_shoot.Visibility = Visibility.Visible;
            bt_shoot.SetResourceReference(Button.ContentProperty, "Label_Generate");

            // "Label_RemarkPDF" is shared by the Word and Excel conversions; only the picture
            // conversion uses "Label_RemarkPic".
            Remark1.SetResourceReference(TextBlock.TextProperty, "Label_RemarkPDF");

            CameraHelp.SetInvoiceMode(false);
            InvoiceTips.Visibility = Visibility.Collapsed;
            CfgHandle.iModuleType = (int)ModuleType.DocumentConvert;
            UiHelper.UpdateFuntionButtonUI(this, CfgHandle.iModuleType);
            UiHelper.UpdateFunImgIcon(this, CfgHandle.iModuleType);
            int index = DevNameCbBox.SelectedIndex;
            bt_export.Visibility = Visibility.Hidden;
            PhotoPanel.Visibility = Visibility.Visible;
            PhotoList.Items.Clear();
            ImgPreview.Source = null;

            if (PhotoList.Items.Count > 0)
            {
                ConvertIcon.Visibility = Visibility.Collapsed;
                DescriptionOfTheFunction.Visibility = Visibility.Collapsed;
                Remark1.Visibility = Visibility.Collapsed;
                Remark2.Visibility = Visibility.Collapsed;
            }
            else
            {
                ConvertIcon.Visibility = Visibility.Visible;
                DescriptionOfTheFunction.Visibility = Visibility.Visible;
                Remark1.Visibility = Visibility.Visible;
                Remark2.Visibility = Visibility.Visible;
            }

            CombinePanel.Visibility = Visibility.Hidden;
            iIdInfoWindow.Visibility = Visibility.Collapsed;
            UpdateSelectBtIcon();

            CfgHandle.ChangeModule_CloseAutoWise(this, CfgHandle.iModuleType, false);
            tool_ctl.bt_assistcam.Visibility = Visibility.Hidden;

            //关闭辅摄像头
            if (CameraHelp.SlaveCamObj.OpenStatus)
            {
                CameraHelp.fun_CloseSlaveCamera(this);
            }

            CfgHandle.pJoinCameraImg = false;
            CameraHelp.SetZhanPinParams(false, 0, 0, 0, 0, 0, 0);
            CameraHelp.SetRecogBarQrCode(index, 0);//设置主摄像头条码识别状态为0

            if (CfgHandle.pVideoSetWindowHaveRun)
            {
                mSetWindow.JoinCamGroupBox.IsEnabled = false;
            }
            tool_ctl.Visibility = Visibility.Hidden;
            CfgHandle.ManuaMarkInitRefresh(this);
            MergeSelectArea.Visibility = Visibility.Hidden;//默认隐藏自定义区域设置选项
            PhotoList.Items.Clear();
            CfgHandle.ShowCameraOrImage(CfgHandle.iModuleType, this);
            Focus();
        }

        /// <summary>
        /// Enters PDF-to-Excel conversion. It runs the same steps as the other two conversion
        /// handlers, with IsWhichMode 4 and the PdfToXls icon.
        /// </summary>
        public void PDFToExcel_Click(object sender, RoutedEventArgs e)
        {
            if (IsRecording)
            {
                return;
            }

            UpdateMenuItemStyle(sender as MenuItem);

            IsDocument = 0;
            IsWhichAiPic = 0;
            IsAddWaterMake = 0;
            IsDocumentRecog = 0;
            IsTableRecog = 0;
            IsCardRecog = 0;
            ISTicketRecog = 0;
            // 4 is the PDF-to-Excel value of IsWhichMode among the three conversion handlers.
            IsWhichMode = 4;

            if (UsartHelp.ch340Flag && CameraHelp.IsWenGaoTai == 1)
            {
                UsartHelp.mSerialPort.Write(txbufToRadiumOff, 0, txbufToRadiumOff.Length);
            }

            if (CfgHandle.iModuleType == (int)ModuleType.Udisk)//文件夹模式
            {
                SwitchUdiskOrCameraMode(1);
            }
            DocumentMod.Visibility = Visibility.Hidden;
            BooktMod.Visibility = Visibility.Hidden;
            CertMod.Visibility = Visibility.Hidden;
            BarQrMod.Visibility = Visibility.Hidden;
            RecordtMod.Visibility = Visibility.Hidden;
            AiPicMod.Visibility = Visibility.Hidden;
            ShootMod.Visibility = Visibility.Hidden;
            UdiskMod.Visibility = Visibility.Hidden;

            OcrTextMod.Visibility = Visibility.Hidden;
            OcrMod.Visibility = Visibility.Hidden;
            ContractMod.Visibility = Visibility.Hidden;

            DocConvertMod.Visibility = Visibility.Visible;
            ConvertIcon.Source = new BitmapImage(new Uri("/Images/PdfToXls.png", UriKind.Relative));
            bt_shoot.Visibility = Visibility.Visible;
            bt_shoot.SetResourceReference(Button.ContentProperty, "Label_Generate");

            Remark1.SetResourceReference(TextBlock.TextProperty, "Label_RemarkPDF");

            CameraHelp.SetInvoiceMode(false);
            InvoiceTips.Visibility = Visibility.Collapsed;
            CfgHandle.iModuleType = (int)ModuleType.DocumentConvert;
            UiHelper.UpdateFuntionButtonUI(this, CfgHandle.iModuleType);
            UiHelper.UpdateFunImgIcon(this, CfgHandle.iModuleType);
            int index = DevNameCbBox.SelectedIndex;
            bt_export.Visibility = Visibility.Hidden;
            PhotoPanel.Visibility = Visibility.Visible;
            PhotoList.Items.Clear();
            ImgPreview.Source = null;

            if (PhotoList.Items.Count > 0)
            {
                ConvertIcon.Visibility = Visibility.Collapsed;
                DescriptionOfTheFunction.Visibility = Visibility.Collapsed;
                Remark1.Visibility = Visibility.Collapsed;
                Remark2.Visibility = Visibility.Collapsed;
            }
            else
            {
                ConvertIcon.Visibility = Visibility.Visible;
                DescriptionOfTheFunction.Visibility = Visibility.Visible;
                Remark1.Visibility = Visibility.Visible;
                Remark2.Visibility = Visibility.Visible;
            }

            CombinePanel.Visibility = Visibility.Hidden;
            iIdInfoWindow.Visibility = Visibility.Collapsed;
            UpdateSelectBtIcon();

            CfgHandle.ChangeModule_CloseAutoWise(this, CfgHandle.iModuleType, false);
            tool_ctl.bt_assistcam.Visibility = Visibility.Hidden;

            //关闭辅摄像头
            if (CameraHelp.SlaveCamObj.OpenStatus)
            {
                CameraHelp.fun_CloseSlaveCamera(this);
            }

            CfgHandle.pJoinCameraImg = false;
            CameraHelp.SetZhanPinParams(false, 0, 0, 0, 0, 0, 0);
            CameraHelp.SetRecogBarQrCode(index, 0);//设置主摄像头条码识别状态为0

            if (CfgHandle.pVideoSetWindowHaveRun)
            {
                mSetWindow.JoinCamGroupBox.IsEnabled = false;
            }
            tool_ctl.Visibility = Visibility.Hidden;
            CfgHandle.ManuaMarkInitRefresh(this);
            MergeSelectArea.Visibility = Visibility.Hidden;//默认隐藏自定义区域设置选项
            PhotoList.Items.Clear();
            CfgHandle.ShowCameraOrImage(CfgHandle.iModuleType, this);
            Focus();
        }

        /// <summary>
        /// Searches DocumentConvertBt's context menu for the entry whose Tag text equals tagValue.
        /// It returns null when the button has no context menu or when no entry matches.
        /// </summary>
        private MenuItem FindMenuItem3(String tagValue)
        {
            var docConvertBt = DocumentConvertBt.ContextMenu;
            if (docConvertBt == null) return null;
            foreach (MenuItem menuItem in docConvertBt.Items)
            {
                // Entries with a null Tag are skipped. The comparison is an exact, case-sensitive
                // string match, so a Tag of 2 matches "2" but not " 2".
                if (menuItem.Tag != null && menuItem.Tag.ToString() == tagValue) return menuItem;
            }
            return null;
        }

        //合同识别开始
        public void ContractBt_Click(object sender, RoutedEventArgs e)
        {
            // Enters contract recognition (ModuleType.Contract). Recording blocks the switch, as
            // in the conversion handlers, and IsWhichMode is reset to 0.
            if (IsRecording)
            {
                return;
            }
            if (CfgHandle.iModuleType == (int)ModuleType.Udisk)//文件夹模式
            {
                SwitchUdiskOrCameraMode(1);
            }

            // The camera reference line is switched off on entry to this module.
            CameraHelp.SetShowReferenceLine(false);

            IsWhichAiPic = 0;
            IsAddWaterMake = 0;
            IsDocumentRecog = 0;
            IsTableRecog = 0;
            IsCardRecog = 0;
            ISTicketRecog = 0;
            IsWhichMode = 0;

            DocumentMod.Visibility = Visibility.Hidden;
            BooktMod.Visibility = Visibility.Hidden;
            CertMod.Visibility = Visibility.Hidden;
            BarQrMod.Visibility = Visibility.Hidden;
            RecordtMod.Visibility = Visibility.Hidden;
            AiPicMod.Visibility = Visibility.Hidden;
            OcrTextMod.Visibility = Visibility.Hidden;
            ShootMod.Visibility = Visibility.Hidden;
            UdiskMod.Visibility = Visibility.Hidden;
            OcrMod.Visibility = Visibility.Hidden;
            // Only ContractMod is made visible, and the conversion placeholder (icon, description,
            // remarks) is hidden.
            ContractMod.Visibility = Visibility.Visible;
            DocConvertMod.Visibility = Visibility.Hidden;

            ConvertIcon.Visibility = Visibility.Hidden;
            DescriptionOfTheFunction.Visibility = Visibility.Hidden;
            Remark1.Visibility = Visibility.Hidden;
            Remark2.Visibility = Visibility.Hidden;
            bt_shoot.Visibility = Visibility.Visible;
            // This module uses the "BTtxt_Generate" resource key for the shoot button, not the
            // "Label_Generate" key used by the conversion handlers.
            bt_shoot.SetResourceReference(Button.ContentProperty, "BTtxt_Generate");

            CameraHelp.SetInvoiceMode(false);

            CfgHandle.iModuleType = (int)ModuleType.Contract;
            UiHelper.UpdateFuntionButtonUI(this, CfgHandle.iModuleType);
            UiHelper.UpdateFunImgIcon(this, CfgHandle.iModuleType);
            int index = DevNameCbBox.SelectedIndex;
            // The export button shows and the photo strip collapses, unlike the conversion
            // modules, which hide export and show PhotoPanel.
            bt_export.Visibility = Visibility.Visible;
            PhotoPanel.Visibility = Visibility.Collapsed;
            CombinePanel.Visibility = Visibility.Hidden;
            iIdInfoWindow.Visibility = Visibility.Collapsed;

            CfgHandle.ChangeModule_CloseAutoWise(this, CfgHandle.iModuleType, false);

            // ContractMod.ModuleChangeEvent runs after iModuleType is set and CloseAutoWise has
            // been called, so the module reacts to an already-switched state.
            ContractMod.ModuleChangeEvent();

            tool_ctl.bt_assistcam.Visibility = Visibility.Hidden;

            //关闭辅摄像头
            if (CameraHelp.SlaveCamObj.OpenStatus)
            {
                CameraHelp.fun_CloseSlaveCamera(this);
            }

            CfgHandle.pJoinCameraImg = false;
            CameraHelp.SetZhanPinParams(false, 0, 0, 0, 0, 0, 0);
            CameraHelp.SetRecogBarQrCode(index, 0);//设置主摄像头条码识别状态为0

            if (CfgHandle.pVideoSetWindowHaveRun)
            {
                mSetWindow.JoinCamGroupBox.IsEnabled = false;
            }

            // In picture mode the camera settings and focus buttons are hidden; otherwise both are
            // shown. The toolbar itself is shown in both cases.
            if (CfgHandle.ContractParmObj.IsPictureMode)
            {
                tool_ctl.bt_set.Visibility = Visibility.Hidden;
                tool_ctl.bt_focus.Visibility = Visibility.Hidden;
            }
            else
            {
                tool_ctl.bt_set.Visibility = Visibility.Visible;
                tool_ctl.bt_focus.Visibility = Visibility.Visible;
            }

            tool_ctl.Visibility = Visibility.Visible;
            CfgHandle.ManuaMarkInitRefresh(this);
            CfgHandle.ShowCameraOrImage(CfgHandle.iModuleType, this);
            PhotoList.Items.Clear();

            // In picture mode the import dialog opens as the final step, after the view has been
            // refreshed and PhotoList cleared.
            if (CfgHandle.ContractParmObj.IsPictureMode)
            {
                ContractMod.OpenImportImage();
            }
            Focus();
        }

        //发票识别开始
        private void Invoice_Click(object sender, RoutedEventArgs e)
        {
            // Enters invoice recognition. If folder mode is active it is left first, while
            // iModuleType still holds the old value.
            if (CfgHandle.iModuleType == (int)ModuleType.Udisk)//文件夹模式
            {
                SwitchUdiskOrCameraMode(1);
            }

            // When coming from the OCR module, the photo order counter restarts at 0 and PhotoList
            // is emptied, so the numbering used by ShowAtList starts fresh.
            if (CfgHandle.iModuleType == (int)ModuleType.OCR)
            {
                CfgHandle.photoOrder = 0;
                PhotoList.Items.Clear();
            }

            CameraHelp.SetShowReferenceLine(false);

            DocumentMod.Visibility = Visibility.Hidden;
            InvoiceMod.Visibility = Visibility.Visible;
            DocConvertMod.Visibility = Visibility.Hidden;
            BooktMod.Visibility = Visibility.Hidden;
            CertMod.Visibility = Visibility.Hidden;
            BarQrMod.Visibility = Visibility.Hidden;
            AiPicMod.Visibility = Visibility.Hidden;
            OcrTextMod.Visibility = Visibility.Hidden;
            RecordtMod.Visibility = Visibility.Hidden;
            ShootMod.Visibility = Visibility.Hidden;
            UdiskMod.Visibility = Visibility.Hidden;
            OcrMod.Visibility = Visibility.Hidden;
            ContractMod.Visibility = Visibility.Hidden;
            ConvertIcon.Visibility = Visibility.Hidden;
            DescriptionOfTheFunction.Visibility = Visibility.Hidden;
            Remark1.Visibility = Visibility.Hidden;
            Remark2.Visibility = Visibility.Hidden;
            bt_shoot.SetResourceReference(Button.ContentProperty, "BTtxt_Shoot");

            // Invoice mode is switched on in the camera layer, and the tips panel shows only in
            // this module.
            CameraHelp.SetInvoiceMode(true);
            InvoiceTips.Visibility = Visibility.Visible;
            // The tips hide after 5000 ms, which is 5 seconds. The Tick handler stops the timer,
            // so it fires once per click; each click starts a new timer.
            DispatcherTimer timer = new DispatcherTimer();
            timer.Interval = new TimeSpan(0, 0, 0, 0, 5000);
            timer.Tick += delegate
            {
                timer.Stop();
                InvoiceTips.Visibility = Visibility.Collapsed;
            };
            timer.Start();
            // The module type is set only after the panels and invoice mode are in place.
            // UiHelper, CloseAutoWise and ShowCameraOrImage below all receive the Invoice value.
            CfgHandle.iModuleType = (int)ModuleType.Invoice;
            UiHelper.UpdateFuntionButtonUI(this, CfgHandle.iModuleType);
            UiHelper.UpdateFunImgIcon(this, CfgHandle.iModuleType);
            int index = DevNameCbBox.SelectedIndex;
            bt_export.Visibility = Visibility.Hidden;
            PhotoPanel.Visibility = Visibility.Hidden;
            CombinePanel.Visibility = Visibility.Hidden;
            iIdInfoWindow.Visibility = Visibility.Collapsed;
            UpdateSelectBtIcon();

            CfgHandle.ChangeModule_CloseAutoWise(this, CfgHandle.iModuleType, false);

            // InvoiceMod is notified after the shared CloseAutoWise step, in the same order the
            // contract handler uses.
            InvoiceMod.ModuleChangeEvent();

            tool_ctl.bt_assistcam.Visibility = Visibility.Hidden;

            //关闭辅摄像头
            if (CameraHelp.SlaveCamObj.OpenStatus)
            {
                CameraHelp.fun_CloseSlaveCamera(this);
            }

            CfgHandle.pJoinCameraImg = false;
            CameraHelp.SetRecogBarQrCode(index, 0);//设置主摄像头条码识别状态为0

            if (CfgHandle.pVideoSetWindowHaveRun)
            {
                mSetWindow.JoinCamGroupBox.IsEnabled = false;
            }
            // Unlike the contract module, invoice mode always shows the settings and focus
            // buttons.
            tool_ctl.bt_set.Visibility = Visibility.Visible;
            tool_ctl.bt_focus.Visibility = Visibility.Visible;
            tool_ctl.Visibility = Visibility.Visible;
            CfgHandle.ManuaMarkInitRefresh(this);
            MergeSelectArea.Visibility = Visibility.Hidden;//默认隐藏自定义区域设置选项
            CfgHandle.ShowCameraOrImage(CfgHandle.iModuleType, this);
            Focus();
        }

        //更新编辑
        private void EditBt_Click(object sender, RoutedEventArgs e)
        {
            // Prepares the language file for the program under the application's edit folder, then
            // starts it if it exists.
            string exeUpdate = Application.StartupPath + "\\edit\\Browser.exe";

            // For pLangusge 0 or 1, both copies of Language.xml are deleted. For any other value,
            // edit\lang\Language.xml is copied over both, replacing existing files. File errors in
            // either branch are caught and ignored, and the launch below still runs.
            if (CfgHandle.pLangusge == 0 || CfgHandle.pLangusge == 1)
            {
                try
                {
                    string reUpDefaultXml = Application.StartupPath + "\\edit\\NimoPrint\\Language.xml";
                    string reUpDefaultXml1 = Application.StartupPath + "\\edit\\Language.xml";
                    if (File.Exists(reUpDefaultXml))
                    {
                        File.Delete(reUpDefaultXml);
                    }
                    if (File.Exists(reUpDefaultXml1))
                    {
                        File.Delete(reUpDefaultXml1);
                    }
                }
                catch (Exception )
                {

                }
            }
            else
            {
                try
                {
                    string cpDefaultXml = Application.StartupPath + "\\edit\\lang\\Language.xml";
                    string reUpDefaultXml = Application.StartupPath + "\\edit\\NimoPrint\\Language.xml";
                    string reUpDefaultXml1 = Application.StartupPath + "\\edit\\Language.xml";

                    if (File.Exists(cpDefaultXml))
                    {
                        // Both targets are overwritten (overwrite true), so repeated clicks leave
                        // the same content. If the source file is missing, neither target is
                        // touched.
                        File.Copy(cpDefaultXml, reUpDefaultXml, true);
                        File.Copy(cpDefaultXml, reUpDefaultXml1, true);
                    }
                }
                catch (Exception )
                {

                }

            }

            // The executable is launched only when the file exists; otherwise the click does
            // nothing further.
            if (File.Exists(exeUpdate))
            {
                CfgHandle.StartProcess(exeUpdate);
            }
        }

        //发送留言建议信息
        private void MessageBoard_Click(object sender, RoutedEventArgs e)
        {
            // pMessageBoardHaveRun keeps a second board window from opening. This method only sets
            // it to true.
            if (CfgHandle.pMessageBoardHaveRun)
            {
                return;
            }
            // The window is owned by the main window and shown modeless, so the main window stays
            // usable.
            iMessgageBoardWindow = new MessageBoardModule();
            iMessgageBoardWindow.Owner = this;
            iMessgageBoardWindow.Show();
            Focus();
            CfgHandle.pMessageBoardHaveRun = true;
        }

        //帮助信息
        private void HelpBt_Click(object sender, RoutedEventArgs e)
        {
            // On the first click the support window is created and shown with ShowDialog, which
            // blocks until it closes. Later clicks reuse the same instance and toggle it between
            // Collapsed and Visible.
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
            Focus();
        }

        /// <summary>
        /// Adds the file at filepath as a thumbnail PreviewItem (sw by sh) to PreviewImgList in
        /// single-page mode or to PhotoList in multi-page mode. It appends and scrolls, or inserts
        /// at InsertPosition when isInsertImage is set. With showflag false, only the duplicate
        /// removal happens.
        /// </summary>
        public void ShowAtList(string filepath, int sw, int sh, bool showflag)
        {
            // Any exception inside is caught and discarded, so a bad path or thumbnail failure
            // leaves the lists as they were at that point.
            try
            {
                // ClearMemory runs before the thumbnail is built, on every call, including calls
                // that end up adding nothing.
                CameraHelp.ClearMemory();
                // When the file is not there yet, the else branch waits and checks once more.
                if (File.Exists(filepath))
                {
                    //先全部列表中删掉重复的地址
                    for (int i = 0; i < PreviewImgList.Items.Count; i++)
                    {
                        // Entries in PreviewImgList with the same path are removed, so re-adding a
                        // file replaces its old single-page thumbnail.
                        PreviewItem pItem = (PreviewItem)PreviewImgList.Items[i];
                        if (pItem.FilePath == filepath)
                        {
                            PreviewImgList.Items.RemoveAt(i);
                        }
                    }

                    // If PhotoList already holds this path, the method returns and no second entry
                    // is created.
                    for (int i = 0; i < PhotoList.Items.Count; i++)
                    {
                        PreviewItem pItem = (PreviewItem)PhotoList.Items[i];
                        if (pItem.FilePath == filepath)
                        {
                            return;
                        }
                    }

                    if (showflag)
                    {
                        PreviewItem previewItem = new PreviewItem();

                        previewItem.SourceImage = CfgHandle.CreateImageSourceThumbnia(filepath, sw, sh, 0);
                        // The name is the text after the last backslash. For C:\a\b.jpg, index is
                        // 4 and Substring(5, 5) gives b.jpg. With no backslash, index is -1 and
                        // the whole path is kept.
                        int index = filepath.LastIndexOf("\\");
                        string nameStr = filepath.Substring(index + 1, filepath.Length - index - 1);
                        previewItem.FileName = nameStr;
                        previewItem.FilePath = filepath;

                        // Single-page items are never pre-selected and carry no Order. Multi-page
                        // items get the next photoOrder number.
                        if (!CfgHandle.IsMultiPageMode(this))
                        {
                            previewItem.IsSelect = false;
                            if (!isInsertImage)
                            {
                                PreviewImgList.Items.Add(previewItem);
                                PreviewImgList.ScrollIntoView(PreviewImgList.Items[PreviewImgList.Items.Count - 1]);
                            }
                            else
                            {
                                PreviewImgList.Items.Insert(InsertPosition, previewItem);
                            }
                        }
                        else
                        {
                            // In multi-page mode, module types 3 and 9 add the item unselected.
                            // Every other module type falls through to the branch that adds it
                            // selected. The numbering is the same in all three.
                            if (CfgHandle.IsMultiPageMode(this) && 3 == CfgHandle.iModuleType)
                            {
                                // photoOrder is shared and increases before use. If it was 4, this
                                // item gets Order "5", and resetting it to 0 elsewhere restarts
                                // the numbering at 1.
                                CfgHandle.photoOrder++;
                                previewItem.Order = Convert.ToString(CfgHandle.photoOrder);
                                previewItem.IsSelect = false;
                                if (!isInsertImage)
                                {
                                    PhotoList.Items.Add(previewItem);
                                    PhotoList.ScrollIntoView(PhotoList.Items[PhotoList.Items.Count - 1]);
                                }
                                else
                                {
                                    PhotoList.Items.Insert(InsertPosition, previewItem);
                                }
                            }
                            else if (CfgHandle.IsMultiPageMode(this) && 9 == CfgHandle.iModuleType)
                            {
                                CfgHandle.photoOrder++;
                                previewItem.Order = Convert.ToString(CfgHandle.photoOrder);
                                previewItem.IsSelect = false;
                                if (!isInsertImage)
                                {
                                    PhotoList.Items.Add(previewItem);
                                    PhotoList.ScrollIntoView(PhotoList.Items[PhotoList.Items.Count - 1]);
                                }
                                else
                                {
                                    PhotoList.Items.Insert(InsertPosition, previewItem);
                                }
                            }
                            else
                            {
                                // In multi-page mode with any other module type, the new item is
                                // added already selected.
                                CfgHandle.photoOrder++;
                                previewItem.Order = Convert.ToString(CfgHandle.photoOrder);
                                previewItem.IsSelect = true;
                                if (!isInsertImage)
                                {
                                    PhotoList.Items.Add(previewItem);
                                    PhotoList.ScrollIntoView(PhotoList.Items[PhotoList.Items.Count - 1]);
                                }
                                else
                                {
                                    PhotoList.Items.Insert(InsertPosition, previewItem);
                                }
                            }
                        }
                    }
                }
                else
                {
                    // The UI thread sleeps for one second to let the file finish appearing. If it
                    // still does not exist, nothing is added.
                    Thread.Sleep(1000);
                    if (!File.Exists(filepath))
                    {
                        return;
                    }

                    //先全部列表中删掉重复的地址
                    for (int i = 0; i < PreviewImgList.Items.Count; i++)
                    {
                        PreviewItem pItem = (PreviewItem)PreviewImgList.Items[i];
                        if (pItem.FilePath == filepath)
                        {
                            PreviewImgList.Items.RemoveAt(i);
                        }
                    }

                    for (int i = 0; i < PhotoList.Items.Count; i++)
                    {
                        PreviewItem pItem = (PreviewItem)PhotoList.Items[i];
                        if (pItem.FilePath == filepath)
                        {
                            return;
                        }
                    }

                    if (showflag)
                    {
                        PreviewItem itemP = new PreviewItem();
                        itemP.SourceImage = CfgHandle.CreateImageSourceThumbnia(filepath, sw, sh, 0);
                        int indexp = filepath.LastIndexOf("\\");
                        string namep = filepath.Substring(indexp + 1, filepath.Length - indexp - 1);
                        itemP.FileName = namep;
                        itemP.FilePath = filepath;
                        // In this retry path, multi-page items are always added selected, with no
                        // special case for module types 3 or 9.
                        if (!CfgHandle.IsMultiPageMode(this))
                        {
                            itemP.IsSelect = false;

                            if (!isInsertImage)
                            {
                                PreviewImgList.Items.Add(itemP);
                                PreviewImgList.ScrollIntoView(PreviewImgList.Items[PreviewImgList.Items.Count - 1]);
                            }
                            else
                            {
                                PreviewImgList.Items.Insert(InsertPosition, itemP);
                            }
                        }
                        else
                        {
                            // The shared counter increases here as well, so items added after a
                            // retry continue the same order sequence.
                            CfgHandle.photoOrder++;
                            itemP.Order = Convert.ToString(CfgHandle.photoOrder);
                            itemP.IsSelect = true;
                            if (!isInsertImage)
                            {
                                PhotoList.Items.Add(itemP);
                                PhotoList.ScrollIntoView(PhotoList.Items[PhotoList.Items.Count - 1]);
                            }
                            else
                            {
                                PhotoList.Items.Insert(InsertPosition, itemP);
                            }

                        }

                    }

                }
            }
            catch (Exception )
            {
            }
        }
    }
}
