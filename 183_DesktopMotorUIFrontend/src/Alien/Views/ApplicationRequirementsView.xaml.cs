/*
 * Code-behind for a plain UserControl whose content and bindings are all declared in its XAML.
 */
using System.Windows.Controls;

namespace Desktop.Motor.UI.Frontend.Alien.Views
{
    /// <summary>
    /// Interaction logic for ApplicationRequirementsView.xaml
    /// </summary>
    public partial class ApplicationRequirementsView : UserControl
    {
        public ApplicationRequirementsView()
        {
            InitializeComponent();
        }
    }
}
