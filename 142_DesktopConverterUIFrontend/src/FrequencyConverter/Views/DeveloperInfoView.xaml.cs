/*
 * Code-behind for a WPF user control; its constructor does nothing beyond loading the XAML markup.
 */
using System.Windows.Controls;

namespace Desktop.Converter.UI.Frontend.FrequencyConverter.Views
{
    /// <summary>
    /// Interaction logic for DeveloperInfoView.xaml
    /// </summary>
    public partial class DeveloperInfoView : UserControl
    {
        public DeveloperInfoView()
        {
            InitializeComponent();
        }
    }
}
