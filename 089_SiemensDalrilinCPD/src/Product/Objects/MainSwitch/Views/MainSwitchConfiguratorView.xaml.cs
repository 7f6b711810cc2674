/*
 * WPF user control code-behind that only builds its XAML-defined content when constructed.
 */
namespace Siemens.Dalrilin.CPD.Product.Objects.MainSwitch.Views {
    
    /// <summary>
    /// MainSwitchConfiguratorView
    /// </summary>
    public partial class MainSwitchConfiguratorView : System.Windows.Controls.UserControl {
        
        public MainSwitchConfiguratorView() {
            // Loads the markup-declared elements; without this call the control would render
            // empty.
            InitializeComponent();
        }
    }
}
