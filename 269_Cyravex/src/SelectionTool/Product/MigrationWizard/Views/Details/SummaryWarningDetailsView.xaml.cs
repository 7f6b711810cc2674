/*
 * WPF user control code-behind whose constructor only loads its markup-defined content.
 */
using System.Windows.Controls;

namespace Cyravex.SelectionTool.Product.MigrationWizard.Views.Details {
  public partial class SummaryWarningDetailsView : UserControl {
    public SummaryWarningDetailsView() {
      InitializeComponent();
    }
  }
}
