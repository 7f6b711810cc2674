/*
 * Code-behind for a WPF user control whose constructor just loads the layout declared in its
 * markup.
 */
using System.Windows.Controls;

namespace Cyravex.SelectionTool.Product.MigrationWizard.Views.Details {
  public partial class SummaryDeviceDetailsView : UserControl {
    #region Contructors

    public SummaryDeviceDetailsView() {
      InitializeComponent();
    }

    #endregion
  }
}
