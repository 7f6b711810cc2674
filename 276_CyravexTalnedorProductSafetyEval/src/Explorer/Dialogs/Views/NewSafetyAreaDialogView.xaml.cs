using System.Windows.Controls;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Explorer.Dialogs.Views
{
    /// <summary>
    /// Interaction logic for NewSafetyAreaDialogView.xaml
    /// </summary>
    public partial class NewSafetyAreaDialogView : UserControl
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="NewSafetyAreaDialogView" /> class.
        /// </summary>
        public NewSafetyAreaDialogView()
        {
            // Builds the view from its XAML; later constructor code that touches named elements
            // must stay below this call.
            InitializeComponent();
        }

        #endregion
    }
}
