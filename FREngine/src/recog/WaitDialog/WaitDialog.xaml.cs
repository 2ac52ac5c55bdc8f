/*
 * Defines a WPF wait window whose constructor loads its XAML layout; it has a public TipsIndex
 * starting at 0 and an empty Loaded handler.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Timer = System.Windows.Threading.DispatcherTimer;

namespace recog.WaitDialog
{
    /// <summary>
    /// WaitDialogEx.xaml 的交互逻辑
    /// </summary>
    public partial class WaitDialogEx : Window
    {
        public int TipsIndex = 0;

        public WaitDialogEx()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
        }
    }
}
