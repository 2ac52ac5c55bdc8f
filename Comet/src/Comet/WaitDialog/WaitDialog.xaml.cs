/*
 * Window with no behaviour beyond its XAML; OcrModule shows one shared instance while images load.
 */
using System.Windows;
using System.Windows.Controls;

namespace comet.WaitDialog
{
    /// <summary>
    /// WaitDialog.xaml 的交互逻辑
    /// </summary>
    public partial class WaitDialog : Window
    {
        public WaitDialog()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
        }


    }
}
