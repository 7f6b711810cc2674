using System.Windows.Controls;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Explorer.Dialogs.Views
{
    /// <summary>
    /// Interaction logic for EvaluatePerformanceLevelDialogView.xaml.
    /// </summary>
    public partial class EvaluatePerformanceLevelDialogView : UserControl
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="EvaluatePerformanceLevelDialogView" /> class.
        /// </summary>
        public EvaluatePerformanceLevelDialogView()
        {
            // Creates the XAML-declared controls and bindings; any code added to this constructor
            // that touches named elements must run after this call.
            InitializeComponent();
        }

        #endregion
    }
}
