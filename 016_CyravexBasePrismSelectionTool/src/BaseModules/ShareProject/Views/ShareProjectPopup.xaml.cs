/*
 * Popup code-behind for project sharing; everything visible is declared in the paired XAML markup.
 */
using System.Windows;
using Cyravex.Windows.Prism.Popup.Controls;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.ShareProject.Views;

/// <summary>
/// Interaction logic for ShareProjectPopup.xaml
/// </summary>
public partial class ShareProjectPopup : PopupControl
{
    public ShareProjectPopup()
    {
        InitializeComponent();
    }
}
