/*
 * Code-behind for a WPF user control that holds no logic; the constructor loads the XAML markup,
 * and the class is excluded from coverage.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;

namespace Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederIec.Views.PowerSupply
{
    [ExcludeFromCodeCoverage]
    public partial class FeederIecPowerSupplyProperties : UserControl
    {
        public FeederIecPowerSupplyProperties()
        {
            InitializeComponent();
        }
    }
}
