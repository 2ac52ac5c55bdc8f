/*
 * A wait window that merges the resource dictionary returned for the current language setting and
 * then binds its tip text to a resource key picked by TipsIndex. TipsIndex is read only in
 * Window_Loaded, so it must be set before that handler runs.
 */
using System.Windows;
using System.Windows.Controls;
using JalreLia;

namespace JALDEFEN.WaitDialog
{
    /// <summary>
    /// WaitDialogEx.xaml 的交互逻辑
    /// </summary>
    public partial class WaitDialogEx : Window
    {
        /// <summary>
        /// Values 16 to 20, 23 and 24 each pick a tip key; any other value, including the default
        /// 0, leaves the text empty.
        /// </summary>
        public int TipsIndex;
        #region 构造函数
        public WaitDialogEx()
        {
            InitializeComponent();
        }
        #endregion

        #region 事件处理
        /// <summary>
        /// 加载语言资源并设置提示文本
        /// </summary>
        void Window_Loaded(object sender, RoutedEventArgs e)
        {
            ResourceDictionary resourceDic = null;
            resourceDic = Cfg.CfgHandle.GetResourceDictionary(Cfg.CfgHandle.pLangusge);
            if (resourceDic != null)
            {
                // Clearing first leaves only the newly fetched dictionary merged, so keys from an
                // earlier one cannot linger.
                if (this.Resources.MergedDictionaries.Count > 0)
                {
                    this.Resources.MergedDictionaries.Clear();
                }
                this.Resources.MergedDictionaries.Add(resourceDic);
            }
            // SetResourceReference looks the key up dynamically, so the text follows later
            // dictionary changes; for example, 18 shows whatever Tip_Ocring holds.
            if (TipsIndex == 16)
            {
                TipsText.SetResourceReference(TextBlock.TextProperty, "Tip_Shooting");
            }
            else if (TipsIndex == 17)
            {
                TipsText.SetResourceReference(TextBlock.TextProperty, "Tip_Handling");
            }
            else if (TipsIndex == 18)
            {
                TipsText.SetResourceReference(TextBlock.TextProperty, "Tip_Ocring");
            }
             else if (TipsIndex == 19)
            {
                TipsText.SetResourceReference(TextBlock.TextProperty, "Tip_ChangeUdisk");
            }
            else if (TipsIndex == 20)
            {
                TipsText.SetResourceReference(TextBlock.TextProperty, "Tip_ChangeCamera");
            }
            else if (TipsIndex == 23)
            {
                TipsText.SetResourceReference(TextBlock.TextProperty, "Tip_Importsing");
            }
            else if (TipsIndex == 24)
            {
                TipsText.SetResourceReference(TextBlock.TextProperty, "Tip_ExportingPdf");
            }
            else
            {
                TipsText.Text = "";
            }
        }
        #endregion
    }
}
