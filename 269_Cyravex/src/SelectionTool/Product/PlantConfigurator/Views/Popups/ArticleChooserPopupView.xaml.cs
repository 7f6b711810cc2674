/*
 * Popup view built on PopupControl whose code here only loads its XAML markup.
 */
using System.Windows.Controls;
using Cyravex.Windows.Prism.Popup.Controls;

namespace Cyravex.SelectionTool.Product.PlantConfigurator.Views.Popups;

public partial class ArticleChooserPopupView : PopupControl
{
    public ArticleChooserPopupView()
    {
        InitializeComponent();
    }
}
