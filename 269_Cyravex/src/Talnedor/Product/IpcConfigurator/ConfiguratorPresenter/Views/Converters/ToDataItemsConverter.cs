/*
 * Turns a C1 DataGrid group row into a list of the DataItems of its rows, and any other value into
 * an empty list. ConvertBack throws, so the converter works in one direction only.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

using C1.WPF.DataGrid;

namespace Cyravex.Talnedor.Product.IpcConfigurator.ConfiguratorPresenter.Views.Converters
{
    public class ToDataItemsConverter : IValueConverter
    {
        public object Convert(object value, System.Type targetType, object parameter, CultureInfo culture)
        {
            if (value is DataGridGroupRow groupRow)
            {
                return groupRow.Rows.Select(row => row.DataItem).ToList();
            }

            return new List<object>();
        }

        public object ConvertBack(object value, System.Type targetType, object parameter, CultureInfo culture)
        {
            throw new System.NotImplementedException();
        }
    }
}
