/*
 * Code-behind for a user control that only loads its XAML and holds no logic of its own.
 */
using System.Windows;
using System.Windows.Controls;

namespace comet
{
    /// <summary>
    /// UdiskModule.xaml 的交互逻辑
    /// </summary>
    public partial class UdiskModule : UserControl
    {
        public UdiskModule()
        {
            InitializeComponent();
        }
    }
}
