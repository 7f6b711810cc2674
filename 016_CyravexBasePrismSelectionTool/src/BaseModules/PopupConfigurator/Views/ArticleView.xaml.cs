using System.Windows.Controls;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.PopupConfigurator.Views;

/// <summary>
///     Interaction logic for ArticleView.xaml
/// </summary>
public partial class ArticleView : UserControl
{
    public ArticleView()
    {
        // Loads the markup, which declares no child elements and no names.
        InitializeComponent();
    }
}
