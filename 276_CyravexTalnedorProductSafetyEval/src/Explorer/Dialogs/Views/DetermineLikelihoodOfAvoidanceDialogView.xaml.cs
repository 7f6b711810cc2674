using System.Windows.Controls;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Explorer.Dialogs.Views
{
    /// <summary>
    /// Interaction logic for DetermineLikelihoodOfAvoidanceDialogView.xaml
    /// </summary>
    public partial class DetermineLikelihoodOfAvoidanceDialogView : UserControl
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="DetermineLikelihoodOfAvoidanceDialogView" /> class.
        /// </summary>
        public DetermineLikelihoodOfAvoidanceDialogView()
        {
            // Builds the controls declared in the XAML; none exist before this call, so any code
            // touching named elements must come after it.
            InitializeComponent();
        }

        #endregion
    }
}
