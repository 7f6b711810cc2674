/*
 * Code-behind for a WPF user control; the constructor calls InitializeComponent and nothing else.
 */
using System.Windows;
using System.Windows.Controls;

namespace Cyravex.SelectionTool.Product.MigrationWizard.Views
{
    /// <summary>
    /// Interaction logic for StartPageView.xaml
    /// </summary>
    public partial class StartPageView : UserControl
    {
        public StartPageView()
        {
            InitializeComponent();
        }
    }
}
