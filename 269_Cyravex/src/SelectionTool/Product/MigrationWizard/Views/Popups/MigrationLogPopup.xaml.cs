/*
 * Popup control code-behind deriving from PopupControl; construction only loads the layout
 * declared in the matching markup file.
 */
using System.Windows;
using Cyravex.Windows.Prism.Popup.Controls;

namespace Cyravex.SelectionTool.Product.MigrationWizard.Views.Popups
{
  /// <summary>
  /// Interaction logic for MigrationLogPopup.xaml
  /// </summary>
  public partial class MigrationLogPopup : PopupControl
  {
    #region Contructors

    public MigrationLogPopup()
    {
      InitializeComponent();
    }
    #endregion

  }
}
