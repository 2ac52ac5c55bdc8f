/*
 * Switches the main window between four recognition modes (general document, table, card, ticket)
 * and a picture-to-Word conversion mode, one handler per menu click. Each handler does nothing
 * while IsRecording is set. Otherwise it highlights the clicked menu item after clearing the
 * others, and resets the shared mode flags so only this mode's flag is non-zero. It then
 * rearranges which panels and export formats are visible, stores the new CfgHandle.iModuleType,
 * and passes that value to the helpers that redraw buttons, icons and the camera or image view.
 * The four recognition handlers all select the OCRText module and differ only in the formats and
 * selectors they expose. The conversion handler selects DocumentConvert, opens the photo panel and
 * hides the camera toolbar.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using comet.Enums;

namespace comet { 
public partial class MainWindow : Window
    {
        #region 智能文档识别
        /// 打开抓拍界面（UDISK/文件导入） - 通用文档识别
        public void DocumentRecog_Click(object sender, RoutedEventArgs e)
        {
            // No flag, panel or camera setting is changed while IsRecording is set, so a recording
            // in progress keeps its current mode.
            if (IsRecording)
            {
                return;
            }
            // Removes the highlight from every menu item that ResetAllMenuItemStyles knows, then
            // shades the clicked one. A sender that is not a MenuItem becomes null, and then only
            // the clearing happens.
            UpdateMenuItemStyle(sender as MenuItem);

            // These flags are shared fields of the window. After this block IsDocumentRecog is the
            // only non-zero one, so code that tests the flags sees general document recognition as
            // the active mode.
            IsDocument = 0;
            IsWhichAiPic = 0;
            IsAddWaterMake = 0;
            IsDocumentRecog = 1;
            IsTableRecog = 0;
            IsCardRecog = 0;
            ISTicketRecog = 0;
            IsWhichMode = 0;
            // The serial write happens only when UsartHelp.ch340Flag is true and
            // CameraHelp.IsWenGaoTai equals 1. It sends the whole txbufToRadiumOff buffer,
            // starting at offset 0.
            if (UsartHelp.ch340Flag)
            {
                if (CameraHelp.IsWenGaoTai == 1)
                {
                    UsartHelp.mSerialPort.Write(txbufToRadiumOff, 0, txbufToRadiumOff.Length);
                }
            }
            // This test reads the module type left by the previous mode. It must stay ahead of the
            // assignment to CfgHandle.iModuleType further down; if it ran after that assignment,
            // the Udisk case could never match.
            if (CfgHandle.iModuleType == (int)ModuleType.Udisk)
            {
                SwitchUdiskOrCameraMode(1);
            }
            // Every module panel is collapsed and only OcrTextMod is shown. Inside it the card
            // label, card box and bill box stay hidden, because general document recognition uses
            // none of them.
            DocumentMod.Visibility = Visibility.Collapsed;
            BooktMod.Visibility = Visibility.Collapsed;
            CertMod.Visibility = Visibility.Collapsed;
            BarQrMod.Visibility = Visibility.Collapsed;
            RecordtMod.Visibility = Visibility.Collapsed;
            AiPicMod.Visibility = Visibility.Collapsed;
            ShootMod.Visibility = Visibility.Collapsed;
            UdiskMod.Visibility = Visibility.Collapsed;
            OcrTextMod.Visibility = Visibility.Visible;
            OcrTextMod.LabelCard.Visibility = Visibility.Collapsed;
            OcrTextMod.CardBox.Visibility = Visibility.Collapsed;
            OcrTextMod.BillBox.Visibility = Visibility.Collapsed;
            OcrMod.Visibility = Visibility.Collapsed;
            ContractMod.Visibility = Visibility.Collapsed;
            DocConvertMod.Visibility = Visibility.Collapsed;
            // The conversion icon, function description and both remarks belong to the
            // DocumentConvert layout. They are collapsed here because the previous mode may have
            // left them visible.
            ConvertIcon.Visibility = Visibility.Collapsed;
            DescriptionOfTheFunction.Visibility = Visibility.Collapsed;
            Remark1.Visibility = Visibility.Collapsed;
            Remark2.Visibility = Visibility.Collapsed;
            // Document recognition preselects Word and disables Excel, while Txt, PDF and Diy stay
            // available.
            OcrTextMod.Photo.IsSelected = true;
            OcrTextMod.Word.IsEnabled = true;
            OcrTextMod.Word.IsSelected = true;
            OcrTextMod.Excel.IsEnabled = false;  //文本类型（无法选择EXCEL）
            OcrTextMod.Txt.IsEnabled = true;
            OcrTextMod.PDF.IsEnabled = true;
            OcrTextMod.Diy.IsEnabled = true;
            // SetResourceReference binds the content to a resource key instead of a fixed string,
            // so the text updates if the dictionary holding that key changes. Each recognition
            // mode chooses its own upload label key.
            OcrTextMod.Upload.SetResourceReference(ContentControl.ContentProperty, "Label_UploadMode2");
            bt_shoot.SetResourceReference(ContentControl.ContentProperty, "Label_Shoot");
            bt_export.SetResourceReference(ContentControl.ContentProperty, "Label_Generate");
            // Reference lines and invoice mode are switched off in every recognition mode, and the
            // invoice tip is hidden to match.
            CameraHelp.SetShowReferenceLine(false);
            CameraHelp.SetInvoiceMode(false);
            InvoiceTips.Visibility = Visibility.Collapsed;

            // The module type is stored before the helpers below run, because
            // UpdateFuntionButtonUI, UpdateFunImgIcon, ChangeModule_CloseAutoWise and
            // ShowCameraOrImage all receive CfgHandle.iModuleType as an argument. All four
            // recognition modes store OCRText, so only the flags set above tell them apart.
            CfgHandle.iModuleType = (int)ModuleType.OCRText;
            UiHelper.UpdateFuntionButtonUI(this,CfgHandle.iModuleType);
            UiHelper.UpdateFunImgIcon(this,CfgHandle.iModuleType);
            // The device combo box index is read here and passed to SetRecogBarQrCode later,
            // together with 0.
            int iSelectedIndex = DevNameCbBox.SelectedIndex;
            bt_export.Visibility = Visibility.Visible;

            // The photo and combine panels collapse. The ID info window uses Hidden, which keeps
            // its layout space, unlike Collapsed.
            PhotoPanel.Visibility = Visibility.Collapsed;
            CombinePanel.Visibility = Visibility.Collapsed;
            iIdInfoWindow.Visibility = Visibility.Hidden;
            UpdateSelectBtIcon();

            //相机模块切换---关闭自动抓拍,文稿校正,色彩优化等高级图像处理
            CfgHandle.ChangeModule_CloseAutoWise(this,CfgHandle.iModuleType, false);
            // Runs after OcrTextMod's visibility, labels and format options have been set for this
            // mode.
            OcrTextMod.ModuleChangeEvent();
            //切换模块时，高拍仪隐藏"辅助摄像头图标"
            tool_ctl.bt_assistcam.Visibility = Visibility.Collapsed;
            // The slave camera is closed only when its OpenStatus reports it open. Image joining
            // is then cleared with pJoinCameraImg, and SetZhanPinParams is called with false and
            // all zeros.
            if (CameraHelp.SlaveCamObj.OpenStatus)
            {
                CameraHelp.fun_CloseSlaveCamera(this);
            }
            CfgHandle.pJoinCameraImg = false;
            CameraHelp.SetZhanPinParams(false,0,0,0,0,0,0);
            CameraHelp.SetRecogBarQrCode(iSelectedIndex,0);

            // The settings window is touched only when pVideoSetWindowHaveRun is true. Its
            // camera-join group is then disabled, consistent with pJoinCameraImg being cleared
            // above.
            if (CfgHandle.pVideoSetWindowHaveRun)
            {
                mSetWindow.JoinCamGroupBox.IsEnabled = false;
            }
            // Recognition modes keep the camera toolbar and its settings and focus buttons
            // visible. The conversion mode hides the whole toolbar instead.
            tool_ctl.bt_set.Visibility = Visibility.Visible;
            tool_ctl.bt_focus.Visibility = Visibility.Visible;

            tool_ctl.Visibility = Visibility.Visible;

            CfgHandle.ManuaMarkInitRefresh(this);
            MergeSelectArea.Visibility = Visibility.Collapsed;
            // Old photos are cleared first. ShowCameraOrImage comes last so it works on the fully
            // configured layout and the new module type.
            PhotoList.Items.Clear();
            CfgHandle.ShowCameraOrImage(CfgHandle.iModuleType, this);
            // Moves keyboard focus back to the main window.
            this.Focus();
        }
        #endregion

        #region 智能表格识别
        /// 打开抓拍界面（UDISK/文件导入） - 表格识别
        public void TableRecog_Click(object sender, RoutedEventArgs e)
        {
            // Same recording guard as DocumentRecog_Click: while IsRecording is set, nothing
            // changes.
            if (IsRecording)
            {
                return;
            }
            UpdateMenuItemStyle(sender as MenuItem);

            // IsTableRecog is the only non-zero mode flag after this block.
            IsDocument = 0;
            IsWhichAiPic = 0;
            IsAddWaterMake = 0;
            IsDocumentRecog = 0;
            IsTableRecog = 1;
            IsCardRecog = 0;
            ISTicketRecog = 0;
            IsWhichMode = 0;
            if (UsartHelp.ch340Flag)
            {
                if (CameraHelp.IsWenGaoTai == 1)
                {
                    UsartHelp.mSerialPort.Write(txbufToRadiumOff, 0, txbufToRadiumOff.Length);
                }
            }
            // Checked before CfgHandle.iModuleType is overwritten below, for the same ordering
            // reason as in DocumentRecog_Click.
            if (CfgHandle.iModuleType == (int)ModuleType.Udisk)
            {
                SwitchUdiskOrCameraMode(1);
            }
            DocumentMod.Visibility = Visibility.Collapsed;
            BooktMod.Visibility = Visibility.Collapsed;
            CertMod.Visibility = Visibility.Collapsed;
            BarQrMod.Visibility = Visibility.Collapsed;
            RecordtMod.Visibility = Visibility.Collapsed;
            AiPicMod.Visibility = Visibility.Collapsed;
            ShootMod.Visibility = Visibility.Collapsed;
            UdiskMod.Visibility = Visibility.Collapsed;
            OcrTextMod.Visibility = Visibility.Visible;
            // Table recognition also keeps the card and bill selectors inside OcrTextMod hidden.
            OcrTextMod.LabelCard.Visibility = Visibility.Collapsed;
            OcrTextMod.CardBox.Visibility = Visibility.Collapsed;
            OcrTextMod.BillBox.Visibility = Visibility.Collapsed;
            OcrMod.Visibility = Visibility.Collapsed;
            ContractMod.Visibility = Visibility.Collapsed;
            DocConvertMod.Visibility = Visibility.Collapsed;
            ConvertIcon.Visibility = Visibility.Collapsed;
            DescriptionOfTheFunction.Visibility = Visibility.Collapsed;
            Remark1.Visibility = Visibility.Collapsed;
            Remark2.Visibility = Visibility.Collapsed;
            // Table output is narrowed: only Excel and Diy stay enabled and Excel is selected, so
            // Word, Txt and PDF cannot be chosen in this mode.
            OcrTextMod.Photo.IsSelected = true;
            OcrTextMod.Word.IsEnabled = false;  //文本类型（无法选择WORD）
            OcrTextMod.Excel.IsEnabled = true;
            OcrTextMod.Excel.IsSelected = true;
            OcrTextMod.Txt.IsEnabled = false;
            OcrTextMod.PDF.IsEnabled = false;
            OcrTextMod.Diy.IsEnabled = true;  
            // Uses the Label_UploadMode key, which card recognition also uses. Document
            // recognition uses Label_UploadMode2 and ticket recognition uses Label_UploadMode1.
            OcrTextMod.Upload.SetResourceReference(ContentControl.ContentProperty, "Label_UploadMode");
            bt_shoot.SetResourceReference(ContentControl.ContentProperty, "Label_Shoot");
            bt_export.SetResourceReference(ContentControl.ContentProperty, "Label_Generate");
            CameraHelp.SetShowReferenceLine(false);
            CameraHelp.SetInvoiceMode(false);
            InvoiceTips.Visibility = Visibility.Collapsed;
       
            // Stores the same OCRText type as the other recognition handlers; IsTableRecog is what
            // marks this as table recognition.
            CfgHandle.iModuleType = (int)ModuleType.OCRText;
            UiHelper.UpdateFuntionButtonUI(this,CfgHandle.iModuleType);
            UiHelper.UpdateFunImgIcon(this,CfgHandle.iModuleType);
            int iSelectedIndex = DevNameCbBox.SelectedIndex;
            bt_export.Visibility = Visibility.Visible;
           
            PhotoPanel.Visibility = Visibility.Collapsed;
            CombinePanel.Visibility = Visibility.Collapsed;
            iIdInfoWindow.Visibility = Visibility.Hidden;
            UpdateSelectBtIcon();
          
            //相机模块切换---关闭自动抓拍,文稿校正,色彩优化等高级图像处理
            CfgHandle.ChangeModule_CloseAutoWise(this,CfgHandle.iModuleType, false);
            OcrTextMod.ModuleChangeEvent();
            //切换模块时，高拍仪隐藏"辅助摄像头图标"
            tool_ctl.bt_assistcam.Visibility = Visibility.Collapsed;
            if (CameraHelp.SlaveCamObj.OpenStatus)
            {
                CameraHelp.fun_CloseSlaveCamera(this);
            }
            CfgHandle.pJoinCameraImg = false;
            CameraHelp.SetZhanPinParams(false,0,0,0,0,0,0);
            CameraHelp.SetRecogBarQrCode(iSelectedIndex,0);
             
            if(CfgHandle.pVideoSetWindowHaveRun)
            {
                mSetWindow.JoinCamGroupBox.IsEnabled = false;
            }
            tool_ctl.bt_set.Visibility = Visibility.Visible;
            tool_ctl.bt_focus.Visibility = Visibility.Visible;

            tool_ctl.Visibility = Visibility.Visible;

            // From here to the end the steps match DocumentRecog_Click one for one. A change to
            // one recognition handler normally needs the same change in the other three.
            CfgHandle.ManuaMarkInitRefresh(this);
            MergeSelectArea.Visibility = Visibility.Collapsed;
            PhotoList.Items.Clear();
            CfgHandle.ShowCameraOrImage(CfgHandle.iModuleType, this);
            this.Focus();
        }
        #endregion
        #region 智能卡证票据识别
        /// 打开抓拍界面（UDISK/文件导入） - 卡证票据识别
        public void CardRecog_Click(object sender, RoutedEventArgs e)
        {
            // Recording guard, as in the other handlers.
            if (IsRecording)
            {
                return;
            }
            UpdateMenuItemStyle(sender as MenuItem);
            // IsCardRecog becomes the only active recognition flag.
            IsDocument = 0;
            IsWhichAiPic = 0;
            IsAddWaterMake = 0;
            IsDocumentRecog = 0;
            IsTableRecog = 0;
            IsCardRecog = 1;
            ISTicketRecog = 0;
            IsWhichMode = 0;
            if (UsartHelp.ch340Flag)
            {
                if (CameraHelp.IsWenGaoTai == 1)
                {
                    UsartHelp.mSerialPort.Write(txbufToRadiumOff, 0, txbufToRadiumOff.Length);
                }
            }
            if (CfgHandle.iModuleType == (int)ModuleType.Udisk)
            {
                SwitchUdiskOrCameraMode(1);
            }
            DocumentMod.Visibility = Visibility.Collapsed;
            BooktMod.Visibility = Visibility.Collapsed;
            CertMod.Visibility = Visibility.Collapsed;
            BarQrMod.Visibility = Visibility.Collapsed;
            RecordtMod.Visibility = Visibility.Collapsed;
            AiPicMod.Visibility = Visibility.Collapsed;
            ShootMod.Visibility = Visibility.Collapsed;
            UdiskMod.Visibility = Visibility.Collapsed;
            OcrTextMod.Visibility = Visibility.Visible;
            // Card recognition shows the card selector: LabelCard and CardBox become visible while
            // BillBox stays collapsed.
            OcrTextMod.LabelCard.Visibility = Visibility.Visible;
            OcrTextMod.CardBox.Visibility = Visibility.Visible;
            OcrTextMod.BillBox.Visibility = Visibility.Collapsed;
            OcrMod.Visibility = Visibility.Collapsed;
            ContractMod.Visibility = Visibility.Collapsed;
            DocConvertMod.Visibility = Visibility.Collapsed;
            ConvertIcon.Visibility = Visibility.Collapsed;
            DescriptionOfTheFunction.Visibility = Visibility.Collapsed;
            Remark1.Visibility = Visibility.Collapsed;
            Remark2.Visibility = Visibility.Collapsed;
            // All five formats are enabled and none of them is selected here, so the format
            // selection left by the previous mode stays as it was.
            OcrTextMod.Photo.IsSelected = true;
            OcrTextMod.Word.IsEnabled = true;
            OcrTextMod.Excel.IsEnabled = true;
            OcrTextMod.Txt.IsEnabled = true;
            OcrTextMod.PDF.IsEnabled = true;
            OcrTextMod.Diy.IsEnabled = true;
            // LabelCard is shared with ticket recognition. Here it gets the Label_Card key so it
            // names the card selector.
            OcrTextMod.LabelCard.SetResourceReference(ContentControl.ContentProperty, "Label_Card");
            OcrTextMod.Upload.SetResourceReference(ContentControl.ContentProperty, "Label_UploadMode");
            bt_shoot.SetResourceReference(ContentControl.ContentProperty, "Label_Shoot");
            bt_export.SetResourceReference(ContentControl.ContentProperty, "Label_Generate");
            CameraHelp.SetShowReferenceLine(false);
            CameraHelp.SetInvoiceMode(false);
            InvoiceTips.Visibility = Visibility.Collapsed;

            // Same OCRText module type as the other recognition modes; IsCardRecog distinguishes
            // card recognition.
            CfgHandle.iModuleType = (int)ModuleType.OCRText;
            UiHelper.UpdateFuntionButtonUI(this,CfgHandle.iModuleType);
            UiHelper.UpdateFunImgIcon(this,CfgHandle.iModuleType);
            int iSelectedIndex = DevNameCbBox.SelectedIndex;
            bt_export.Visibility = Visibility.Visible;
          
            PhotoPanel.Visibility = Visibility.Collapsed;
            CombinePanel.Visibility = Visibility.Collapsed;
            iIdInfoWindow.Visibility = Visibility.Hidden;
            UpdateSelectBtIcon();
           
            //相机模块切换---关闭自动抓拍,文稿校正,色彩优化等高级图像处理
            CfgHandle.ChangeModule_CloseAutoWise(this,CfgHandle.iModuleType, false);
            //F模块切换
            OcrTextMod.ModuleChangeEvent();
            //切换模块时，高拍仪隐藏"辅助摄像头图标"
            tool_ctl.bt_assistcam.Visibility = Visibility.Collapsed;
            // The slave camera is closed only when it reports open, as in the other handlers.
            if (CameraHelp.SlaveCamObj.OpenStatus)
            {
                CameraHelp.fun_CloseSlaveCamera(this);
            }
            CfgHandle.pJoinCameraImg = false;
            CameraHelp.SetZhanPinParams(false,0,0,0,0,0,0);
            CameraHelp.SetRecogBarQrCode(iSelectedIndex,0);
            
            // The join-camera group is disabled only if the settings window has already run.
            if (CfgHandle.pVideoSetWindowHaveRun)
            {
                mSetWindow.JoinCamGroupBox.IsEnabled = false;
            }
            tool_ctl.bt_set.Visibility = Visibility.Visible;
            tool_ctl.bt_focus.Visibility = Visibility.Visible;

            tool_ctl.Visibility = Visibility.Visible;

            // The rest of the sequence mirrors the other recognition handlers.
            CfgHandle.ManuaMarkInitRefresh(this);
            MergeSelectArea.Visibility = Visibility.Collapsed;
            PhotoList.Items.Clear();
            CfgHandle.ShowCameraOrImage(CfgHandle.iModuleType, this);
            this.Focus();
        }
        #endregion
        #region 智能票据识别
        /// 打开抓拍界面（UDISK/文件导入）- 票据识别
        private void TicketRecog_Click(object sender, RoutedEventArgs e)
        {
            // This handler is private, while the other three recognition handlers are public. The
            // recording guard works the same way.
            if (IsRecording)
            {
                return;
            }
            UpdateMenuItemStyle(sender as MenuItem);
            // ISTicketRecog, with its capital S, becomes the only active recognition flag.
            IsDocument = 0;
            IsWhichAiPic = 0;
            IsAddWaterMake = 0;
            IsDocumentRecog = 0;
            IsTableRecog = 0;
            IsCardRecog = 0;
            ISTicketRecog = 1;
            IsWhichMode = 0;
            if (UsartHelp.ch340Flag)
            {
                if (CameraHelp.IsWenGaoTai == 1)
                {
                    UsartHelp.mSerialPort.Write(txbufToRadiumOff, 0, txbufToRadiumOff.Length);
                }
            }
            if (CfgHandle.iModuleType == (int)ModuleType.Udisk)
            {
                SwitchUdiskOrCameraMode(1);
            }
            DocumentMod.Visibility = Visibility.Collapsed;
            BooktMod.Visibility = Visibility.Collapsed;
            CertMod.Visibility = Visibility.Collapsed;
            BarQrMod.Visibility = Visibility.Collapsed;
            RecordtMod.Visibility = Visibility.Collapsed;
            AiPicMod.Visibility = Visibility.Collapsed;
            ShootMod.Visibility = Visibility.Collapsed;
            UdiskMod.Visibility = Visibility.Collapsed;
            OcrTextMod.Visibility = Visibility.Visible;
            // Ticket recognition reuses LabelCard but shows BillBox and keeps CardBox collapsed,
            // the reverse of card recognition.
            OcrTextMod.LabelCard.Visibility = Visibility.Visible;
            OcrTextMod.CardBox.Visibility = Visibility.Collapsed;
            OcrTextMod.BillBox.Visibility = Visibility.Visible;
            OcrMod.Visibility = Visibility.Collapsed;
            ContractMod.Visibility = Visibility.Collapsed;
            DocConvertMod.Visibility = Visibility.Collapsed;
            ConvertIcon.Visibility = Visibility.Collapsed;
            DescriptionOfTheFunction.Visibility = Visibility.Collapsed;
            Remark1.Visibility = Visibility.Collapsed;
            Remark2.Visibility = Visibility.Collapsed;
            // All formats are enabled with no format selected, as in card recognition, so the
            // previous selection carries over.
            OcrTextMod.Photo.IsSelected = true;
            OcrTextMod.Word.IsEnabled = true;
            OcrTextMod.Excel.IsEnabled = true;
            OcrTextMod.Txt.IsEnabled = true;
            OcrTextMod.PDF.IsEnabled = true;
            OcrTextMod.Diy.IsEnabled = true;
            // Rebinds the shared LabelCard to Label_Bill, which replaces any Label_Card text set
            // by card recognition.
            OcrTextMod.LabelCard.SetResourceReference(ContentControl.ContentProperty, "Label_Bill");
            // Ticket recognition is the only mode that uses the Label_UploadMode1 key.
            OcrTextMod.Upload.SetResourceReference(ContentControl.ContentProperty, "Label_UploadMode1");
            bt_shoot.SetResourceReference(ContentControl.ContentProperty, "Label_Shoot");
            bt_export.SetResourceReference(ContentControl.ContentProperty, "Label_Generate");
            CameraHelp.SetShowReferenceLine(false);
            CameraHelp.SetInvoiceMode(false);
            InvoiceTips.Visibility = Visibility.Collapsed;

            // Same OCRText type; ISTicketRecog is what marks this as ticket recognition.
            CfgHandle.iModuleType = (int)ModuleType.OCRText;
            UiHelper.UpdateFuntionButtonUI(this,CfgHandle.iModuleType);
            UiHelper.UpdateFunImgIcon(this,CfgHandle.iModuleType);
            int iSelectedIndex = DevNameCbBox.SelectedIndex;
            bt_export.Visibility = Visibility.Visible;
          
            PhotoPanel.Visibility = Visibility.Collapsed;
            CombinePanel.Visibility = Visibility.Collapsed;
            iIdInfoWindow.Visibility = Visibility.Hidden;
            UpdateSelectBtIcon();

            //相机模块切换---关闭自动抓拍,文稿校正,色彩优化等高级图像处理
            CfgHandle.ChangeModule_CloseAutoWise(this,CfgHandle.iModuleType, false);
            //F模块切换
            OcrTextMod.ModuleChangeEvent();
            //切换模块时，高拍仪隐藏"辅助摄像头图标"
            tool_ctl.bt_assistcam.Visibility = Visibility.Collapsed;
            // Closes the slave camera if it is open, as in the other modes.
            if (CameraHelp.SlaveCamObj.OpenStatus)
            {
                CameraHelp.fun_CloseSlaveCamera(this);
            }
            CfgHandle.pJoinCameraImg = false;
            CameraHelp.SetZhanPinParams(false,0,0,0,0,0,0);
            CameraHelp.SetRecogBarQrCode(iSelectedIndex,0);
            if (CfgHandle.pVideoSetWindowHaveRun)
            {
                mSetWindow.JoinCamGroupBox.IsEnabled = false;
            }
            tool_ctl.bt_set.Visibility = Visibility.Visible;
            tool_ctl.bt_focus.Visibility = Visibility.Visible;

            tool_ctl.Visibility = Visibility.Visible;

            // Final steps match the other recognition handlers: refresh manual marks, clear
            // photos, show camera or image, then focus.
            CfgHandle.ManuaMarkInitRefresh(this);
            MergeSelectArea.Visibility = Visibility.Collapsed;
            PhotoList.Items.Clear();
            CfgHandle.ShowCameraOrImage(CfgHandle.iModuleType, this);
            this.Focus();
        }
        #endregion
        //菜单选中状态更新
        private void UpdateMenuItemStyle(MenuItem selectedMenuItem)
        {
            // 先清除所有菜单的选中样式
            ResetAllMenuItemStyles();

            // 给当前选中的菜单设置样式
            if (selectedMenuItem != null)
            {
                // A new LightGray brush marks the clicked item. Every item handled by the reset
                // gets Transparent, so the clicked item ends up as the only shaded one among them.
                selectedMenuItem.Background = new SolidColorBrush(Colors.LightGray);
            }


        }
        //重置所有菜单的样式
        private void ResetAllMenuItemStyles()
        {
            // 清除智能识别类菜单的背景色
            var docRecogItem = FindMenuItem2("DocumentRecog");
            // The four recognition items are found by Tag in OCRTextBt's context menu through
            // FindMenuItem2. The strings here must equal those Tag values or the lookup returns
            // null.
            var tableRecogItem = FindMenuItem2("TableRecog");
            var cardRecogItem = FindMenuItem2("CardRecog");
            var ticketRecogItem = FindMenuItem2("TicketRecog");
            
            // Each item gets a fresh Transparent brush instead of having its Background cleared.
            docRecogItem.Background = new SolidColorBrush(Colors.Transparent);
            tableRecogItem.Background = new SolidColorBrush(Colors.Transparent);
            cardRecogItem.Background = new SolidColorBrush(Colors.Transparent);
            ticketRecogItem.Background = new SolidColorBrush(Colors.Transparent);
            
            // 清除文档AI增强类菜单的背景色
            var waterMarkItem = FindMenuItem("AddWaterMark");
            // The water-mark and hand-erase items are reset as well, so choosing a recognition or
            // conversion mode removes any highlight left by those modes.
            var deleteWaterMarkItem = FindMenuItem("DeleteWaterMark");
            var eraseHandItem = FindMenuItem("EraseHand");
            
            waterMarkItem.Background = new SolidColorBrush(Colors.Transparent);
            deleteWaterMarkItem.Background = new SolidColorBrush(Colors.Transparent);
            eraseHandItem.Background = new SolidColorBrush(Colors.Transparent);
            
            // 清除文档格式转换类菜单的背景色
            var picToWordItem = FindMenuItem3("PicToWord");
            // The conversion items come from FindMenuItem3. Resetting them removes the PicToWord
            // highlight when a recognition mode is chosen.
            var picToPDFItem = FindMenuItem3("PicToPDF");
            var pdfToWordItem = FindMenuItem3("PDFToWord");
            var pdfToExcelItem = FindMenuItem3("PDFToExcel");
            
            picToWordItem.Background = new SolidColorBrush(Colors.Transparent);
            picToPDFItem.Background = new SolidColorBrush(Colors.Transparent);
            pdfToWordItem.Background = new SolidColorBrush(Colors.Transparent);
            pdfToExcelItem.Background = new SolidColorBrush(Colors.Transparent);
        }
        
        //在智能识别模块菜单中查找菜单项
        private MenuItem FindMenuItem2(string tagValue)
        {
            // Only OCRTextBt's context menu is searched, and null is returned if the button has
            // none.
            var contextMenu = OCRTextBt.ContextMenu;
            
            if (contextMenu == null) return null;

            // Items are matched on their Tag text, not their Name or Header, and the first match
            // is returned. Items with a null Tag are skipped, and null is returned when nothing
            // matches.
            foreach (MenuItem item in contextMenu.Items)
            {
                if (item.Tag != null && item.Tag.ToString() == tagValue)
                    return item;
            }
            return null;
        }
        #region 文档格式转换功能 （菜单项绑定——文档格式转换按钮）
        /// <summary>
        /// Opens the button's context menu directly below the button. Nothing happens if the sender
        /// is not a Button or has no ContextMenu. PlacementTarget and Placement are set before
        /// IsOpen, so the menu opens already positioned against the button.
        /// </summary>
        public void DocumentConvertBt_Click(object sender, RoutedEventArgs e)
        {
            // 获取触发事件的按钮
            Button button = sender as Button;
            // 如果按钮存在且有关联的下拉菜单
            if (button != null && button.ContextMenu != null)
            {
                // 获取绑定在按钮上的下拉菜单
                var contextMenu = button.ContextMenu;
                // 设置菜单的打开位置相对于按钮
                contextMenu.PlacementTarget = button;
                // 设置菜单显示在按钮的底部
                contextMenu.Placement = System.Windows.Controls.Primitives.PlacementMode.Bottom;
                // 显示下拉菜单
                contextMenu.IsOpen = true;
            }
        }
        //1 图拍转Word
        public void PicToWord_Click(object sender, RoutedEventArgs e)
        {
            // Recording guard, as in the recognition handlers.
            if (IsRecording)
            {
                return;
            }
            UpdateMenuItemStyle(sender as MenuItem);
            // Unlike the recognition handlers, all recognition flags are zeroed here and
            // IsWhichMode is set to 1 instead.
            IsDocument = 0;
            IsWhichAiPic = 0;
            IsAddWaterMake = 0;
            IsDocumentRecog = 0;
            IsTableRecog = 0;
            IsCardRecog = 0;
            ISTicketRecog = 0;
            IsWhichMode = 1;
            if (UsartHelp.ch340Flag)
            {
                if (CameraHelp.IsWenGaoTai == 1)
                {
                    UsartHelp.mSerialPort.Write(txbufToRadiumOff, 0, txbufToRadiumOff.Length);
                }
            }
            // Read before CfgHandle.iModuleType is replaced below, so a switch from Udisk mode is
            // still detected.
            if (CfgHandle.iModuleType == (int)ModuleType.Udisk)
            {
                SwitchUdiskOrCameraMode(1);
            }
            // Every module panel, including OcrTextMod, is collapsed and only DocConvertMod is
            // shown.
            DocumentMod.Visibility = Visibility.Collapsed;
            BooktMod.Visibility = Visibility.Collapsed;
            CertMod.Visibility = Visibility.Collapsed;
            BarQrMod.Visibility = Visibility.Collapsed;
            RecordtMod.Visibility = Visibility.Collapsed;
            AiPicMod.Visibility = Visibility.Collapsed;
            ShootMod.Visibility = Visibility.Collapsed;
            UdiskMod.Visibility = Visibility.Collapsed;
            OcrTextMod.Visibility = Visibility.Collapsed;
            OcrMod.Visibility = Visibility.Collapsed;
            ContractMod.Visibility = Visibility.Collapsed;
            DocConvertMod.Visibility = Visibility.Visible;
            //菜单icon自动切换
            ConvertIcon.Source = new BitmapImage(new Uri("/Images/PicToDoc.png", UriKind.Relative));
            //多图合并功能只有 “执行转换”功能（显示“抓拍按键，执行转换”）
            bt_shoot.Visibility = Visibility.Visible;
            // bt_shoot takes the Label_Generate key here, the key bt_export uses in recognition
            // modes, because bt_export is collapsed further down.
            bt_shoot.SetResourceReference(ContentControl.ContentProperty, "Label_Generate");
            // Remark1 is bound through TextBlock.TextProperty, not ContentProperty like the
            // buttons.
            Remark1.SetResourceReference(TextBlock.TextProperty, "Label_RemarkPic");
            CameraHelp.SetInvoiceMode(false);
            InvoiceTips.Visibility = Visibility.Collapsed;

            // DocumentConvert is stored before the helpers below read CfgHandle.iModuleType.
            CfgHandle.iModuleType = (int)ModuleType.DocumentConvert;
            UiHelper.UpdateFuntionButtonUI(this,CfgHandle.iModuleType);
            UiHelper.UpdateFunImgIcon(this,CfgHandle.iModuleType);
            int iSelectedIndex = DevNameCbBox.SelectedIndex;
            // The export button is hidden in this mode; generation goes through bt_shoot.
            bt_export.Visibility = Visibility.Collapsed;
            //打开抓拍界面（UDISK/文件导入）
            PhotoPanel.Visibility = Visibility.Visible;
            // The photo list and image preview are cleared, so each switch into conversion starts
            // with no images shown.
            PhotoList.Items.Clear();
            ImgPreview.Source = null;
            // The conversion icon, function description and both remarks are shown only when
            // PhotoList is empty, and are collapsed otherwise.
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
            // The combine panel collapses and the ID info window is set to Hidden, as in the
            // recognition modes.
            CombinePanel.Visibility = Visibility.Collapsed;
            iIdInfoWindow.Visibility = Visibility.Hidden;
            UpdateSelectBtIcon();
            //相机模块切换---关闭自动抓拍,文稿校正,色彩优化等高级图像处理
            CfgHandle.ChangeModule_CloseAutoWise(this,CfgHandle.iModuleType, false);
            //切换模块时，高拍仪隐藏"辅助摄像头图标"
            tool_ctl.bt_assistcam.Visibility = Visibility.Collapsed;
            // The slave camera is closed if open, and joining and ZhanPin parameters are reset the
            // same way as in recognition.
            if (CameraHelp.SlaveCamObj.OpenStatus)
            {
                CameraHelp.fun_CloseSlaveCamera(this);
            }
            CfgHandle.pJoinCameraImg = false;
            CameraHelp.SetZhanPinParams(false,0,0,0,0,0,0);
            CameraHelp.SetRecogBarQrCode(iSelectedIndex,0);
            // The settings window is touched only if it has already run.
            if (CfgHandle.pVideoSetWindowHaveRun)
            {
                mSetWindow.JoinCamGroupBox.IsEnabled = false;
            }
            // Unlike the recognition modes, the whole camera toolbar is collapsed instead of
            // showing its settings and focus buttons.
            tool_ctl.Visibility = Visibility.Collapsed;

            CfgHandle.ManuaMarkInitRefresh(this);
            MergeSelectArea.Visibility = Visibility.Collapsed;
            // The list is cleared again right before ShowCameraOrImage runs with the
            // DocumentConvert type.
            PhotoList.Items.Clear();
            CfgHandle.ShowCameraOrImage(CfgHandle.iModuleType, this);
            // Moves keyboard focus back to the main window.
            this.Focus();
        }
        #endregion
    }
}
