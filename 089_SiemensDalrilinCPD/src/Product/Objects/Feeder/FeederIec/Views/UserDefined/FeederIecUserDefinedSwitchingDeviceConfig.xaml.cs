/*
 * Code-behind for a WPF user control whose content comes from its XAML, which the constructor
 * loads.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;

namespace Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederIec.Views.UserDefined
{
    [ExcludeFromCodeCoverage]
    public partial class FeederIecUserDefinedSwitchingDeviceConfig : UserControl
    {
        public FeederIecUserDefinedSwitchingDeviceConfig()
        {
            InitializeComponent();
        }
    }
}
