/*
 * WPF user control code-behind whose constructor only loads the paired XAML markup; it adds no
 * logic of its own.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;

namespace Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederIec.ViewModels
{
    /// <summary>
    /// Interaction logic for FeederIecSinamicsProperties.xaml
    /// </summary>
    [ExcludeFromCodeCoverage]
    public partial class FeederIecSinamicsProperties : UserControl
    {
        public FeederIecSinamicsProperties()
        {
            // Builds the element tree from the XAML, so named elements stay null until this call
            // returns.
            InitializeComponent();
        }
    }
}
