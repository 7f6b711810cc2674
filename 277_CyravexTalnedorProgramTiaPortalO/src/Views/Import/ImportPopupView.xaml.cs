/*
 * Code-behind for a popup view deriving from PopupControl; construction only loads its markup.
 */
using Cyravex.Windows.Prism.Popup.Controls;
using System.Windows.Controls;

namespace Cyravex.Talnedor.Program.TiaPortalOpenness.Views.Import
{
    /// <summary>
    /// Interaktionslogik für ImportPopupView.xaml
    /// </summary>
    public partial class ImportPopupView : PopupControl
    {
        #region Konstruktor

        public ImportPopupView()
        {
            // Creates the elements declared in markup.
            InitializeComponent();
        }

        #endregion
    }
}
