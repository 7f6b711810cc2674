/*
 * Returns the first element of a bound List<object>, or null when the value is not such a list or
 * the list is empty; converting back throws.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Globalization;

namespace Cyravex.Talnedor.Product.IpcConfigurator.ConfiguratorPresenter.Views.Converters
{
  public class FirstDataItemsConverter : System.Windows.Data.IValueConverter
  {
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      var items = value as List<object>;
      return items?.FirstOrDefault();
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      throw new System.NotImplementedException();
    }
  }
}
