/*
 * Code-behind for the contacts manager user control; it only loads the content defined in its
 * XAML.
 */
using System.Windows.Controls;

namespace Cyravex.SelectionTool.Program.Modules.SendMailViewer.Views
{
    /// <summary>
    /// Logique d'interaction pour ContactsManagerView.xaml
    /// </summary>
    public partial class ContactsManagerView : UserControl
    {
        public ContactsManagerView()
        {
            InitializeComponent();
        }
    }
}
