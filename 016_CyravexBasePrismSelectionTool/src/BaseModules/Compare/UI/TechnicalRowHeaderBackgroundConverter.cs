/*
 * Two one-way WPF converters for cells of a compare DataGrid whose rows are DataRowViews. Both
 * read the value in the cell's own column and style the cell from it when that value is a
 * TechnicalCompareRowHeader. The first picks a darker grey for heading rows and a lighter grey for
 * the other header rows, and a transparent brush for cells without a header. The second indents
 * the cell by the header's structure level.
 */
using System;
using System.Data;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Compare.UI;

internal class TechnicalRowHeaderBackgroundConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        if (!(value is DataGridCell dataGridCell))
        {
            // Anything other than a DataGridCell bound to a DataRowView gets null instead of a
            // brush.
            return null;
        }

        if (!(dataGridCell.DataContext is DataRowView dataRowView))
        {
            return null;
        }

        // The column's SortMemberPath is used as the DataRowView column name, so it must equal the
        // DataTable column name.
        string column = dataGridCell.Column.SortMemberPath;
        if (!(dataRowView[column] is TechnicalCompareRowHeader compareRowHeader))
        {
            return Brushes.Transparent;
        }

        return compareRowHeader.IsHeaderType ? new BrushConverter().ConvertFrom("#FFA3A3A3") : new BrushConverter().ConvertFrom("#FFCCCCCC");
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        throw new NotSupportedException();
    }
}

internal class TechnicalRowHeaderPaddingConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        if (!(value is DataGridCell dataGridCell))
        {
            return null;
        }

        if (!(dataGridCell.DataContext is DataRowView dataRowView))
        {
            return null;
        }

        string column = dataGridCell.Column.SortMemberPath;
        if (!(dataRowView[column] is TechnicalCompareRowHeader compareRowHeader) ||
            compareRowHeader.StructureLevel == 0)
        {
            // Cells without a header, and level-0 headers, keep a left padding of 3.
            return new Thickness(3, 3, 6, 3);
        }

        // Example: level 2 gives a left padding of 20; the top, right and bottom padding stay 3, 6
        // and 3.
        return new Thickness(10 * compareRowHeader.StructureLevel, 3, 6, 3);
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        throw new NotSupportedException();
    }
}
