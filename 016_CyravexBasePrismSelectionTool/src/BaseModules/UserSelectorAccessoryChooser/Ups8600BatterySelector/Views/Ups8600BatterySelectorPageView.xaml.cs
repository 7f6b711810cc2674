using System.Windows.Controls;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.UserSelectorAccessoryChooser.Ups8600BatterySelector.Views
{
    /// <summary>
    /// Interaction logic for Ups8600BatterySelectorPageView.xaml
    /// </summary>
    public partial class Ups8600BatterySelectorPageView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Ups8600BatterySelectorPageView"/> class.
        /// </summary>
        public Ups8600BatterySelectorPageView()
        {
            // Builds the tree from XAML and assigns ScrollViewer_Base and HeaderControl; both
            // fields stay null until this returns.
            InitializeComponent();
        }
    }
}
