using System.Windows;
using System.Windows.Controls;

namespace Desktop.Cable.UI.Frontend.Views.ConnectionSelection.Signal {
    /// <summary>
    ///     The SignalConnectionSelectionView
    /// </summary>
    public partial class SignalConnectionSelectionView {
        /// <summary>
        /// Initializes a new instance of the <see cref="SignalConnectionSelectionView" /> class.
        /// </summary>
        public SignalConnectionSelectionView() {
            // Loads the markup for this view; constructor code that uses controls belongs after
            // it.
            this.InitializeComponent();
        }
    }
}
