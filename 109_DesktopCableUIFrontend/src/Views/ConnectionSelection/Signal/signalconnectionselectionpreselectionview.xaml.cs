using System.Windows;
using System.Windows.Controls;

namespace Desktop.Cable.UI.Frontend.Views.ConnectionSelection.Signal {
    /// <summary>
    ///     The SignalConnectionSelectionPreSelectionView
    /// </summary>
    public partial class SignalConnectionSelectionPreSelectionView {
        /// <summary>
        /// Initializes a new instance of the <see cref="SignalConnectionSelectionPreSelectionView" /> class.
        /// </summary>
        public SignalConnectionSelectionPreSelectionView() {
            // Fills this partial class from its XAML file; only this call assigns the named
            // fields.
            this.InitializeComponent();
        }
    }
}
