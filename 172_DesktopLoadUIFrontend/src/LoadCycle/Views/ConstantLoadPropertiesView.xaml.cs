/*
 * Code-behind for the constant load properties view; it only loads its XAML and inherits
 * everything else from NavigatableView.
 */
using Desktop.Common.UI.Frontend;

namespace Desktop.Load.UI.Frontend.LoadCycle.Views
{
    /// <summary>
    /// Interaction logic for ConstantLoadPropertiesView.xaml
    /// </summary>
    public partial class ConstantLoadPropertiesView : NavigatableView
    {
        public ConstantLoadPropertiesView()
        {
            InitializeComponent();
        }
    }
}
