using System.Windows;
using System.Windows.Controls;

namespace Desktop.Cable.UI.Frontend.Views.ConnectionSelection.Power {
    /// <summary>
    ///     The PowerConnectionDetailsCurrentCheckView
    /// </summary>
    public partial class PowerConnectionDetailsCurrentCheckView {
        /// <summary>
        /// Initializes a new instance of the <see cref="PowerConnectionDetailsCurrentCheckView" /> class.
        /// </summary>
        public PowerConnectionDetailsCurrentCheckView() {
            // Builds the controls from the XAML file; any constructor code that relies on them
            // must follow.
            this.InitializeComponent();
        }
    }
}
