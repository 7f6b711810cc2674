/*
 * Code-behind for the load cycle properties view; it only loads its XAML and inherits
 * NavigatableView behaviour.
 */
using Desktop.Common.UI.Frontend;

namespace Desktop.Load.UI.Frontend.LoadCycle.Views
{
    /// <summary>
    /// Interaction logic for LoadCyclePropertiesView.xaml
    /// </summary>
    public partial class LoadCyclePropertiesView : NavigatableView
    {
        public LoadCyclePropertiesView()
        {
            InitializeComponent();
        }
    }
}
