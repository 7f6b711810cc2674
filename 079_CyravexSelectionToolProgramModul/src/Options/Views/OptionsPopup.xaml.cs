/*
 * Code-behind for the popup control that OptionsModule shows modally; it only loads its XAML
 * layout.
 */
namespace Cyravex.SelectionTool.Program.Modules.Options.Views
{
    using Windows.Prism.Popup.Controls;

    /// <summary>
    /// Interaktionslogik für OptionsPopup.xaml
    /// </summary>
    public partial class OptionsPopup : PopupControl
    {
        public OptionsPopup()
        {
            this.InitializeComponent();
        }
    }
}
