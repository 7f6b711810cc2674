/*
 * Read-only checkbox column that mirrors the grid's selection and lets a header checkbox select or
 * clear every row. The grid calls SetSelected with item indexes, and the column checks the
 * matching realized rows in Columns[0], records their items, syncs the header and scrolls to the
 * first checked row. Checking or unchecking the header instead raises SelectionChanged with all or
 * no row indexes, which the grid turns into SelectedItems. The _updateRunning flag keeps header
 * changes made in code from raising that event.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Cyravex.Base.Ui.Controls
{
    internal class DataGridMultiSelectionColumn : DataGridColumn
    {
        #region Constructors

        internal DataGridMultiSelectionColumn(DataGrid dataGrid)
        {
            _dataGrid = dataGrid;
            _headerCheckBox = new CheckBox { IsThreeState = false };
            IsReadOnly = true;
            SetHeader();
        }

        #endregion

        #region EventHandling

        public event EventHandler<SelectedColumnsEventArgs> SelectionChanged;

        #endregion

        #region Methods

        /// <summary>
        /// Cell checkboxes take no focus or mouse input; their state comes only from SetSelected
        /// and _selectedItems.
        /// </summary>
        private CheckBox CreateOrGetCheckBoxInternal()
        {
            return new CheckBox
            {
                IsThreeState = false,
                IsHitTestVisible = false,
                HorizontalAlignment = HorizontalAlignment.Center,
                Focusable = false
            };
        }

        protected override FrameworkElement GenerateEditingElement(DataGridCell cell, object dataItem)
        {
            return CreateOrGetCheckBoxInternal();
        }

        /// <summary>
        /// Cells created after SetSelected, such as rows realized later, take their checked state
        /// from _selectedItems.
        /// </summary>
        protected override FrameworkElement GenerateElement(DataGridCell cell, object dataItem)
        {
            var checkBox = CreateOrGetCheckBoxInternal();
            checkBox.IsChecked = dataItem != null && _selectedItems.Contains(dataItem);
            return checkBox;
        }

        /// <summary>
        /// Lazily walks every item, realizing its row if needed, and yields only items whose row
        /// and Columns[0] checkbox are found.
        /// </summary>
        private IEnumerable<DataGridItemRow> GetRows()
        {
            var column = _dataGrid.Columns[0];
            var items = _dataGrid.Items;
            foreach (var item in items)
            {
                var row = TryFindRow(item, column);
                if (row == null)
                    continue;
                if (!(column.GetCellContent(row) is CheckBox checkBox))
                    continue;

                yield return new DataGridItemRow(checkBox, item);
            }
        }

        /// <summary>
        /// An empty selection always fits; otherwise the largest index must be below the row count.
        /// Example: 3 rows with {0, 2} passes, {0, 3} fails.
        /// </summary>
        private static bool IsSelectionInRange(IReadOnlyCollection<DataGridItemRow> rows,
            IReadOnlyCollection<int> selectedIndexes)
        {
            if (selectedIndexes.Count == 0)
                return true;
            return selectedIndexes.Max() < rows.Count;
        }

        public override object OnCopyingCellClipboardContent(object item)
        {
            return null;
        }

        private void OnHeaderChecked(object sender, RoutedEventArgs e)
        {
            if (_updateRunning)
                return;

            var rows = GetRows();
            // Example: 4 rows found gives indexes {0, 1, 2, 3}.
            var selectedIndexes = Enumerable.Range(0, rows.Count()).ToArray();
            SelectionChanged?.Invoke(this, new SelectedColumnsEventArgs(_dataGrid, selectedIndexes));
        }

        private void OnHeaderUnchecked(object sender, RoutedEventArgs e)
        {
            if (_updateRunning)
                return;

            SelectionChanged?.Invoke(this, new SelectedColumnsEventArgs(_dataGrid, new int[] { }));
        }

        public override void OnPastingCellClipboardContent(object item, object cellContent)
        {
        }

        /// <summary>
        /// All rows checked checks the header, any unchecked row clears it; the flag keeps the
        /// header's handlers from turning this sync into a select-all or clear-all.
        /// </summary>
        private void ResetHeaderCheckBox()
        {
            var rows = GetRows().ToList();

            if (rows.All(i => (i.CheckBox.IsChecked ?? false)))
            {
                _updateRunning = true;
                _headerCheckBox.IsChecked = true;
                _updateRunning = false;
            }
            if (rows.Any(i => i.CheckBox.IsChecked == false))
            {
                _updateRunning = true;
                _headerCheckBox.IsChecked = false;
                _updateRunning = false;
            }
        }

        private void ScrollToFirstSelection(IEnumerable<DataGridItemRow> selections)
        {
            var selection = selections.FirstOrDefault(s => (s.CheckBox.IsChecked ?? false));
            if (selection != null)
            {
                _dataGrid.ScrollIntoView(selection.Item, _dataGrid.Columns[0]);
            }
        }

        private void SetHeader()
        {
            _headerCheckBox.Checked += OnHeaderChecked;
            _headerCheckBox.Unchecked += OnHeaderUnchecked;

            Header = new DataGridColumnHeader { Content = _headerCheckBox };
        }

        /// <summary>
        /// Leaves everything unchanged when no rows are found or an index is out of range;
        /// otherwise clears all checkboxes and recorded items first, so deselected rows end
        /// unchecked.
        /// </summary>
        public void SetSelected(int[] selectedItemIndexes)
        {
            var rows = GetRows().ToList();
            if (!rows.Any())
                return;

            if (!IsSelectionInRange(rows, selectedItemIndexes))
                return;

            _selectedItems.Clear();
            foreach (var item in rows)
            {
                item.CheckBox.IsChecked = false;
            }

            foreach (var index in selectedItemIndexes.Where(i => i >= 0))
            {
                rows[index].CheckBox.IsChecked = true;
                if (rows[index].Item != null)
                    _selectedItems.Add(rows[index].Item);
            }

            ResetHeaderCheckBox();
            ScrollToFirstSelection(rows);
        }

        private DataGridRow TryFindRow(object item, DataGridColumn column)
        {
            var row = _dataGrid.ItemContainerGenerator.ContainerFromItem(item) as DataGridRow;
            if (row != null)
                return row;
            // Since rows are unloaded when scrolled out of view
            // they do not exist in ItemContainerGenerator.
            // To fix this, we scroll the item into view.
            // This may cause other items to be loaded, but does the job.
            if (!DesignerProperties.GetIsInDesignMode(this))
                _dataGrid.ScrollIntoView(item, column);
            row = _dataGrid.ItemContainerGenerator.ContainerFromItem(item) as DataGridRow;
            return row;
        }

        public void Unload()
        {
            _headerCheckBox.Checked -= OnHeaderChecked;
            _headerCheckBox.Unchecked -= OnHeaderUnchecked;
        }

        #endregion

        /// <summary>
        /// Items checked by the last SetSelected, read by GenerateElement.
        /// </summary>
        private readonly DataGrid _dataGrid;
        private readonly CheckBox _headerCheckBox;
        private readonly HashSet<object> _selectedItems = new HashSet<object>();
        private bool _updateRunning;
    }
}
