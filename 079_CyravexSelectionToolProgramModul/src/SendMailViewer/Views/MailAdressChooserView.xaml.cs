/*
 * Code-behind for the mail address chooser user control; its constructor only loads the content
 * defined in XAML.
 */
using System.Windows.Controls;

namespace Cyravex.SelectionTool.Program.Modules.SendMailViewer.Views
{
    /// <summary>
    /// Logique d'interaction pour MailAdressChooserView.xaml
    /// </summary>
    public partial class MailAdressChooserView : UserControl
    {
        public MailAdressChooserView()
        {
            InitializeComponent();
        }
    }
}
