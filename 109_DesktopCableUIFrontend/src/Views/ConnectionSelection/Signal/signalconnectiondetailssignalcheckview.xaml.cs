using System.Windows;
using System.Windows.Controls;

namespace Desktop.Cable.UI.Frontend.Views.ConnectionSelection.Signal {
    /// <summary>
    ///     SignalConnectionDetailsSignalCheckView
    /// </summary>
    public partial class SignalConnectionDetailsSignalCheckView {
        /// <summary>
        /// Initializes a new instance of the <see cref="SignalConnectionDetailsSignalCheckView" /> class.
        /// </summary>
        public SignalConnectionDetailsSignalCheckView() {
            // Builds the XAML element tree; code that touches named controls must come after this
            // line.
            this.InitializeComponent();
        }
    }
}
