/*
 * User control code-behind; the constructor simply loads its markup layout.
 */
using System.Windows.Controls;

namespace Cyravex.SelectionTool.Product.MigrationWizard.Views {
  public partial class DeviceTypeView : UserControl {
    public DeviceTypeView() {
      InitializeComponent();
    }
  }
}
