using System.Windows.Controls;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Explorer.Dialogs.Views
{
    /// <summary>
    /// Interaction logic for SafexpertImportDialogView.xaml.
    /// </summary>
    public partial class SafexpertImportDialogView : UserControl
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="SafexpertImportDialogView" /> class.
        /// </summary>
        public SafexpertImportDialogView()
        {
            // Builds the XAML-defined controls; any constructor code using named elements must
            // come after this call.
            InitializeComponent();
        }

        #endregion
    }
}
