/*
 * Code-behind for a WPF user control; its constructor only loads the XAML-defined layout through
 * InitializeComponent.
 */
using System.Windows.Controls;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.SmartFilter.Views
{
  /// <summary>
  /// Interaction logic for SingleFilterCategoryView.xaml
  /// </summary>
  public partial class SingleFilterCategoryView : UserControl
  {
    public SingleFilterCategoryView()
    {
      InitializeComponent();
    }
  }
}
