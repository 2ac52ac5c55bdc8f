/*
 * Shows a modal message whose text is either CustomMessage or a localised string chosen by the
 * integer TipsIndex; the caller sets either one before the window loads. The language dictionary
 * is merged on load so that resource keys resolve in the configured language. The OK button can
 * tick a checkbox on the LoginWindow passed to the constructor. The factory-settings buttons
 * either just close the dialog, or delete the settings file and end the process.
 */
using System;
using System.IO;
using System.Windows;
using System.Diagnostics;
using System.Windows.Controls;


namespace comet.Msgbox {
    /// <summary>
    /// MsgDialog.xaml 的交互逻辑
    /// </summary>
    public partial class MsgDialog : Window{
        /// <summary>
        /// Optional and may be null; only Bt_ok_Click uses it.
        /// </summary>
        private LoginWindow _loginWindow;
        /// <summary>
        /// Picks the message in Window_Loaded; values with no branch, such as 21 to 25, 28 and 29,
        /// give empty text.
        /// </summary>
        public int TipsIndex;
        /// <summary>
        /// Named TipsIndex values: MESSAGE_CONNECT shows "TipUpdate" (device connection failed),
        /// MESSAGE_OCR shows "Tip_OcrLoadFail" (no OCR language to recognise with).
        /// </summary>
        public enum TIPSMESSAGE {
            MESSAGE_OCR = 14,
            MESSAGE_CONNECT = 41,
        }
        /// <summary>
        /// When not null or empty, takes precedence over TipsIndex.
        /// </summary>
        public string CustomMessage { get; set; }
        public MsgDialog(LoginWindow loginWindow =null) {
            InitializeComponent();
            _loginWindow = loginWindow;
        }

