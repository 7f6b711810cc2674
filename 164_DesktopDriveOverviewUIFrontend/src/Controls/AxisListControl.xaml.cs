/*
 * Shows a list of axis items. The AxisItemsSource dependency property takes a list, and its change
 * callback passes that list to the AxisPresenter element. CreateItemInAxisCommand is a command
 * property available for binding, and this code never invokes it.
 */
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
namespace Desktop.DriveOverview.UI.Frontend.Controls
{
  /// <summary>
  /// Interaction logic for AxisListControl.xaml
  /// </summary>
  public partial class AxisListControl : UserControl
  {
    public AxisListControl()
    {
      this.InitializeComponent();
    }

    public static readonly DependencyProperty AxisItemsSourceProperty =
        DependencyProperty.Register("AxisItemsSource", typeof(IList), typeof(AxisListControl),
                                                new PropertyMetadata(null, AxisItemsSourceChange));

    public IList AxisItemsSource
    {
      get { return (IList)GetValue(AxisItemsSourceProperty); }
      set { SetValue(AxisItemsSourceProperty, value); }
    }

    public static readonly DependencyProperty CreateItemInAxisCommandProperty =
      DependencyProperty.Register(nameof(CreateItemInAxisCommand), typeof(ICommand), typeof(AxisListControl));

    public ICommand CreateItemInAxisCommand
    {
      get { return GetValue(CreateItemInAxisCommandProperty) as ICommand; }
      set { SetValue(CreateItemInAxisCommandProperty, value); }
    }

    /// <summary>
    /// Runs only when AxisItemsSource gets a new value. It reads the value back through the
    /// instance property and does nothing if the object is not an AxisListControl.
    /// </summary>
    private static void AxisItemsSourceChange(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      var v = d as AxisListControl;

      if (v == null)
      {
        return;
      }

      // Clearing ItemsSource first makes the presenter drop its current items before it takes the
      // new list, which may itself be null.
      v.AxisPresenter.ItemsSource = null;
      v.AxisPresenter.ItemsSource = v.AxisItemsSource;
    }
  }
}
