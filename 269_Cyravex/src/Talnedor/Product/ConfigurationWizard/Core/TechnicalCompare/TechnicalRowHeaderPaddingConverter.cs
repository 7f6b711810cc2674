/*
 * WPF converter that indents a technical comparison grid cell by the structure level of the
 * TechnicalCompareRowHeader in its row. It finds the row the same way the background converter
 * does. The result is a Thickness in left, top, right, bottom order.
 */
#region Using

using System;
using System.Data;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

#endregion

namespace Cyravex.Talnedor.Product.ConfigurationWizard.Core.TechnicalCompare
{
    internal class TechnicalRowHeaderPaddingConverter : IValueConverter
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
            // A missing row header and level 0 share the base left padding of 3.
            if (compareObject == null || compareObject.StructureLevel == 0)
            {
                return new Thickness(3, 3, 6, 3);
            }
            // Ten units per level replace the base 3: level 1 gives 10 and level 2 gives 20, while
            // top, right and bottom stay unchanged.
            return new Thickness(10 * compareObject.StructureLevel, 3, 6, 3);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}
