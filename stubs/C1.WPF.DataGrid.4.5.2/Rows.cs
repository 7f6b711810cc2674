// Stand-in for ComponentOne's C1.WPF.DataGrid row types (DataGridRow, DataGridGroupRow, DataGridRowCollection,
// row presenters, group toggle button), written from their callers: a row stands for one data item; a group row
// holds the rows of its group and shows or hides them (GroupRowsVisibility, with a change event).
using System.Collections;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using C1.WPF;

namespace C1.WPF.DataGrid
{
    public class DataGridRow : DependencyObject
    {
        public DataGridRow(C1DataGrid dataGrid, object dataItem)
        {
            DataGrid = dataGrid;
            DataItem = dataItem;
        }

        public C1DataGrid DataGrid { get; }

        public object DataItem { get; }

        public int Index => DataGrid?.Rows.IndexOf(this) ?? -1;

        public DataGridGroupRow ParentGroup { get; internal set; }

        public Visibility Visibility { get; set; }

        /// <summary>Offset of the row from the top of the grid, from its presenter when one is shown.</summary>
        public double VerticalOffset => Presenter != null && DataGrid != null && Presenter.IsDescendantOf(DataGrid)
            ? Presenter.TranslatePoint(default, DataGrid).Y
            : 0;

        public DataGridRowPresenter Presenter { get; internal set; }

        /// <summary>Renews what the row's presenter shows of its item.</summary>
        public virtual void Refresh(bool data, bool layout, bool state)
        {
            // The three flags are ignored. Whenever a presenter is set, its DataContext is reset
            // to the item and its measure invalidated, while ComponentOne's grid uses the flags to
            // choose what it renews.
            if (Presenter != null)
            {
                Presenter.DataContext = null;
                Presenter.DataContext = DataItem;
                Presenter.InvalidateMeasure();
            }
        }
    }

    public class DataGridGroupRow : DataGridRow
    {
        private Visibility _groupRowsVisibility = Visibility.Visible;

        public DataGridGroupRow(C1DataGrid dataGrid, object dataItem, IEnumerable<DataGridRow> rows)
            : base(dataGrid, dataItem)
        {
            Rows = rows.ToList();
            foreach (var row in Rows)
            {
                row.ParentGroup = this;
            }
        }

        public event EventHandler<PropertyChangedEventArgs<Visibility>> GroupRowsVisibilityChanged;

        public IList<DataGridRow> Rows { get; }

        public new DataGridGroupRowPresenter Presenter => base.Presenter as DataGridGroupRowPresenter;

        public Visibility GroupRowsVisibility
        {
            get => _groupRowsVisibility;
            set
            {
                if (_groupRowsVisibility == value)
                {
                    return;
                }
                var old = _groupRowsVisibility;
                _groupRowsVisibility = value;
                foreach (var row in Rows)
                {
                    row.Visibility = value;
                }
                GroupRowsVisibilityChanged?.Invoke(this, new PropertyChangedEventArgs<Visibility> { OldValue = old, NewValue = value });
            }
        }
    }

    public class DataGridRowCollection : IEnumerable<DataGridRow>, INotifyCollectionChanged
    {
        private List<DataGridRow> _rows = new List<DataGridRow>();

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        public int Count => _rows.Count;

        public DataGridRow this[int index] => _rows[index];

        /// <summary>The row of a data item, or null.</summary>
        public DataGridRow this[object item] => _rows.FirstOrDefault(r => Equals(r.DataItem, item));

        public int IndexOf(DataGridRow row) => _rows.IndexOf(row);

        public void ExpandAll() => SetGroups(Visibility.Visible);

        public void CollapseAll() => SetGroups(Visibility.Collapsed);

        internal void Reset(List<DataGridRow> rows)
        {
            _rows = rows;
            CollectionChanged?.Invoke(this, new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        private void SetGroups(Visibility visibility)
        {
            foreach (var group in _rows.OfType<DataGridGroupRow>())
            {
                group.GroupRowsVisibility = visibility;
            }
        }

        public IEnumerator<DataGridRow> GetEnumerator() => _rows.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>Shows one row; setting Row links the row to it.</summary>
    public class DataGridRowPresenter : ContentControl
    {
        private DataGridRow _row;

        public DataGridRow Row
        {
            get => _row;
            set
            {
                _row = value;
                if (value != null)
                {
                    value.Presenter = this;
                    DataContext = value.DataItem;
                }
            }
        }
    }

    public class DataGridGroupRowPresenter : DataGridRowPresenter
    {
    }

    public class DataGridToggleGroupButton : ToggleButton
    {
    }
}
