using System.Windows.Controls;

namespace Desktop.Converter.UI.Frontend.FrequencyConverter.Views
{
    /// <summary>
    /// Interaction logic for DetailsView.xaml
    /// </summary>
    public partial class DetailsView : UserControl
    {
        /// <summary>
        /// Derives from UserControl, unlike the NavigatableView configuration and dimensioning
        /// pages.
        /// </summary>
        public DetailsView()
        {
            InitializeComponent();
        }
    }
}