        /// <summary>
        /// Skin and language dictionary are applied before the text is set, since each
        /// SetResourceReference below resolves against the dictionary merged here.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e){
            UiHelper.MsgFormUiSkinChange(this); //皮肤变化
            ResourceDictionary langRd = null;
            langRd = CfgHandle.GetResourceDictionary(CfgHandle.pLangusge);
            if (langRd != null) {
                if (this.Resources.MergedDictionaries.Count > 0) {
                    this.Resources.MergedDictionaries.Clear();
                }
                this.Resources.MergedDictionaries.Add(langRd);
            }
            // A custom message is plain text, so unlike the keyed messages it does not follow the
            // language dictionary.
            if (!string.IsNullOrEmpty(CustomMessage)) {
                TipsMsg.Text = CustomMessage;
                return;
            }
            // Each branch binds the text to a resource key rather than copying the string, so the
            // text follows the merged dictionary; index 40, Tip_InputName, is the one the add-seal
            // dialog shows for an empty name.
            if (TipsIndex == 0) {
                TipsMsg.SetResourceReference(TextBlock.TextProperty, "Tip_OpenCamFail");
            } else if (TipsIndex == 1) {
                TipsMsg.SetResourceReference(TextBlock.TextProperty, "Tip_CheckDevice");
            } else if (TipsIndex ==2) {
                TipsMsg.SetResourceReference(TextBlock.TextProperty, "Tip_ShootFail");
            } else if (TipsIndex == 3) {
                TipsMsg.SetResourceReference(TextBlock.TextProperty, "Tip_ZpFail");
            } else if (TipsIndex == 4) {
                TipsMsg.SetResourceReference(TextBlock.TextProperty, "Tip_CardRecog");
            } else if (TipsIndex == 5) {
                TipsMsg.SetResourceReference(TextBlock.TextProperty, "Tip_CardRecogB");
            } else if (TipsIndex == 6) {
                TipsMsg.SetResourceReference(TextBlock.TextProperty, "Tip_CardRecogC");
            } else if (TipsIndex == 7) {
                TipsMsg.SetResourceReference(TextBlock.TextProperty, "Tip_SetManualArea");
            } else if (TipsIndex == 8) {
                TipsMsg.SetResourceReference(TextBlock.TextProperty, "Tip_SpecialChar");
            } else if (TipsIndex == 9) {
                TipsMsg.SetResourceReference(TextBlock.TextProperty, "Tip_HaveSpecialStr");
            } else if (TipsIndex == 10) {
                TipsMsg.SetResourceReference(TextBlock.TextProperty, "Tip_OverFiveStr");
            } else if (TipsIndex == 11) {
                TipsMsg.SetResourceReference(TextBlock.TextProperty, "Tip_Exists");
            } else if (TipsIndex == 12) {
                TipsMsg.SetResourceReference(TextBlock.TextProperty, "Tip_NoChinese");
            } else if (TipsIndex == 13) {
                TipsMsg.SetResourceReference(TextBlock.TextProperty, "Tip_NoLengthSix");
            } else if (TipsIndex == 14) {
                TipsMsg.SetResourceReference(TextBlock.TextProperty, "Tip_OcrLoadFail");
            } else if (TipsIndex == 15) {
                TipsMsg.SetResourceReference(TextBlock.TextProperty, "Tip_UdiskFail");
            } else if (TipsIndex == 16) {
                TipsMsg.SetResourceReference(TextBlock.TextProperty, "Tip_ExportPdf");
            } else if (TipsIndex == 17) {
                TipsMsg.SetResourceReference(TextBlock.TextProperty, "Tip_ExportFail");
            } else if (TipsIndex == 18) {
                TipsMsg.SetResourceReference(TextBlock.TextProperty, "Tip_RecFail");
            } else if (TipsIndex == 19) {
                TipsMsg.SetResourceReference(TextBlock.TextProperty, "Tip_NoAssistCam");
            } else if (TipsIndex == 20) {
                TipsMsg.SetResourceReference(TextBlock.TextProperty, "Tip_OpenAsCamFail");
            } else if (TipsIndex == 26) {
                TipsMsg.SetResourceReference(TextBlock.TextProperty, "Tip_CardReadFail");
            } else if (TipsIndex == 27) {
                TipsMsg.SetResourceReference(TextBlock.TextProperty, "Tip_CardReadTips");
            } else if (TipsIndex == 30) {
                TipsMsg.SetResourceReference(TextBlock.TextProperty, "Tip_NoCamera");
            } else if (TipsIndex == 31) {
                TipsMsg.SetResourceReference(TextBlock.TextProperty, "Tip_NoSelectFile");
            } else if (TipsIndex == 32) {
                TipsMsg.SetResourceReference(TextBlock.TextProperty, "Tip_NoCount");
            } else if (TipsIndex == 33) {
                TipsMsg.SetResourceReference(TextBlock.TextProperty, "Tip_NoClient");
            }  else if (TipsIndex == 34) {
                TipsMsg.SetResourceReference(TextBlock.TextProperty, "Tip_NoAgree");
            }  else if (TipsIndex == 35) {
                TipsMsg.SetResourceReference(TextBlock.TextProperty, "Tip_NoSucceed");
            } else if (TipsIndex == 36) {
                TipsMsg.SetResourceReference(TextBlock.TextProperty, "Tip_NoSame");
            } else if (TipsIndex == 37) {
                TipsMsg.SetResourceReference(TextBlock.TextProperty, "Tip_No11");
            } else if (TipsIndex == 38) {
                TipsMsg.SetResourceReference(TextBlock.TextProperty, "Tip_OpenFile");
            } else if (TipsIndex == 39) {
                TipsMsg.SetResourceReference(TextBlock.TextProperty, "Tip_SoftUpdate");
            } else if (TipsIndex == 40) {
                TipsMsg.SetResourceReference(TextBlock.TextProperty, "Tip_InputName");
            } else if (TipsIndex == 42) {
                TipsMsg.SetResourceReference(TextBlock.TextProperty, "TipMBSuccess");
            } else if (TipsIndex == 41) {
                TipsMsg.SetResourceReference(TextBlock.TextProperty, "TipUpdate");
            } else if (TipsIndex == 43) {
                TipsMsg.SetResourceReference(TextBlock.TextProperty, "TipQQFail"); 
            } else if (TipsIndex == 44) {
                TipsMsg.SetResourceReference(TextBlock.TextProperty, "TipMailSuccess");
            } else if (TipsIndex == 45) {
                TipsMsg.SetResourceReference(TextBlock.TextProperty, "TipInvoiceFail");
            } else if (TipsIndex == 46) {
                TipsMsg.SetResourceReference(TextBlock.TextProperty, "SoftwareException");
            } else if (TipsIndex == 47) {
                TipsMsg.SetResourceReference(TextBlock.TextProperty, "SoftwareAbnormality");
            } else if (TipsIndex == 48) {
                TipsMsg.SetResourceReference(TextBlock.TextProperty, "ScanFailure");
            } else if (TipsIndex == 49) {
                TipsMsg.SetResourceReference(TextBlock.TextProperty, "FactorySettings");
            } else {
                TipsMsg.Text = "";
            }
        }

        /// <summary>
        /// Ticks the login window's checkbox first when one was given, then closes.
        /// </summary>
        private void Bt_ok_Click( object sender, RoutedEventArgs e ){
            if (_loginWindow != null) {
                _loginWindow.checkbox.IsChecked = true;
            }
            this.Close();
        }

        /// <summary>
        /// Closes the dialog and deletes comet.ini from the user's Personal folder if it exists. It
        /// then ends the process at once with Kill, so no normal shutdown code runs afterwards.
        /// </summary>
        private void FactorySettingsBt_ok_Click( object sender, RoutedEventArgs e ){
            this.Close();
            string localFolderPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
            string iniPath = localFolderPath + "\\comet.ini";
            if (File.Exists(iniPath) == true) {
                File.Delete(iniPath);
            }
            System.Diagnostics.Process.GetCurrentProcess().Kill();
        }

        /// <summary>
        /// Declining the reset only closes the dialog; the settings file is kept.
        /// </summary>
        private void FactorySettingsBt_no_Click( object sender, RoutedEventArgs e ){
            this.Close();
        }
    }
}
