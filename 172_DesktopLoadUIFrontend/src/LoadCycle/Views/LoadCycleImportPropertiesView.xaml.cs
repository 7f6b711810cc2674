/*
 * Code-behind for the load cycle import properties view; it only loads its XAML and inherits
 * NavigatableView behaviour.
 */
using Desktop.Common.UI.Frontend;

namespace Desktop.Load.UI.Frontend.LoadCycle.Views
{
    /// <summary>
    /// Interaction logic for LoadCycleImportPropertiesView.xaml
    /// </summary>
    public partial class LoadCycleImportPropertiesView : NavigatableView
    {
        public LoadCycleImportPropertiesView()
        {
            InitializeComponent();
        }
    }
}
