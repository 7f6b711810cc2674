/*
 * Code-behind for a popup view deriving from PopupControl; nothing happens at construction except
 * loading its markup.
 */
using Cyravex.Windows.Prism.Popup.Controls;
using System.Windows.Controls;

namespace Cyravex.Talnedor.Program.TiaPortalOpenness.Views.Import.Popups
{
    /// <summary>
    /// Interaktionslogik für LoadFileErrorPopupView.xaml
    /// </summary>
    public partial class LoadFileErrorPopupView : PopupControl
    {
        #region Constructors

        public LoadFileErrorPopupView()
        {
            // Named elements stay null until this call.
            InitializeComponent();
        }

        #endregion
    }
}
