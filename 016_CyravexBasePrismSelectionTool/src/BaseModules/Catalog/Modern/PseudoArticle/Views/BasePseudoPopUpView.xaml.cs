/*
 * Code-behind for a popup view built on PopupControl; its constructor only loads the content
 * defined in the matching XAML.
 */
using System.Windows.Controls;
using Cyravex.Windows.Prism.Popup.Controls;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Catalog.Modern.PseudoArticle.Views;
/// <summary>
/// Interaction logic for BasePseudoPopUpView.xaml
/// </summary>
public partial class BasePseudoPopUpView : PopupControl
{
    public BasePseudoPopUpView()
    {
        InitializeComponent();
    }
}
