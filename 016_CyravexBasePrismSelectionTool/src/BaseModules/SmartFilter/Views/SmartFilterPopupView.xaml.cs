/*
 * Popup view deriving from PopupControl instead of UserControl; its constructor loads the XAML
 * markup via InitializeComponent.
 */
using Cyravex.Windows.Prism.Popup.Controls;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.SmartFilter.Views
{
  /// <summary>
  /// Interaktionslogik für SmartFilterPopupView.xaml
  /// </summary>
  public partial class SmartFilterPopupView : PopupControl
  {
    public SmartFilterPopupView()
    {
      InitializeComponent();
    }
  }
}
