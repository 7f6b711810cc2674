/*
 * WPF converter that colours a technical comparison grid cell from the TechnicalCompareRowHeader
 * in its row. The column's SortMemberPath is used as the DataRowView column name, so it must name
 * a table column. Input that is not a cell, or a row that is not a DataRowView, gives null. A
 * value that is not a row header gives transparent; header-type rows get the first of the two
 * brushes and other row headers get the second.
 */
#region Using

using System;
using System.Data;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

#endregion

namespace Cyravex.Talnedor.Product.ConfigurationWizard.Core.TechnicalCompare
{
    public class TechnicalRowHeaderBackgroundConverter : IValueConverter
    {
        #region Public Methods and Operators

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var cell = value as DataGridCell;

            var datarow = cell?.DataContext as DataRowView;
            if (datarow == null)
            {
                return null;
            }
            var columnToCompare = cell.Column.SortMemberPath;
            var compareObject = datarow[columnToCompare] as TechnicalCompareRowHeader;
            if (compareObject == null)
            {
                return Brushes.Transparent;
            }
            // Each call builds new brushes from the ARGB hex strings.
            return compareObject.IsHeaderType ? new BrushConverter().ConvertFrom("#FFA3A3A3") : new BrushConverter().ConvertFrom("#FFCCCCCC");
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}
