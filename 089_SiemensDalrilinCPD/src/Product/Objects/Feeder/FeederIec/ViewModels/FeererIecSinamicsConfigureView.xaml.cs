/*
 * WPF user control code-behind that only loads its XAML layout, adding no behaviour beyond the
 * markup.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;

namespace Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederIec.ViewModels
{
    /// <summary>
    /// Interaction logic for FeererIecSinamicsConfigureView.xaml
    /// </summary>
    [ExcludeFromCodeCoverage]
    public partial class FeererIecSinamicsConfigureView : UserControl
    {
        public FeererIecSinamicsConfigureView()
        {
            // Loads the generated XAML content; any constructor code touching named elements must
            // come after this call.
            InitializeComponent();
        }
    }
}
