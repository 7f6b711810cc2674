/*
 * WPF user control whose code-behind only loads the layout declared in its XAML.
 */
using System.Windows;
using System.Windows.Controls;


namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.Views
{
  /// <summary>
  /// Interaction logic for ArticleCompareView.xaml
  /// </summary>
  public partial class ArticleCompareView : UserControl
  {
    public ArticleCompareView()
    {
      // Builds the XAML-defined element tree; without it the control renders empty.
      this.InitializeComponent();
    }
  }


}
