// Stand-in for ComponentOne's C1.WPF.DataGrid.C1DataGrid, written from its callers: a plain control that keeps
// one DataGridRow per item of ItemsSource (raising LoadingRow/UnloadingRow as rows come and go), its columns,
// the selected cells, sorting by column (SortChanged) and the grid-line setting. No rendering of its own.
using System.Collections;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.componentone.com/winfx/2006/xaml", "C1.WPF.DataGrid")]

namespace C1.WPF.DataGrid
{
    public enum DataGridGridLinesVisibility
    {
        None,
        Horizontal,
        Vertical,
        All
    }

    [ContentProperty(nameof(Columns))]
    public class C1DataGrid : Control
    {
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register(nameof(ItemsSource), typeof(IEnumerable), typeof(C1DataGrid),
            new PropertyMetadata(null, (d, e) => ((C1DataGrid)d).OnItemsSourceChanged((IEnumerable)e.OldValue, (IEnumerable)e.NewValue)));

        public static readonly DependencyProperty GridLinesVisibilityProperty = DependencyProperty.Register(nameof(GridLinesVisibility), typeof(DataGridGridLinesVisibility), typeof(C1DataGrid),
            new PropertyMetadata(DataGridGridLinesVisibility.All));

        public static readonly DependencyProperty RowHeaderWidthProperty = DependencyProperty.Register(nameof(RowHeaderWidth), typeof(double), typeof(C1DataGrid),
            new PropertyMetadata(0.0));

        public C1DataGrid()
        {
            Rows = new DataGridRowCollection();
            Columns = new ObservableCollection<DataGridColumn>();
            Columns.CollectionChanged += (s, e) =>
            {
                foreach (DataGridColumn column in e.NewItems ?? Array.Empty<DataGridColumn>())
                {
                    column.DataGrid = this;
                }
            };
            Selection = new DataGridSelection();
        }

        public event EventHandler<DataGridRowEventArgs> LoadingRow;

        public event EventHandler<DataGridRowEventArgs> UnloadingRow;

        public event EventHandler<DataGridSortChangedEventArgs> SortChanged;

        public IEnumerable ItemsSource
        {
            get => (IEnumerable)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public DataGridGridLinesVisibility GridLinesVisibility
        {
            get => (DataGridGridLinesVisibility)GetValue(GridLinesVisibilityProperty);
            set => SetValue(GridLinesVisibilityProperty, value);
        }

        public double RowHeaderWidth
        {
            get => (double)GetValue(RowHeaderWidthProperty);
            set => SetValue(RowHeaderWidthProperty, value);
        }

        public DataGridRowCollection Rows { get; }

        public ObservableCollection<DataGridColumn> Columns { get; }

        public DataGridSelection Selection { get; }

        /// <summary>Sorts the rows by the column's cell values and reports the new sort order.</summary>
        public void SortBy(DataGridColumn column, DataGridSortDirection direction)
        {
            var old = Columns.Where(c => c.SortState.Direction != DataGridSortDirection.None)
                             .Select(c => new DataGridColumnValue<DataGridSortDirection>(c, c.SortState.Direction)).ToList();
            foreach (var other in Columns)
            {
                other.SortState = new DataGridSortState(DataGridSortDirection.None, null);
            }
            column.SortState = new DataGridSortState(direction, 0);
            if (direction != DataGridSortDirection.None)
            {
                var sorted = direction == DataGridSortDirection.Ascending
                    ? Rows.OrderBy(column.GetCellValue, Comparer<object>.Default)
                    : Rows.OrderByDescending(column.GetCellValue, Comparer<object>.Default);
                Rows.Reset(sorted.ToList());
            }
            SortChanged?.Invoke(this, new DataGridSortChangedEventArgs(old, new List<DataGridColumnValue<DataGridSortDirection>> { new(column, direction) }));
        }

        /// <summary>
        /// The column argument is ignored: only the row's presenter is brought into view, and a row
        /// without a presenter is not scrolled to at all. ComponentOne's grid scrolls to the cell.
        /// </summary>
        public void ScrollIntoView(int row, int column)
        {
            if (row >= 0 && row < Rows.Count && Rows[row].Presenter is { } presenter)
            {
                presenter.BringIntoView();
            }
        }

        private void OnItemsSourceChanged(IEnumerable oldItems, IEnumerable newItems)
        {
            if (oldItems is INotifyCollectionChanged oldObservable)
            {
                oldObservable.CollectionChanged -= OnItemsChanged;
            }
            if (newItems is INotifyCollectionChanged newObservable)
            {
                newObservable.CollectionChanged += OnItemsChanged;
            }
            OnItemsChanged(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        private void OnItemsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            foreach (var row in Rows.ToList())
            {
                UnloadingRow?.Invoke(this, new DataGridRowEventArgs(row));
            }
            var rows = (ItemsSource?.Cast<object>() ?? Enumerable.Empty<object>()).Select(item => new DataGridRow(this, item)).ToList();
            Rows.Reset(rows);
            foreach (var row in rows)
            {
                LoadingRow?.Invoke(this, new DataGridRowEventArgs(row));
            }
        }
    }

    public class DataGridSelection
    {
        public ObservableCollection<DataGridCell> SelectedCells { get; } = new ObservableCollection<DataGridCell>();
    }

    public class DataGridCell
    {
        public DataGridCell(DataGridRow row, DataGridColumn column)
        {
            Row = row;
            Column = column;
        }

        public DataGridRow Row { get; }

        public DataGridColumn Column { get; }

        public string Text => Column.GetCellText(Row);
    }

    public class DataGridRowEventArgs : EventArgs
    {
        public DataGridRowEventArgs(DataGridRow row)
        {
            Row = row;
        }

        public DataGridRow Row { get; }
    }

    public enum DataGridSortDirection
    {
        None,
        Ascending,
        Descending
    }

    public class DataGridSortState
    {
        public DataGridSortState(DataGridSortDirection direction, int? index)
        {
            Direction = direction;
            Index = index;
        }

        public DataGridSortDirection Direction { get; }

        public int? Index { get; }

        public override string ToString() => Direction.ToString();
    }

    public class DataGridColumnValue<T>
    {
        public DataGridColumnValue(DataGridColumn column, T value)
        {
            Column = column;
            Value = value;
        }

        public DataGridColumn Column { get; }

        public T Value { get; }
    }

    public class DataGridSortChangedEventArgs : EventArgs
    {
        public DataGridSortChangedEventArgs(List<DataGridColumnValue<DataGridSortDirection>> oldSortedColumns, List<DataGridColumnValue<DataGridSortDirection>> newSortedColumns)
        {
            OldSortedColumns = oldSortedColumns;
            NewSortedColumns = newSortedColumns;
        }

        public List<DataGridColumnValue<DataGridSortDirection>> OldSortedColumns { get; }

        public List<DataGridColumnValue<DataGridSortDirection>> NewSortedColumns { get; }
    }
}
