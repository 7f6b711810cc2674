/*
 * Code-behind for a WPF user control whose content is declared in XAML and loaded by its
 * constructor.
 */
using System.Windows.Controls;

namespace Desktop.Converter.UI.Frontend.FrequencyConverter.Views
{
    /// <summary>
    /// Interaction logic for FreqConvRequirements.xaml
    /// </summary>
    public partial class FreqConvRequirementsView : UserControl
    {
        public FreqConvRequirementsView()
        {
            // Named elements exist only after this call.
            InitializeComponent();
        }
    }
}
