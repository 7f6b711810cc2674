/*
 * Navigatable view with no logic beyond loading its XAML content.
 */
using Desktop.Common.UI.Frontend;

namespace Desktop.Load.UI.Frontend.MotionProfile.Views
{
    public partial class PropertiesView : NavigatableView
    {
        public PropertiesView()
        {
            InitializeComponent();
        }
    }
}
