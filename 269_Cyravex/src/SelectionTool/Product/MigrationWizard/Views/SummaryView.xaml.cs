/*
 * User control code-behind whose constructor loads its markup layout and adds no logic.
 */
using System.Windows.Controls;
using Cyravex.Annotations;
using Cyravex.SelectionTool.Product.MigrationWizard.ViewModels;

namespace Cyravex.SelectionTool.Product.MigrationWizard.Views {
  public partial class SummaryView : UserControl {
    public SummaryView() {
      InitializeComponent();
    }
  }
}
