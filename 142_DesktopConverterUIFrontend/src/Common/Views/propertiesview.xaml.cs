/*
 * Code-behind for a view deriving from NavigatableView; the constructor only loads its
 * XAML-defined content.
 */
using Desktop.Common.UI.Frontend;

namespace Desktop.Converter.UI.Frontend.Common.Views
{
    /// <summary>
    /// Interaction logic for PropertiesView.xaml
    /// </summary>
    public partial class PropertiesView : NavigatableView
    {
        public PropertiesView()
        {
            InitializeComponent();
        }
    }
}
