/*
 * Formats prices and selected-option text for grouped grid rows, with the parameter choosing the
 * output. With "Price" and a double first value, the number is formatted directly, using values[1]
 * as the currency. Otherwise values[0] supplies the items, either as an IList<object> or as the
 * DataItems of a C1 DataGridGroupRow's rows. The first selected IpcOptionViewModel in those items
 * then supplies its text or its price.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Data;
using C1.WPF.DataGrid;
using Cyravex.Talnedor.Product.IpcConfigurator.ConfiguratorPresenter.ViewModels;
using System.Linq;

namespace Cyravex.Talnedor.Product.IpcConfigurator.ConfiguratorPresenter.Views.Converters
{
  public class GroupSelectedItemMultiConverter : IMultiValueConverter
  {
    private string GetDirectPrice(double price, string currency, bool withSign = true)
    {
      // Only positive prices get an explicit "+", so 12.5 with "EUR" gives "+12.50 EUR" and 0
      // gives "0.00 EUR". Interpolation formats with the current culture, not the converter's
      // culture argument.
      return $"{((price > 0 && withSign) ? "+" : null)}{price:N2} {currency}";
    }

    private string GetIpcOptionPrice(IpcOptionViewModel ipcOption, string currency)
    {
      if (ipcOption == null || !ipcOption.IsEnabled) return null;
      // A disabled option shows no price at all; an enabled option without an L2 price shows the
      // dash placeholder below.
      if (ipcOption.L2OptionPrice.HasValue) return GetDirectPrice(ipcOption.L2OptionPrice.Value, currency, true);
      return "--------";
    }

    private string GetIpcOptionText(IpcOptionViewModel ipcOption)
    {
      if (ipcOption == null) return null;
      var mainText = ipcOption.OptionText;
      // When an option has invalid text, it is appended on a new, tab-indented line under the
      // option text.
      if (string.IsNullOrEmpty(ipcOption.InvalidOptionText)) return mainText;
      return mainText + "\n\t" + ipcOption.InvalidOptionText;
    }

    public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
    {
      if (values == null) return null;
      var context = parameter?.ToString() ?? string.Empty;

      if (values[0] is double && values.Length == 2 && context == "Price")
      {
        return GetDirectPrice(System.Convert.ToDouble(values[0]), values[1] as string);
      }

      if (values[0] is double && values.Length == 3 && context == "Price")
      {
        // A third value of true suppresses the plus sign on positive prices.
        return GetDirectPrice(System.Convert.ToDouble(values[0]), values[1] as string, !((bool)values[2]) );
      }

      var items = values[0] as IList<Object>;
      // Grid group rows are unwrapped to their data items so that both bound shapes go through the
      // same selection logic.
      if (items == null && values[0] is DataGridGroupRow groupRow) items = groupRow.Rows.Select(row => row.DataItem).ToList();

      if (items == null) return null;
      var ipcOption = items.OfType<IpcOptionViewModel>().FirstOrDefault(item => item.IsSelected);
      // If nothing in the group is selected, the result is an empty string rather than null.
      if (ipcOption == null) return string.Empty;
      switch (context)
      {
        case "Text": return GetIpcOptionText(ipcOption);
        case "Price": return GetIpcOptionPrice(ipcOption, values[1] as string);
        case "WithoutDiscountPrice": return null;
        // Any parameter other than Text, Price or WithoutDiscountPrice throws.
        default: throw new Exception($"unknown context by parameter: '{context}'");
      }
    }

    public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
    {
      throw new NotImplementedException();
    }
  }
}
