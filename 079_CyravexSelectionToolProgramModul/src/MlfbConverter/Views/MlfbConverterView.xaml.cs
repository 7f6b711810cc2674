/*
 * Code-behind for a popup view whose layout and content are declared entirely in its XAML markup.
 */
using Cyravex.Windows.Prism.Popup.Controls;

namespace Cyravex.SelectionTool.Program.Modules.MlfbConverter.Views
{
    /// <summary>
    /// Interaction logic for MlfbConverterView.xaml
    /// </summary>
    public partial class MlfbConverterView : PopupControl
    {
        public MlfbConverterView()
        {
            // Builds the XAML-declared elements; without this call the popup shows nothing.
            InitializeComponent();
        }
    }
}
