/*
 * Code-behind for a second WPF view that adds no logic beyond loading its XAML markup.
 */
using Desktop.Common.UI.Frontend;

namespace Desktop.Load.UI.Frontend.SpindleWithLoadPoints.Views
{
    /// <summary>
    /// Interaction logic for SpindleWithLoadPointsPropertiesView.xaml
    /// </summary>
    public partial class SpindleWithLoadPointsPropertiesView : NavigatableView
    {
        public SpindleWithLoadPointsPropertiesView()
        {
            // Builds the element tree declared in the XAML.
            InitializeComponent();
        }
    }
}
