using System.Windows;
using System.Windows.Controls;

namespace Desktop.Cable.UI.Frontend.Views.ConnectionSelection.Signal {
    /// <summary>
    ///     The SignalCableView
    /// </summary>
    public partial class SignalCableView {
        /// <summary>
        /// Initializes a new instance of the <see cref="SignalCableView" /> class.
        /// </summary>
        public SignalCableView() {
            // Loads the XAML content; named controls stay null until this call.
            this.InitializeComponent();
        }
    }
}
