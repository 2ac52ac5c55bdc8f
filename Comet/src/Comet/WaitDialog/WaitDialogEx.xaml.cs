/*
 * A wait dialog whose message is picked by TipsIndex, which the caller sets before the window
 * loads. On load it swaps in the current language's resource dictionary. It then binds TipsText to
 * the matching string key, so the text comes from that dictionary.
 */
using System.Windows;
using System.Windows.Controls;

namespace comet.WaitDialog
{
    /// <summary>
    /// WaitDialogEx.xaml 的交互逻辑
    /// </summary>
    public partial class WaitDialogEx : Window
    {
        /// <summary>
        /// Zero, the default, and any value without a branch below leave the message text empty.
        /// </summary>
        public int TipsIndex = 0;
        /// <summary>
        /// Named TipsIndex values for MainWindow.StartWaitDialog's tip types 0 to 4.
        /// </summary>
        public enum TIPSWAITIING
        {
            WAITINGCAPTURE = 21,    // Tip_Shooting
            WAITINGPREPROC = 22,    // Tip_Handling
            WAITANALYSE = 23,       // Tip_Ocring
            TIPSTICKETANALYSE = 28, // Tip_Importsing
            TIPSEXPORTING = 29,     // Tip_ExportingPdf
        }
        public WaitDialogEx()
        {
            InitializeComponent();
        }
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            ResourceDictionary DicLang = CfgHandle.GetResourceDictionary(CfgHandle.pLangusge);
            if (DicLang != null)
            {
                // Existing merged dictionaries are cleared first so that only the current language
                // supplies the keys; if no dictionary is returned, the old ones stay in place.
                if (Resources.MergedDictionaries.Count > 0)
                    Resources.MergedDictionaries.Clear();
               Resources.MergedDictionaries.Add(DicLang);
            }
            // SetResourceReference resolves the key dynamically, for example TipsIndex 23 shows
            // whatever Tip_Ocring holds; 24 and 25 are handled here even though the enum names
            // neither.
            if (TipsIndex == 21)
                TipsText.SetResourceReference(TextBlock.TextProperty, "Tip_Shooting");
            else if (TipsIndex == 22)
                TipsText.SetResourceReference(TextBlock.TextProperty, "Tip_Handling");
            else if (TipsIndex == 23)
                TipsText.SetResourceReference(TextBlock.TextProperty, "Tip_Ocring");
            else if (TipsIndex == 24)
                TipsText.SetResourceReference(TextBlock.TextProperty, "Tip_ChangeUdisk");
            else if (TipsIndex == 25)
                TipsText.SetResourceReference(TextBlock.TextProperty, "Tip_ChangeCamera");
            else if (TipsIndex == 28)
                TipsText.SetResourceReference(TextBlock.TextProperty, "Tip_Importsing");
            else if (TipsIndex == 29)
                TipsText.SetResourceReference(TextBlock.TextProperty, "Tip_ExportingPdf");
            else
                TipsText.Text = "";
        }
    }
}
