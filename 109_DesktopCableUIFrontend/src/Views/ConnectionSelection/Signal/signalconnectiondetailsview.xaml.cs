using System.Windows;
using System.Windows.Controls;

namespace Desktop.Cable.UI.Frontend.Views.ConnectionSelection.Signal {
    /// <summary>
    ///     SignalConnectionDetailsView
    /// </summary>
    public partial class SignalConnectionDetailsView {
        /// <summary>
        /// Initializes a new instance of the <see cref="SignalConnectionDetailsView" /> class.
        /// </summary>
        public SignalConnectionDetailsView() {
            // Loads the XAML layout; removing this call leaves the view with no content.
            this.InitializeComponent();
        }
    }
}
