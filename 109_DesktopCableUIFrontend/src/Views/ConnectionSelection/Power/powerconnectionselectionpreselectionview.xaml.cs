using System.Windows;
using System.Windows.Controls;

namespace Desktop.Cable.UI.Frontend.Views.ConnectionSelection.Power {
    /// <summary>
    ///     The PowerConnectionSelectionPreSelectionView
    /// </summary>
    public partial class PowerConnectionSelectionPreSelectionView {
        /// <summary>
        /// Initializes a new instance of the <see cref="PowerConnectionSelectionPreSelectionView" /> class.
        /// </summary>
        public PowerConnectionSelectionPreSelectionView() {
            // Fills this partial class from its XAML; named fields stay null until this returns.
            this.InitializeComponent();
        }
    }
}
