/*
 * Code-behind for a user control; construction does nothing beyond loading the layout declared in
 * XAML.
 */
using System.Windows.Controls;

#nullable enable
namespace Desktop.Common.UI.Frontend.Views
{
  /// <summary>Interaction logic for BrowserPopupView.xaml.</summary>
  public partial class BrowserPopupView : UserControl
  {
    public BrowserPopupView()
    {
      this.InitializeComponent();
    }
  }
}
