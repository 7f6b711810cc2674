using System.Windows;
using System.Windows.Controls;

namespace Desktop.Cable.UI.Frontend.Views.ConnectionSelection.Power {
    /// <summary>
    ///     The PowerConnectionSelectionView
    /// </summary>
    public partial class PowerConnectionSelectionView {
        /// <summary>
        /// Initializes a new instance of the <see cref="PowerConnectionSelectionView" /> class.
        /// </summary>
        public PowerConnectionSelectionView() {
            // Loads the markup for this view; keep any further constructor code below it.
            this.InitializeComponent();
        }
    }
}
