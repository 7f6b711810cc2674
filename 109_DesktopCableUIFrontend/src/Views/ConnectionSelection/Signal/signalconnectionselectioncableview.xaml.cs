using System.Windows;
using System.Windows.Controls;

namespace Desktop.Cable.UI.Frontend.Views.ConnectionSelection.Signal {
    /// <summary>
    ///     The SignalConnectionSelectionCableView
    /// </summary>
    public partial class SignalConnectionSelectionCableView {
        /// <summary>
        /// Initializes a new instance of the <see cref="SignalConnectionSelectionCableView" /> class.
        /// </summary>
        public SignalConnectionSelectionCableView() {
            // Creates the controls and bindings from the markup; add any further setup below this
            // call.
            this.InitializeComponent();
        }
    }
}
