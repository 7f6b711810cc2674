/*
 * Produces the total order quantity of a C1 DataGrid group row as culture-formatted text for the
 * group header.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Data;
using C1.WPF.DataGrid;
using Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.ViewModels.Miscellaneous;
using Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.ViewModels.List;
using Cyravex.ServiceLocation;
using Cyravex.Base.Locale;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.Views.Converters
{
    public class ItemsCounterMultiConverterModern : IMultiValueConverter
    {
        #region Methods

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Only the second binding value is used; when it is not a DataGridGroupRow, the header
            // shows the literal "n.def".
            DataGridGroupRow rowGroup = values[1] as DataGridGroupRow;

            if (rowGroup == null)
            {
                return "n.def";
            }

            IEnumerable<OrderItemViewModel> items = rowGroup.Rows.Select(row => row.DataItem).OfType<OrderItemViewModel>();

            int sum = items.Sum(item => item.OrderQuantity);

            // Formats with N0 in the application's current culture rather than the converter's
            // culture argument; for example, quantities 1200 and 34 give 1,234 under an English
            // culture.
            return sum.ToString("N0", ServiceLocator.Current.GetInstance<ILocaleAppComponent>().CurrentCulture);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
