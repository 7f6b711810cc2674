using System.Windows.Controls;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.UserSelectorAccessoryChooser.Ups8600BatterySelector.Views
{
    /// <summary>
    /// Interaction logic for BatteryConfigurationView.xaml
    /// </summary>
    public partial class BatteryConfigurationView: UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BatteryConfigurationView"/> class.
        /// </summary>
        public BatteryConfigurationView()
        {
            // Loads the XAML markup, which holds only an empty Grid; the control shows no content
            // before this call.
            InitializeComponent();
        }
    }
}
