/*
 * Computes the padding of a technical comparison row header cell, so that nested rows are indented
 * by their structure level.
 */
using System;
using System.Data;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.Core.ValueObjects;

namespace Cyravex.SelectionTool.Product.ModularDeviceConfigurator2.Core.UI
{
    public class TechnicalRowHeaderPaddingConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            var rowView = values[0] as DataRowView;
            var column = values[1] as DataGridColumn;

            if (rowView == null || column == null)
            {
                return null;
            }

            // The column's SortMemberPath names the row field that holds the header object.
            var rowHeader = rowView[column.SortMemberPath] as TechnicalCompareRowHeader;

            // Cells that hold no header, and top-level headers, get a fixed left padding of 3.
            if (rowHeader == null || rowHeader.StructureLevel == 0)
            {
                return new Thickness(3, 3, 6, 3);
            }

            // The indent grows by 10 per level, so level 2 gives a left padding of 20. Top 3,
            // right 6 and bottom 3 stay fixed.
            return new Thickness(10 * rowHeader.StructureLevel, 3, 6, 3);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            // The binding is one-way only, so converting back throws.
            throw new NotSupportedException();
        }
    }
}
