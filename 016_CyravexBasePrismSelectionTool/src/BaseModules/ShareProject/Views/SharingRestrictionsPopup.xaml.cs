/*
 * Popup code-behind for sharing restrictions; it only runs InitializeComponent and leaves all
 * layout to the paired XAML.
 */
using Cyravex.Windows.Prism.Popup.Controls;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.ShareProject.Views;

/// <summary>
/// Interaction logic for SharingRestrictionsPopup.xaml
/// </summary>
public partial class SharingRestrictionsPopup : PopupControl
{
    public SharingRestrictionsPopup()
    {
        InitializeComponent();
    }
}
