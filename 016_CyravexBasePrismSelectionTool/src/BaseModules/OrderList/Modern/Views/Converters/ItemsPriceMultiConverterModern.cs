/*
 * Builds the price text for a C1 DataGrid group row. It sums unit price times quantity over the
 * group's order items and formats the sum in the first item's currency.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Data;
using C1.WPF.DataGrid;
using Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.ViewModels.List;
using Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.ViewModels.Miscellaneous;
using Cyravex.Base.SelectionTool.Globalization;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.Views.Converters
{
    public class ItemsPriceMultiConverterModern : IMultiValueConverter
    {
        #region Methods

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            DataGridGroupRow rowGroup = values[1] as DataGridGroupRow;

            if (rowGroup == null)
            {
                return "n.def";
            }

            // ToList materialises the rows once because the list is enumerated three times below.
            var items = rowGroup.Rows.Select(row => row.DataItem).OfType<OrderItemViewModel>().ToList();

            // The currency is empty if the group holds no order items; the null-price check then shows nothing.
            string currency = items.FirstOrDefault()?.Currency;
            // For example, items priced 2.5 with quantity 4 and 10 with quantity 1 sum to 20;
            // currencies are not converted, and the whole sum carries the first item's currency.
            double sum = items.Sum(item => item.SingleUnitPrice * item.OrderQuantity);

            if (items.All(x => x.PriceString == null))
            {
                return null;
            }

            return CurrencyHelper.GetDisplayedPrize(currency, sum, true, false, false);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
