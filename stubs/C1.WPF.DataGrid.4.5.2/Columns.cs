// Stand-in for ComponentOne's C1.WPF.DataGrid column types (DataGridColumn, DataGridTemplateColumn), written
// from their callers: a column has a name and sort state and reads its cell value from the row's data item
// (the item itself unless a derived column says otherwise); x:Name in XAML sets Name.
using System.Globalization;
using System.Windows;

namespace C1.WPF.DataGrid
{
    [System.Windows.Markup.RuntimeNameProperty(nameof(Name))]
    public abstract class DataGridColumn : DependencyObject
    {
        public string Name { get; set; }

        public C1DataGrid DataGrid { get; internal set; }

        public DataGridSortState SortState { get; internal set; } = new DataGridSortState(DataGridSortDirection.None, null);

        public virtual object GetCellValue(DataGridRow row) => row?.DataItem;

        public virtual string GetCellText(DataGridRow row) => Convert.ToString(GetCellValue(row), CultureInfo.CurrentCulture);

        public virtual void SetCellValue(DataGridRow row, object value)
        {
        }

        public virtual string GetGroupText(DataGridGroupRow groupRow) => Convert.ToString(groupRow?.DataItem, CultureInfo.CurrentCulture);

        public virtual void BindCellContent(FrameworkElement cellContent, DataGridRow row)
        {
            cellContent.DataContext = row.DataItem;
        }

        public virtual void UnbindCellContent(FrameworkElement cellContent, DataGridRow row)
        {
            cellContent.DataContext = null;
        }
    }

    public class DataGridTemplateColumn : DataGridColumn
    {
    }
}
