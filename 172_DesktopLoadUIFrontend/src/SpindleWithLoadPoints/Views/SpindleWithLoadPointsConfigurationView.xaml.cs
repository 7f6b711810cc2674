/*
 * Code-behind for a WPF view, whose constructor only builds the content declared in its XAML.
 */
using Desktop.Common.UI.Frontend;
using System.Windows.Controls;

namespace Desktop.Load.UI.Frontend.SpindleWithLoadPoints.Views
{
    /// <summary>
    /// Interaction logic for SpindleWithLoadPointsConfigurationView.xaml
    /// </summary>
    public partial class SpindleWithLoadPointsConfigurationView : NavigatableView
    {
        public SpindleWithLoadPointsConfigurationView()
        {
            // Without this call, the elements declared in the XAML are never created.
            InitializeComponent();
        }
    }
}
