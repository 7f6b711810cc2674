/*
 * Code-behind for a user control; construction just loads its markup.
 */
using System.Windows.Controls;

namespace Cyravex.SelectionTool.Product.MigrationWizard.Views {
  public partial class MigrationOptionView : UserControl {
    public MigrationOptionView() {
      InitializeComponent();
    }
  }
}
