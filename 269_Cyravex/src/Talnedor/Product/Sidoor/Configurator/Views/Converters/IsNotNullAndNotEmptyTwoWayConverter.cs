/*
 * Turns a bound value into a bool. Null gives false. Any IEnumerable gives true only if it has an
 * element, so an empty string, being IEnumerable, gives false. A double or int equal to zero gives
 * false, and anything else gives true. ConvertBack returns the value unchanged.
 */
using System;
using System.Collections;
using System.Linq;
using System.Windows;
using System.Windows.Data;

namespace Cyravex.Talnedor.Product.Sidoor.Configurator.Views.Converters
{
  public class IsNotNullAndNotEmptyTwoWayConverter : IValueConverter
  {
    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      if (value == null)
        return false;

      if (value is IEnumerable collection)
      {
        return collection.Cast<object>().Any();
      }

      if (value.GetType().GetElementType() == typeof(string))
      {
        return !string.IsNullOrEmpty(value.ToString());
      }

      if (value is double && (double)value == 0)
        return false;

      return !(value is int) || (int)value != 0;
    }

    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      return value;
    }
  }
}
