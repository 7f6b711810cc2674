/*
 * Computes a group row's check-all state in a C1 DataGrid. When every order item in the group has
 * the same non-null ShouldBeChecked, that value is returned and also set on the toggle button
 * passed as the parameter. Otherwise the first binding value is passed through.
 */
using System;
using System.Globalization;
using System.Linq;
using C1.WPF.DataGrid;
using System.Windows.Controls;
using System.Windows.Data;
using Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.ViewModels.List;
using Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.ViewModels.Miscellaneous;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.Views.Converters
{
    public class OrderListGroupCheckedToBoolConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            var rowGroup = values[1] as DataGridGroupRow;
            if (rowGroup == null)
            {
                // values[0] must be a bool, since every fallback path casts it.
                return (bool)values[0];
            }

            var checkAllBox = parameter as DataGridToggleGroupButton;

            var items = rowGroup.Rows.Select(row => row.DataItem).OfType<OrderItemViewModel>().ToList();

            // An empty group gives null here, so it also keeps the bound value.
            bool? shouldBeCheckedFirst = items.FirstOrDefault()?.ShouldBeChecked;

            if (shouldBeCheckedFirst == null)
            {
                return (bool)values[0];
            }

            foreach (OrderItemViewModel item in items)
            {
                if (item.ShouldBeChecked != null && item.ShouldBeChecked == shouldBeCheckedFirst)
                {
                    continue;
                }

                return (bool)values[0];
            }

            if (checkAllBox != null)
            {
                // Side effect inside Convert: the button is set directly, in addition to the
                // returned value.
                checkAllBox.IsChecked = shouldBeCheckedFirst.Value;
            }

            return shouldBeCheckedFirst.Value;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            // Sends the new value back to the first binding, null to the second and false to a
            // third slot.
            return new object[] { value, null, false };
        }
    }
}
