/*
 * Code-behind for a WPF user control; its layout and behaviour come from its XAML, which the
 * constructor loads.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;

namespace Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederIec.Views.PowerSupply
{
    [ExcludeFromCodeCoverage]
    public partial class FeederIecPowerSupplyInfeedLoadSettings : UserControl
    {
        public FeederIecPowerSupplyInfeedLoadSettings()
        {
            InitializeComponent();
        }
    }
}
