/*
 * Code-behind for a popup built on PopupControl; its constructor loads the markup layout and adds
 * no other behavior.
 */
using System.Windows;
using Cyravex.Windows.Prism.Popup.Controls;

namespace Cyravex.SelectionTool.Product.MigrationWizard.Views {
  /// <summary>
  /// Interaction logic for MigrationWizardPopup.xaml
  /// </summary>
  public partial class MigrationWizardPopup : PopupControl {

    #region Contructors

    public MigrationWizardPopup() {
      InitializeComponent();
    }
    #endregion
  }
}
