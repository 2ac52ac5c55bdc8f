/*
 * WPF window whose code-behind only loads its XAML layout in the constructor; its Loaded handler
 * does nothing.
 */
using System.Windows;
using System.Windows.Threading;
using System.Windows.Media.Animation;
using System.Windows.Controls;
using System.Xml.Serialization;
using JALDEFEN.Enums;

namespace JALDEFEN.WaitDialog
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
