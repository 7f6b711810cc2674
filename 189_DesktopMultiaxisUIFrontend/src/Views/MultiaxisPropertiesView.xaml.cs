/*
 * Code-behind for a view derived from NavigatableView that only loads its XAML layout.
 */
using Desktop.Common.UI.Frontend;

namespace Desktop.Multiaxis.UI.Frontend.Views
{
    /// <summary>
    /// Interaction logic for MultiaxisPropertiesView.xaml
    /// </summary>
    public partial class MultiAxisPropertiesView : NavigatableView

    {
        public MultiAxisPropertiesView()
        {
            // Builds the element tree declared in the XAML.
            InitializeComponent();
        }
    }
}
