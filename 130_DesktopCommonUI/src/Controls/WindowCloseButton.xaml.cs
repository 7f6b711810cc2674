/*
 * Exposes a WindowIsOpen flag, true by default, that a mouse-up sets to false, so a binding on
 * WindowIsOpen can react to the close click.
 */
using System.Windows;
using System.Windows.Input;

namespace Desktop.Common.UI.Controls
{
  /// <summary>
  /// Interaction logic for WindowCloseButton.xaml
  /// </summary>
  public partial class WindowCloseButton
  {
    public static readonly DependencyProperty WindowIsOpenProperty =
      DependencyProperty.Register("WindowIsOpen", typeof(bool), typeof(WindowCloseButton), new PropertyMetadata(true));

    public WindowCloseButton()
    {
      InitializeComponent();
    }

    public bool WindowIsOpen
    {
      get
      {
        return (bool)GetValue(WindowIsOpenProperty);
      }

      set
      {
        SetValue(WindowIsOpenProperty, value);
      }
    }

    /// <summary>
    /// If the flag is already false, setting it again raises no property change.
    /// </summary>
    private void OnMouseUp(object sender, MouseButtonEventArgs e)
    {
      this.WindowIsOpen = false;
    }
  }
}
