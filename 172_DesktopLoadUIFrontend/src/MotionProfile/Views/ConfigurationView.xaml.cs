/*
 * Navigatable view whose code-behind takes over mouse-wheel scrolling for its scroll viewer.
 */
using System.Windows.Controls;
using System.Windows.Input;
using Desktop.Common.UI.Frontend;

namespace Desktop.Load.UI.Frontend.MotionProfile.Views
{
    /// <summary>
    /// Interaction logic for ConfigurationView.xaml
    /// </summary>
    public partial class ConfigurationView : NavigatableView
    {
        public ConfigurationView()
        {
            InitializeComponent();
        }
        
        private void MotionProfileScrollViewer_OnPreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            var scrollViewer = (ScrollViewer)sender;
            // Moves by the raw wheel delta, so one notch of +120 lowers the offset by 120.
            scrollViewer.ScrollToVerticalOffset(scrollViewer.VerticalOffset - e.Delta);
            // Stops the default wheel scroll from also running.
            e.Handled = true;
        }
    }
}
