/*
 * Converts any value whose string form parses as a bool, in any letter case, to that bool; null
 * and unparsable values become false. ConvertBack returns the value unchanged.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.ArticleChooser.Converters
{
  public class NullableBoolConverter : IValueConverter
  {
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      return !bool.TryParse(value?.ToString(), out var result) ? false : (object)result;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      return value;
    }
  }
}
