/*
 * WPF code-behind for a user control that only loads its XAML and is excluded from coverage
 * measurement.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;

namespace Siemens.Dalrilin.CPD.Desktop.Plugin.Objects.Feeder.FeederIec.Views.PowerSocket {
    [ExcludeFromCodeCoverage]
    public partial class FeederIecPowerSocketRCBOConfiguration : UserControl {
        public FeederIecPowerSocketRCBOConfiguration() {
            // Creates the controls declared in the XAML; removing it leaves the control empty.
            InitializeComponent();
        }
    }
}
