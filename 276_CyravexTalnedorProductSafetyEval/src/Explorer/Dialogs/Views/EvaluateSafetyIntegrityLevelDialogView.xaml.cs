using System.Windows.Controls;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Explorer.Dialogs.Views
{
    /// <summary>
    /// Interaction logic for EvaluateSafetyIntegrityLevelDialogView.xaml.
    /// </summary>
    public partial class EvaluateSafetyIntegrityLevelDialogView : UserControl
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="EvaluateSafetyIntegrityLevelDialogView" /> class.
        /// </summary>
        public EvaluateSafetyIntegrityLevelDialogView()
        {
            // Instantiates the controls defined in the XAML; named elements stay null until this
            // runs, so keep it the first statement.
            InitializeComponent();
        }

        #endregion
    }
}
