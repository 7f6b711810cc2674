/*
 * User control code-behind that only loads its markup on construction.
 */
using System.Windows.Controls;

namespace Cyravex.SelectionTool.Product.MigrationWizard.Views {
  public partial class MasterView : UserControl {
    public MasterView() {
      InitializeComponent();
    }
  }
}
