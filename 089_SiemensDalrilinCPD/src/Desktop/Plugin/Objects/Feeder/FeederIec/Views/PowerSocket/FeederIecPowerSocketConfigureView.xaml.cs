/*
 * WPF code-behind for a user control whose whole content comes from its matching XAML markup.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;

namespace Siemens.Dalrilin.CPD.Desktop.Plugin.Objects.Feeder.FeederIec.Views.PowerSocket {
    [ExcludeFromCodeCoverage]
    public partial class FeederIecPowerSocketConfigureView : UserControl {
        public FeederIecPowerSocketConfigureView() {
            // Builds the element tree declared in the XAML; without this call the control shows
            // nothing.
            InitializeComponent();
        }
    }
}
