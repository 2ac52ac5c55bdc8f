using System.Windows;
using System.Windows.Controls;

namespace JALDEFEN
{
    /// <summary>
    /// Interaction logic for UdiskModule.xaml
    /// </summary>
    public partial class UdiskModule : UserControl
    {

        /// <summary>
        /// The panel holds only the empty grid CtlBg. Nothing is built in code.
        /// </summary>
        public UdiskModule()
        {
            InitializeComponent();
        }

    }
}
