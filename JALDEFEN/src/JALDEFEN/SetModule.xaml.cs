/*
 * Code-behind for the SetModule user control; the constructor only loads its XAML components.
 */
using Microsoft.Win32;
using System.Windows;
using System.Windows.Controls;

namespace comet
{
    public partial class SetModule : UserControl
    {
        public SetModule()
        {
            InitializeComponent();




        }

    }
}
