/*
 * Code-behind for the mail viewer popup, a PopupControl rather than a plain user control; it only
 * loads its XAML content.
 */
using System.Windows.Controls;

using Cyravex.Windows.Prism.Popup;
using Cyravex.Windows.Prism.Popup.Controls;

namespace Cyravex.SelectionTool.Program.Modules.SendMailViewer.Views
{
    /// <summary>
    /// Interaktionslogik für SendMailViewerPopup.xaml
    /// </summary>
    public partial class SendMailViewerPopup : PopupControl
    {
        public SendMailViewerPopup()
        {
            InitializeComponent();
        }
    }
}
