// Code-behind of the axis motion control view; its DataContext is the AxisMotionControlViewModel that the module shows.
using System.Windows.Controls;

namespace Desktop.Axis.UI.Frontend.Views
{
    public partial class AxisMotionControlView : UserControl
    {
        public AxisMotionControlView()
        {
            InitializeComponent();
        }
    }
}
