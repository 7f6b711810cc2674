/*
 * Code-behind for a popup view based on PopupControl that only loads its XAML markup.
 */
using Cyravex.Windows.Prism.Popup.Controls;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.SparesOnWeb.Views;
public partial class SparesOnWebPopUpView : PopupControl
{
    public SparesOnWebPopUpView()
    {
        // Creates the controls declared in the XAML; without it the view stays empty.
        this.InitializeComponent();
    }
}
