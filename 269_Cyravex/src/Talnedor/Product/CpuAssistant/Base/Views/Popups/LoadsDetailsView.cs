/*
 * Code-behind for a WPF user control whose visible content is declared in its XAML markup.
 */
using System.Windows.Controls;

namespace Cyravex.Talnedor.Product.CpuAssistant.Base.Views.Popups
{
    /// <summary>
    /// Interaction logic for LoadsDetailsView.xaml
    /// </summary>
    public partial class LoadsDetailsView : UserControl
    {
        public LoadsDetailsView()
        {
            // Builds the XAML-defined element tree, so named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
