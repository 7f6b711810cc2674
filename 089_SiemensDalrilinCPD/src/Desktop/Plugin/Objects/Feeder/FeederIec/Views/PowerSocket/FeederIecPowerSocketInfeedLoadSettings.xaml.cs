/*
 * WPF code-behind for a user control; its content is declared in XAML, and the class adds no
 * logic.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;

namespace Siemens.Dalrilin.CPD.Desktop.Plugin.Objects.Feeder.FeederIec.Views.PowerSocket {
    [ExcludeFromCodeCoverage]
    public partial class FeederIecPowerSocketInfeedLoadSettings : UserControl {
        public FeederIecPowerSocketInfeedLoadSettings() {
            // Loads the XAML-declared content, so it must run before the control is displayed.
            InitializeComponent();
        }
    }
}
