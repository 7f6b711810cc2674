/*
 * Popup code-behind whose whole layout lives in the paired XAML.
 */
using Cyravex.Windows.Prism.Popup.Controls;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.ShareProject.Views;

/// <summary>
/// Interaction logic for PasswordPromptPopup.xaml
/// </summary>
public partial class PasswordPromptPopup : PopupControl
{
    public PasswordPromptPopup()
    {
        // Loads the XAML-declared content.
        InitializeComponent();
    }
}
