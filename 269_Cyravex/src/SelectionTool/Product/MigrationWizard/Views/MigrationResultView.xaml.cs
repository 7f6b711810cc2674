/*
 * User control whose constructor only loads the markup-defined content.
 */
using System.Windows.Controls;

namespace Cyravex.SelectionTool.Product.MigrationWizard.Views {
  public partial class MigrationResultView : UserControl {
    public MigrationResultView() {
      InitializeComponent();
    }
  }
}
