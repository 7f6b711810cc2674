/*
 * Code-behind for a user control whose constructor only loads the XAML-defined content, with no
 * further logic or state.
 */
using System.Windows.Controls;

namespace Desktop.Converter.UI.Frontend.Common.Views
{
    /// <summary>
    /// Interaction logic for SelectedConverterSettingsView.xaml
    /// </summary>
    public partial class SelectedConverterSettingsView : UserControl
    {
        public SelectedConverterSettingsView()
        {
            InitializeComponent();
        }
    }
}
