/*
 * Passes values through unchanged to the target and filters them on the way back. ConvertBack
 * keeps a value only if its runtime type equals the parameter, when the parameter is a Type, or
 * the parameter's own runtime type otherwise. A null value or a mismatch gives null, and a null
 * parameter passes the value through.
 */
using System;

namespace Cyravex.Talnedor.Product.IpcConfigurator.ConfiguratorPresenter.Views.Converters
{
  public class SelectedItemTypeConverter : System.Windows.Data.IValueConverter
  {
    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      return value;
    }

    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      if (value == null) return null;
      var valueType = value.GetType();
      if (parameter == null) return value;
      if (parameter is System.Type parameterType)
      {
        // The types must be exactly equal, so a subclass of the parameter type is rejected.
        var isEqual = valueType == parameterType;
        if (!isEqual) return null;
        else return value;
      }

      var isEqual2 = valueType == parameter.GetType();
      if (!isEqual2) return null;
      else return value;
    }
  }
}
