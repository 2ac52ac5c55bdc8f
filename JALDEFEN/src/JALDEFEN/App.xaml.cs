using System.Windows;
using System.Windows.Interop;

namespace JALDEFEN
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : System.Windows.Application
    {
    }
}
