/*
 * Code-behind for a popup view deriving from PopupControl; it holds no logic beyond loading its
 * markup.
 */
using Cyravex.Windows.Prism.Popup.Controls;
using System.Windows.Controls;

namespace Cyravex.Talnedor.Program.TiaPortalOpenness.Views.Export
{
    /// <summary>
    /// Interaktionslogik für ExportPopupView.xaml
    /// </summary>
    public partial class ExportPopupView : PopupControl
    {

        #region Konstruktor

        public ExportPopupView()
        {
            // Creates the elements declared in markup.
            InitializeComponent();
        }

        #endregion
    }
}
