/*
 * Code-behind for a PopupControl-derived view that carries no logic of its own beyond loading
 * markup.
 */
using Cyravex.Windows.Prism.Popup.Controls;

namespace Cyravex.Talnedor.Program.TiaPortalOpenness.Views.Import.Popups
{
    /// <summary>
    /// Interaction logic for ImportLogPopup.xaml
    /// </summary>
    public partial class ImportLogPopup : PopupControl
    {
        #region Constructors

        public ImportLogPopup()
        {
            // Builds the declared elements.
            InitializeComponent();
        }

        #endregion
    }
}
