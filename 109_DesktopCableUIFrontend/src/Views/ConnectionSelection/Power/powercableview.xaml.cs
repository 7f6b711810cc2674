using System.Windows;
using System.Windows.Controls;

namespace Desktop.Cable.UI.Frontend.Views.ConnectionSelection.Power {
    /// <summary>
    ///     The PowerCableView
    /// </summary>
    public partial class PowerCableView {
        /// <summary>
        /// Initializes a new instance of the <see cref="PowerCableView" /> class.
        /// </summary>
        public PowerCableView() {
            // Loads the XAML content; nothing declared in markup exists before this call.
            this.InitializeComponent();
        }
    }
}
