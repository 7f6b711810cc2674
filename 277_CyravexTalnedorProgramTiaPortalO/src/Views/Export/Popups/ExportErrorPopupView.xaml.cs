/*
 * Code-behind for a popup view derived from PopupControl, with no logic beyond loading its markup.
 */
using Cyravex.Windows.Prism.Popup.Controls;

namespace Cyravex.Talnedor.Program.TiaPortalOpenness.Views.Export.Popups
{
    /// <summary>
    /// Interaction logic for ExportErrorPopupView.xaml
    /// </summary>
    public partial class ExportErrorPopupView : PopupControl
    {
        #region Constructors

        public ExportErrorPopupView()
        {
            // Builds the elements declared in markup.
            InitializeComponent();
        }

        #endregion
    }
}
