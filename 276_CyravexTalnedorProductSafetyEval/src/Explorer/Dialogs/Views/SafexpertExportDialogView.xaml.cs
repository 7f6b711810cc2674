using System.Windows.Controls;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Explorer.Dialogs.Views
{
    /// <summary>
    /// Interaction logic for SafexpertExportDialogView.xaml.
    /// </summary>
    public partial class SafexpertExportDialogView : UserControl
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="SafexpertExportDialogView" /> class.
        /// </summary>
        public SafexpertExportDialogView()
        {
            // Builds the controls declared in the XAML; named elements are null until this call,
            // so later setup must follow it.
            InitializeComponent();
        }

        #endregion
    }
}
