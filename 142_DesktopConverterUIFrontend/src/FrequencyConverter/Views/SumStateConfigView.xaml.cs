using System.Windows.Controls;

namespace Desktop.Converter.UI.Frontend.FrequencyConverter.Views
{
    /// <summary>
    /// Interaction logic for <see cref="SumStateConfigView"/>.
    /// </summary>
    public partial class SumStateConfigView : UserControl
    {
        public SumStateConfigView()
        {
            // Builds the controls from the XAML; named fields stay null before this.
            InitializeComponent();
        }
    }
}
