using System.Windows;
using System.Windows.Controls;

namespace Desktop.Cable.UI.Frontend.Views.ConnectionSelection.Power {
    /// <summary>
    ///     PowerConnectionDetailsView
    /// </summary>
    public partial class PowerConnectionDetailsView {
        /// <summary>
        /// Initializes a new instance of the <see cref="PowerConnectionDetailsView" /> class.
        /// </summary>
        public PowerConnectionDetailsView() {
            // Loads the XAML layout; without this call the view shows nothing.
            this.InitializeComponent();
        }
    }
}
