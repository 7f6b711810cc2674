/*
 * Reports whether the first selected IpcOptionViewModel in a bound IList<object> has
 * invalid-option text, returning a boolean in that case. When the value is not such a list or
 * nothing is selected, it returns an empty string instead of false.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

using Cyravex.Talnedor.Product.IpcConfigurator.ConfiguratorPresenter.ViewModels;

namespace Cyravex.Talnedor.Product.IpcConfigurator.ConfiguratorPresenter.Views.Converters
{
  public class InvalidGroupSelectedItemConverter : IValueConverter
  {
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      var items = value as IList<Object>;
      if (items == null) return string.Empty;

      var ipcOption = items.OfType<IpcOptionViewModel>().FirstOrDefault(item => item.IsSelected);
      if (ipcOption == null) return string.Empty;
      // The result is true only when InvalidOptionText is neither null nor empty.
      return !string.IsNullOrEmpty(ipcOption.InvalidOptionText);
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      throw new NotImplementedException();
    }
  }
}
