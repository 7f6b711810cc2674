using System.Windows.Controls;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Explorer.Dialogs.Views
{
    /// <summary>
    /// Interaction logic for NewFunctionDialogView.xaml
    /// </summary>
    public partial class NewFunctionDialogView : UserControl
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="NewFunctionDialogView" /> class.
        /// </summary>
        public NewFunctionDialogView()
        {
            // Loads the XAML content; named elements cannot be reached before this call, so
            // additional setup belongs after it.
            InitializeComponent();
        }

        #endregion
    }
}
