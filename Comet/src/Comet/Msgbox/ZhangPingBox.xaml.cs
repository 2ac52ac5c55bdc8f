/*
 * A message-box window that shows one localized tip chosen by number. A caller sets TipsIndex
 * before the window loads. On load, the window runs a skin step and merges the resource dictionary
 * for the configured language. It then binds its TipsMsg text block to the resource key that
 * matches the index. Any index without a key leaves the text blank, and Window_Close lets outside
 * code close the window.
 */
using System.Windows;
using System.Windows.Controls;

namespace comet.Msgbox
{
    /// <summary>
    /// ZhangPingBox.xaml 的交互逻辑
    /// </summary>
    public partial class ZhangPingBox : Window
    {
        /// <summary>
        /// Chooses which tip key Window_Loaded binds. It is read only once, when the window loads,
        /// so it must be set before the window is shown. The default 0 selects Tip_OpenCamFail.
        /// </summary>
        public int TipsIndex = 0;

        /// <summary>
        /// Only builds the XAML content here; language and tip text are applied later in
        /// Window_Loaded.
        /// </summary>
        public ZhangPingBox()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Merges the language strings first, then binds the tip text to one of their keys.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            UiHelper.ZhangPingUiSkinChange(this);

            int sLang = CfgHandle.pLangusge;

            ResourceDictionary dict = null;
            // When this returns null, the merged dictionaries are left untouched and the tip keys
            // resolve from whatever resources are already reachable.
            dict = CfgHandle.GetResourceDictionary(sLang);

            if (dict != null)
            {
                // Clearing before adding leaves exactly one merged dictionary on the window, so
                // strings from an earlier language cannot remain alongside the new one.
                if (this.Resources.MergedDictionaries.Count > 0)
                {
                    this.Resources.MergedDictionaries.Clear();
                }

                this.Resources.MergedDictionaries.Add(dict);
            }

            // SetResourceReference binds the text to the key dynamically rather than copying a
            // string, so it takes the value from the merged dictionary. The indexes are not
            // contiguous: 16 to 20, 23, 24, negatives and anything above 36 fall to the final
            // branch. For example, TipsIndex 22 binds Tip_CardReadTips, while 23 shows empty text.
            if (TipsIndex == 0)
                TipsMsg.SetResourceReference(TextBlock.TextProperty, "Tip_OpenCamFail");
            else if (TipsIndex == 1) 
                TipsMsg.SetResourceReference(TextBlock.TextProperty, "Tip_CheckDevice");
            else if (TipsIndex == 2) 
                TipsMsg.SetResourceReference(TextBlock.TextProperty, "Tip_ShootFail");
            else if (TipsIndex == 3) 
                TipsMsg.SetResourceReference(TextBlock.TextProperty, "Tip_ZpFail");
            else if (TipsIndex == 4) 
                TipsMsg.SetResourceReference(TextBlock.TextProperty, "Tip_CardRecog");
            else if (TipsIndex == 5) 
                TipsMsg.SetResourceReference(TextBlock.TextProperty, "Tip_CardRecogB");
            else if (TipsIndex == 6) 
                TipsMsg.SetResourceReference(TextBlock.TextProperty, "Tip_CardRecogC");
            else if (TipsIndex == 7) 
                TipsMsg.SetResourceReference(TextBlock.TextProperty, "Tip_SetManualArea");
            else if (TipsIndex == 8) 
                TipsMsg.SetResourceReference(TextBlock.TextProperty, "Tip_SpecialChar");
            else if (TipsIndex == 9)
                TipsMsg.SetResourceReference(TextBlock.TextProperty, "Tip_OcrLoadFail");
            else if (TipsIndex == 10) 
                TipsMsg.SetResourceReference(TextBlock.TextProperty, "Tip_UdiskFail");
            else if (TipsIndex == 11)
                TipsMsg.SetResourceReference(TextBlock.TextProperty, "Tip_ExportPdf");
            else if (TipsIndex == 12) 
                TipsMsg.SetResourceReference(TextBlock.TextProperty, "Tip_ExportFail");
            else if (TipsIndex == 13)
                TipsMsg.SetResourceReference(TextBlock.TextProperty, "Tip_RecFail");
            else if (TipsIndex == 14)
                TipsMsg.SetResourceReference(TextBlock.TextProperty, "Tip_NoAssistCam");
            else if (TipsIndex == 15)
                TipsMsg.SetResourceReference(TextBlock.TextProperty, "Tip_OpenAsCamFail");
            else if (TipsIndex == 21)
                TipsMsg.SetResourceReference(TextBlock.TextProperty, "Tip_CardReadFail");
            else if (TipsIndex == 22)
                TipsMsg.SetResourceReference(TextBlock.TextProperty, "Tip_CardReadTips");
            else if (TipsIndex == 25)
                TipsMsg.SetResourceReference(TextBlock.TextProperty, "Tip_NoCamera");
            else if (TipsIndex == 26)
                TipsMsg.SetResourceReference(TextBlock.TextProperty, "Tip_NoSelectFile");
            else if (TipsIndex == 27)
                TipsMsg.SetResourceReference(TextBlock.TextProperty, "Tip_SoftUpdate");
            else if (TipsIndex == 28)
                TipsMsg.SetResourceReference(TextBlock.TextProperty, "Tip_InputName");
            else if (TipsIndex == 30)
                TipsMsg.SetResourceReference(TextBlock.TextProperty, "TipMBSuccess");
            else if (TipsIndex == 29)
                TipsMsg.SetResourceReference(TextBlock.TextProperty, "TipUpdate");
            else if (TipsIndex == 31)
                TipsMsg.SetResourceReference(TextBlock.TextProperty, "TipQQFail");
            else if (TipsIndex == 32)
                TipsMsg.SetResourceReference(TextBlock.TextProperty, "TipMailSuccess");
            else if (TipsIndex == 33)
                TipsMsg.SetResourceReference(TextBlock.TextProperty, "TipInvoiceFail");
            else if (TipsIndex == 34)
                TipsMsg.SetResourceReference(TextBlock.TextProperty, "SoftwareException");
            else if (TipsIndex == 35)
                TipsMsg.SetResourceReference(TextBlock.TextProperty, "SoftwareAbnormality");
            else if (TipsIndex == 36)
                TipsMsg.SetResourceReference(TextBlock.TextProperty, "ScanFailure");
            else
                TipsMsg.Text = "";
            
        }

        /// <summary>
        /// Public so code holding a reference to the box can dismiss it; it only calls Close on
        /// this window.
        /// </summary>
        public void Window_Close()
        {
            this.Close();
        }
    }
}
