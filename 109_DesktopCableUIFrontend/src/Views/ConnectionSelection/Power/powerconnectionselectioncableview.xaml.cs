using System.Windows;
using System.Windows.Controls;

namespace Desktop.Cable.UI.Frontend.Views.ConnectionSelection.Power {
    /// <summary>
    ///     The PowerConnectionSelectionCableView
    /// </summary>
    public partial class PowerConnectionSelectionCableView {
        /// <summary>
        /// Initializes a new instance of the <see cref="PowerConnectionSelectionCableView" /> class.
        /// </summary>
        public PowerConnectionSelectionCableView() {
            // Creates the elements declared in XAML; later setup code must come after this call.
            this.InitializeComponent();
        }
    }
}
