using System.Windows.Controls;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Explorer.Dialogs.Views
{
    /// <summary>
    /// Interaction logic for DisclaimerDialogView.xaml
    /// </summary>
    public partial class DisclaimerDialogView : UserControl
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="DisclaimerDialogView" /> class.
        /// </summary>
        public DisclaimerDialogView()
        {
            // Loads the markup for this view; named elements stay null until this call returns, so
            // later constructor code must follow it.
            InitializeComponent();
        }

        #endregion
    }
}
