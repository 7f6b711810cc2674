using System.Windows.Controls;

namespace Desktop.Converter.UI.Frontend.Common.Views
{
    /// <summary>
    /// Interaction logic for OptionsView.xaml
    /// </summary>
    public partial class OptionsView : UserControl
    {
        /// <summary>
        /// Loads the markup of OptionsView.xaml; this view has no code-behind logic.
        /// </summary>
        public OptionsView()
        {
            InitializeComponent();
        }
    }
}
