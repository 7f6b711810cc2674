/*
 * Code-behind for a WPF user control; its layout is declared in the XAML markup, not here.
 */
using System.Windows.Controls;

namespace Cyravex.Talnedor.Product.CpuAssistant.Base.Views.Popups
{
    /// <summary>
    /// Interaction logic for LoadsVisualizationView.xaml
    /// </summary>
    public partial class LoadsVisualizationView : UserControl
    {
        public LoadsVisualizationView()
        {
            // Parses the XAML and connects named elements to their generated fields before the
            // control is used.
            InitializeComponent();
        }
    }
}
