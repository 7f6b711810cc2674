/*
 * Code-behind for a WPF user control with no logic of its own; the constructor loads the XAML
 * layout, and coverage tools skip the class.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;

namespace Siemens.Dalrilin.CPD.Product.Objects.Feeder.FeederIec.Views.UserDefined
{
    [ExcludeFromCodeCoverage]
    public partial class FeederIecUserDefinedShortCircuitProtectionDeviceConfig : UserControl
    {
        public FeederIecUserDefinedShortCircuitProtectionDeviceConfig()
        {
            InitializeComponent();
        }
    }
}
