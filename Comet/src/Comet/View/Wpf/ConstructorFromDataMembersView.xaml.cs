/*
 * Code-behind for a WPF user control; its constructor only loads the markup via
 * InitializeComponent.
 */
namespace Comet.View.Wpf {
    using System.Windows;
    using System.Windows.Automation;
    using System.Windows.Controls;
    
    
    public partial class ConstructorFromDataMembersView : System.Windows.Controls.UserControl {

        public ConstructorFromDataMembersView() {
            this.InitializeComponent();
        }
    }
}
