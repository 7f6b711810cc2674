using System.Windows.Controls;

namespace Desktop.Motor.UI.Frontend.Views
{
    /// <summary>
    /// Interaction logic for DeveloperInfoView.xaml
    /// </summary>
    public partial class DeveloperInfoView : UserControl
    {
        public DeveloperInfoView()
        {
            // Loads the XAML content; until it runs the view has no children to display.
            this.InitializeComponent();
        }
    }
}
