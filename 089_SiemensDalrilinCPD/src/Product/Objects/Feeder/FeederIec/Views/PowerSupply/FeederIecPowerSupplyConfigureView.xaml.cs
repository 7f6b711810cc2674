/*
 * Code-behind for a WPF user control with no logic of its own; its constructor only loads the XAML
 * layout, and coverage tools skip it.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;

namespace Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederIec.Views.PowerSupply
{
    [ExcludeFromCodeCoverage]
    public partial class FeederIecPowerSupplyConfigureView : UserControl
    {
        public FeederIecPowerSupplyConfigureView()
        {
            InitializeComponent();
        }
    }
}
