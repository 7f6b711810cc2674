// Missing from the first commit: the boolean-to-visibility converter that 109's CableLayoutSettings names in this namespace.
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Desktop.Common.UI.Converters
{
  /// <summary>
  /// Shows an element for true and collapses it for false; converts back from Visible to true.
  /// </summary>
  public class BooleanToVisibilityConverter : IValueConverter
  {
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      return value is true ? Visibility.Visible : Visibility.Collapsed;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      return value is Visibility visibility && visibility == Visibility.Visible;
    }
  }
}
