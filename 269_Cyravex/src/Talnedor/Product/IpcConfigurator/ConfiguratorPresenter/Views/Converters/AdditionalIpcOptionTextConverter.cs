/*
 * Turns a bound value into display text. An OptionListValue gives its Name, and a List<object>
 * whose first item is an AdditionalOptionViewModel gives that item's ParentDescription. Null or
 * anything else gives an empty string, and ConvertBack throws NotImplementedException.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

using Cyravex.Business.ProductDefinition.Model.Structure;
using Cyravex.Talnedor.Product.IpcConfigurator.ConfiguratorPresenter.ViewModels;

namespace Cyravex.Talnedor.Product.IpcConfigurator.ConfiguratorPresenter.Views.Converters
{
  public class AdditionalIpcOptionTextConverter : System.Windows.Data.IValueConverter
  {
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
      if (value == null) return string.Empty;
      if (value is OptionListValue listEntry) return listEntry.Name;
      // Only an actual List<object> passes here; other collection types end up as an empty string.
      if (!(value is List<Object> items)) return string.Empty;
      // An empty list or a first item of another type yields null here, which falls through to the
      // empty string.
      var parent = items.FirstOrDefault() as AdditionalOptionViewModel;
      if (parent != null) return parent.ParentDescription;
      return string.Empty;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
      throw new System.NotImplementedException();
    }
  }
}
