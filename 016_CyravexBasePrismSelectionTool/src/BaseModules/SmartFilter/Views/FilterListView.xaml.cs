using System.Windows.Controls;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.SmartFilter.Views;

/// <summary>
/// Interaction logic for FilterListView.xaml
/// </summary>
public partial class FilterListView : UserControl
{
  public FilterListView()
  {
    // Creates the FilterCriterias list box; that field stays null until this runs.
    InitializeComponent();
  }
}
