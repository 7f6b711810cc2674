// Missing from the first commit: the filter popup that the base-type list views (142, 183) place under their filter button.
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace Desktop.Common.UI.Controls
{
  /// <summary>
  /// A popup that the user can close with the Escape key; the views open and close it through IsOpen.
  /// </summary>
  public class CloseablePopup : Popup
  {
    protected override void OnPreviewKeyDown(KeyEventArgs e)
    {
      if (e.Key == Key.Escape && IsOpen)
      {
        IsOpen = false;
        e.Handled = true;
      }
      base.OnPreviewKeyDown(e);
    }
  }
}
