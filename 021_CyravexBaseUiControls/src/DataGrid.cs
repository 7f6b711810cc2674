/*
 * Extends the WPF DataGrid with an optional checkbox column for multi-selection and a template
 * toolbar of add, remove, move-up and move-down buttons. Each toolbar button gets a
 * DelegateCommand. Its action and predicate forward to the matching bindable ICommand, passing
 * SelectedItems as the parameter (add passes null). When GridStyle is Checkbox, a
 * DataGridMultiSelectionColumn is inserted at column 0 on load or on a style change. Its
 * SelectionChanged event rewrites SelectedItems, and every selection or item change flows back
 * through UpdateSelection, which pushes the selected indexes into the column and refreshes the
 * buttons. Toolbar visibility follows ToolBarActions once the template is applied.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Cyravex.Base.Ui.Mvvm;

namespace Cyravex.Base.Ui.Controls
{
    /// <summary>
    /// The parts are looked up by name in OnApplyTemplate, and SetToolBar then sets Visibility on
    /// the panel and all four buttons directly, so a template for this control is expected to
    /// supply each of them.
    /// </summary>
    [TemplatePart(Name = "PART_Add", Type = typeof(Button))]
    [TemplatePart(Name = "PART_MoveDown", Type = typeof(Button))]
    [TemplatePart(Name = "PART_MoveUp", Type = typeof(Button))]
    [TemplatePart(Name = "PART_Remove", Type = typeof(Button))]
    [TemplatePart(Name = "PART_ToolBarPanel", Type = typeof(StackPanel))]
    public class DataGrid : System.Windows.Controls.DataGrid
    {
        #region Constructors

        /// <summary>
        /// Each registration carries the callback that keeps the grid in step: GridStyle rebuilds
        /// the checkbox column, each command property moves its CanExecuteChanged subscription, and
        /// ToolBarActions re-applies button visibility.
        /// </summary>
        static DataGrid()
        {
            DataGridStyleProperty =
                DependencyProperty.Register("GridStyle", typeof(DataGridStyle), typeof(DataGrid),
                    new PropertyMetadata(DataGridStyle.Normal, OnGridStyleChanged));
            AddCommandProperty =
                DependencyProperty.Register("AddCommand", typeof(ICommand), typeof(DataGrid),
                    new PropertyMetadata(null, OnAddCommandChanged));
            RemoveCommandProperty =
                DependencyProperty.Register("RemoveCommand", typeof(ICommand), typeof(DataGrid),
                    new PropertyMetadata(null, OnRemoveCommandChanged));
            MoveDownCommandProperty =
                DependencyProperty.Register("MoveDownCommand", typeof(ICommand), typeof(DataGrid),
                    new PropertyMetadata(null, OnMoveDownCommandChanged));
            MoveUpCommandProperty =
                DependencyProperty.Register("MoveUpCommand", typeof(ICommand), typeof(DataGrid),
                    new PropertyMetadata(null, OnMoveUpCommandChanged));
            ToolBarActionsProperty =
                DependencyProperty.Register("ToolBarActions", typeof(DataGridToolBarAction), typeof(DataGrid),
                    new PropertyMetadata(DataGridToolBarAction.None, OnToolBarActionsChanged));

            // Makes WPF look up a default style keyed to this type instead of the base DataGrid
            // style.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(DataGrid), new FrameworkPropertyMetadata(typeof(DataGrid)));
        }

        /// <summary>
        /// Loaded applies GridStyle and Unloaded removes the checkbox column, so a grid that is
        /// unloaded and loaded again gets a fresh column.
        /// </summary>
        public DataGrid()
        {
            Loaded += OnLoaded;
            Unloaded += OnUnloaded;
        }

        #endregion

        #region Properties

        public ICommand AddCommand
        {
            get { return (ICommand)GetValue(AddCommandProperty); }
            set { SetValue(AddCommandProperty, value); }
        }

        /// <summary>
        /// Registered under the name GridStyle, which is the name XAML and bindings use.
        /// </summary>
        public static readonly DependencyProperty DataGridStyleProperty;

        public static readonly DependencyProperty AddCommandProperty;

        public DataGridStyle GridStyle
        {
            get { return (DataGridStyle)GetValue(DataGridStyleProperty); }
            set { SetValue(DataGridStyleProperty, value); }
        }

        public static readonly DependencyProperty MoveDownCommandProperty;

        public static readonly DependencyProperty MoveUpCommandProperty;

        public static readonly DependencyProperty RemoveCommandProperty;

        public static readonly DependencyProperty ToolBarActionsProperty;

        #endregion

        #region Methods

        public ICommand MoveDownCommand
        {
            get { return (ICommand)GetValue(MoveDownCommandProperty); }
            set { SetValue(MoveDownCommandProperty, value); }
        }

        public ICommand MoveUpCommand
        {
            get { return (ICommand)GetValue(MoveUpCommandProperty); }
            set { SetValue(MoveUpCommandProperty, value); }
        }

        public ICommand RemoveCommand
        {
            get { return (ICommand)GetValue(RemoveCommandProperty); }
            set { SetValue(RemoveCommandProperty, value); }
        }

        /// <summary>Gets or sets the actions displayed on the grids toolbar, next to the selection dependent toolbar.</summary>
        /// <value>the actions on the toolbar.</value>
        public DataGridToolBarAction ToolBarActions
        {
            get { return (DataGridToolBarAction)GetValue(ToolBarActionsProperty); }
            set { SetValue(ToolBarActionsProperty, value); }
        }

        /// <summary>
        /// Add carries no selection context: AddCommand runs with a null parameter, and nothing
        /// happens when none is bound.
        /// </summary>
        private void AddNewItem()
        {
            AddCommand?.Execute(null);
        }

        private bool CanAddNewItem()
        {
            return AddCommand != null && AddCommand.CanExecute(null);
        }

        /// <summary>
        /// Enabled only when something is selected, the item view can sort, a bound MoveDownCommand
        /// (if any) accepts SelectedItems, and no selected item is already last.
        /// </summary>
        private bool CanSelectedItemsMoveDown()
        {
            var selectedItems = SelectedItems.OfType<object>().ToList();
            if (!selectedItems.Any())
            {
                return false;
            }

            if (!Items.CanSort)
            {
                return false;
            }

            if (MoveDownCommand != null)
            {
                if (!MoveDownCommand.CanExecute(SelectedItems))
                {
                    return false;
                }
            }
            // Example: with 5 items and selected indexes 1 and 4, index 4 equals Count - 1, so the
            // button is disabled; selecting 1 and 3 enables it.
            return !selectedItems.Any(selected => Items.IndexOf(selected) == Items.Count - 1);
        }

        private bool CanSelectedItemsMoveUp()
        {
            var selectedItems = SelectedItems.OfType<object>().ToList();
            if (!selectedItems.Any())
            {
                return false;
            }
            if (!Items.CanSort)
            {
                return false;
            }

            if (MoveUpCommand != null)
            {
                if (!MoveUpCommand.CanExecute(SelectedItems))
                {
                    return false;
                }
            }
            // Mirror of move-down: disabled as soon as any selected item sits at index 0.
            return !selectedItems.Any(selected => Items.IndexOf(selected) == 0);
        }

        /// <summary>
        /// Returns false unless the runtime SelectedItems collection also implements
        /// IList&lt;object&gt; and holds an item; then a bound RemoveCommand decides, and without
        /// one the button is enabled.
        /// </summary>
        private bool CanSelectedItemsRemove()
        {
            if (!(SelectedItems is IList<object> selectedItems))
            {
                return false;
            }
            if (!selectedItems.Any())
            {
                return false;
            }
            if (RemoveCommand != null)
            {
                return RemoveCommand.CanExecute(SelectedItems);
            }
            return true;
        }

        /// <summary>
        /// Detaches the column's header handlers and the grid's selection handler before removing
        /// it, so a removed column raises nothing into the grid. Does nothing when no checkbox
        /// column exists.
        /// </summary>
        private static void DeleteMultiSelectionColumn(DataGrid dataGrid)
        {
            var multiSelectionColumn = GetMultiSelectionColumn(dataGrid);
            if (multiSelectionColumn is null)
                return;
            multiSelectionColumn.Unload();
            multiSelectionColumn.SelectionChanged -= OnMultiSelectionChanged;
            dataGrid.Columns.Remove(multiSelectionColumn);
        }

        /// <summary>
        /// SetGridStyle deletes before it inserts, so these paths keep at most one such column.
        /// </summary>
        private static DataGridMultiSelectionColumn GetMultiSelectionColumn(DataGrid dataGrid)
        {
            return dataGrid.Columns.FirstOrDefault(c => c is DataGridMultiSelectionColumn) as
                DataGridMultiSelectionColumn;
        }

        /// <summary>
        /// Inserted at index 0 because DataGridMultiSelectionColumn reads its checkboxes from
        /// Columns[0].
        /// </summary>
        private static void InsertMultiSelectionColumn(DataGrid dataGrid)
        {
            var multiSelectionColumn = new DataGridMultiSelectionColumn(dataGrid);
            multiSelectionColumn.SelectionChanged += OnMultiSelectionChanged;
            dataGrid.Columns.Insert(0, multiSelectionColumn);
        }

        /// <summary>
        /// Forwards the bound command's notification to the Add button so it re-queries
        /// CanAddNewItem.
        /// </summary>
        private void OnAddCanExecuteChanged(object sender, EventArgs e)
        {
            UpdateCanExecute(_add);
        }

        private static void OnAddCommandChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((DataGrid)d).UpdateAddCommandEvents(e.OldValue as ICommand, e.NewValue as ICommand);
        }

        /// <summary>
        /// Each button found gets a DelegateCommand wrapping the grid's private execute and
        /// can-execute methods, so the buttons work whether or not the matching ICommand properties
        /// are bound yet.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            _add = Template.FindName("PART_Add", this) as Button;
            if (_add != null)
            {
                _add.Command = new DelegateCommand(AddNewItem, CanAddNewItem);
            }
            _moveDown = Template.FindName("PART_MoveDown", this) as Button;
            if (_moveDown != null)
            {
                _moveDown.Command = new DelegateCommand(SelectedItemsMoveDown, CanSelectedItemsMoveDown);
            }
            _moveUp = Template.FindName("PART_MoveUp", this) as Button;
            if (_moveUp != null)
            {
                _moveUp.Command = new DelegateCommand(SelectedItemsMoveUp, CanSelectedItemsMoveUp);
            }
            _remove = Template.FindName("PART_Remove", this) as Button;
            if (_remove != null)
            {
                _remove.Command = new DelegateCommand(SelectedItemsRemove, CanSelectedItemsRemove);
            }
            // Until this field is set, OnToolBarActionsChanged skips SetToolBar, so a
            // ToolBarActions value set earlier is applied by the call below.
            _toolBarPanel = Template.FindName("PART_ToolBarPanel", this) as StackPanel;
            SetToolBar(this);
        }

        private static void OnGridStyleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            SetGridStyle((DataGrid)d);
        }

        /// <summary>
        /// Adding, removing or reordering items shifts item indexes, so the checkbox column and the
        /// move buttons are recomputed.
        /// </summary>
        protected override void OnItemsChanged(System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            base.OnItemsChanged(e);
            UpdateSelection();
        }

        /// <summary>
        /// Runs on every load, rebuilding the checkbox column that an earlier unload removed.
        /// </summary>
        private static void OnLoaded(object sender, RoutedEventArgs e)
        {
            SetGridStyle((DataGrid)sender);
        }

        private void OnMoveDownCanExecuteChanged(object sender, EventArgs e)
        {
            UpdateCanExecute(_moveDown);
        }

        private static void OnMoveDownCommandChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((DataGrid)d).UpdateMoveDownCommandEvents(e.OldValue as ICommand, e.NewValue as ICommand);
        }

        private void OnMoveUpCanExecuteChanged(object sender, EventArgs e)
        {
            UpdateCanExecute(_moveUp);
        }

        private static void OnMoveUpCommandChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((DataGrid)d).UpdateMoveUpCommandEvents(e.OldValue as ICommand, e.NewValue as ICommand);
        }

        /// <summary>
        /// Rebuilds SelectedItems from the indexes chosen in the checkbox column. Example: indices
        /// {0, 2} on items [a, b, c] selects a and c.
        /// </summary>
        private static void OnMultiSelectionChanged(object sender, SelectedColumnsEventArgs e)
        {
            var dataGrid = e.DataGrid;
            // Wraps the changes in one Begin/EndUpdateSelectedItems batch so the selection change
            // is reported once; an already open batch is reused, and only a batch opened here is
            // closed in the finally block.
            var isUpdateRunning = dataGrid.IsUpdatingSelectedItems;
            if (!isUpdateRunning)
                dataGrid.BeginUpdateSelectedItems();

            try
            {
                dataGrid.SelectedItems.Clear();

                foreach (var selectedItemIndex in e.SelectedIndices)
                {
                    var item = dataGrid.Items[selectedItemIndex];
                    dataGrid.SelectedItems.Add(item);
                }
            }
            finally
            {
                if (!isUpdateRunning)
                    dataGrid.EndUpdateSelectedItems();
            }
        }

        private void OnRemoveCanExecuteChanged(object sender, EventArgs e)
        {
            UpdateCanExecute(_remove);
        }

        private static void OnRemoveCommandChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((DataGrid)d).UpdateRemoveCommandEvents(e.OldValue as ICommand, e.NewValue as ICommand);
        }

        /// <summary>
        /// Every selection change, including one made by OnMultiSelectionChanged, ends here and
        /// updates the checkbox column and toolbar buttons.
        /// </summary>
        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            UpdateSelection();
        }

        /// <summary>
        /// Before the template is applied there is no panel; OnApplyTemplate then applies the
        /// current value itself.
        /// </summary>
        private static void OnToolBarActionsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var dataGrid = (DataGrid)d;
            if (dataGrid._toolBarPanel == null)
                return;

            SetToolBar(dataGrid);
        }

        private static void OnUnloaded(object sender, RoutedEventArgs e)
        {
            DeleteMultiSelectionColumn((DataGrid)sender);
        }

        /// <summary>
        /// Move and remove hand the live SelectedItems to the bound command; the grid neither
        /// reorders nor deletes items itself.
        /// </summary>
        private void SelectedItemsMoveDown()
        {
            MoveDownCommand?.Execute(SelectedItems);
        }

        private void SelectedItemsMoveUp()
        {
            MoveUpCommand?.Execute(SelectedItems);
        }

        private void SelectedItemsRemove()
        {
            RemoveCommand?.Execute(SelectedItems);
        }

        /// <summary>
        /// Checkbox deletes any existing column before inserting a new one, so running this from
        /// both Loaded and the property callback does not duplicate it. Unlisted values leave the
        /// columns unchanged.
        /// </summary>
        private static void SetGridStyle(DataGrid dataGrid)
        {
            switch (dataGrid.GridStyle)
            {
                case DataGridStyle.Normal:
                {
                    DeleteMultiSelectionColumn(dataGrid);
                    break;
                }
                case DataGridStyle.Checkbox:
                {
                    DeleteMultiSelectionColumn(dataGrid);
                    InsertMultiSelectionColumn(dataGrid);
                    break;
                }
            }
        }

        /// <summary>
        /// Hides all four buttons, then reveals those named by ToolBarActions; None collapses the
        /// whole panel. Example: AddRemove shows Add and Remove while both move buttons stay
        /// collapsed.
        /// </summary>
        private static void SetToolBar(DataGrid dataGrid)
        {
            dataGrid._toolBarPanel.Visibility = Visibility.Visible;
            dataGrid._add.Visibility = Visibility.Collapsed;
            dataGrid._remove.Visibility = Visibility.Collapsed;
            dataGrid._moveDown.Visibility = Visibility.Collapsed;
            dataGrid._moveUp.Visibility = Visibility.Collapsed;

            switch (dataGrid.ToolBarActions)
            {
                case DataGridToolBarAction.None:
                    dataGrid._toolBarPanel.Visibility = Visibility.Collapsed;
                    break;

                case DataGridToolBarAction.Add:
                    dataGrid._add.Visibility = Visibility.Visible;
                    break;

                case DataGridToolBarAction.AddRemove:
                    dataGrid._add.Visibility = Visibility.Visible;
                    dataGrid._remove.Visibility = Visibility.Visible;
                    break;

                case DataGridToolBarAction.AddRemoveMove:
                    dataGrid._add.Visibility = Visibility.Visible;
                    dataGrid._remove.Visibility = Visibility.Visible;
                    dataGrid._moveDown.Visibility = Visibility.Visible;
                    dataGrid._moveUp.Visibility = Visibility.Visible;
                    break;

                case DataGridToolBarAction.Remove:
                    dataGrid._remove.Visibility = Visibility.Visible;
                    break;

                case DataGridToolBarAction.RemoveMove:
                    dataGrid._remove.Visibility = Visibility.Visible;
                    dataGrid._moveDown.Visibility = Visibility.Visible;
                    dataGrid._moveUp.Visibility = Visibility.Visible;
                    break;

                case DataGridToolBarAction.Move:
                    dataGrid._moveDown.Visibility = Visibility.Visible;
                    dataGrid._moveUp.Visibility = Visibility.Visible;
                    break;
            }
        }

        /// <summary>
        /// Removing the handler from the new command before adding it keeps a command that is set
        /// again from getting it twice; the final refresh picks up the new command's CanExecute.
        /// </summary>
        private void UpdateAddCommandEvents(ICommand oldCommand, ICommand newCommand)
        {
            if (oldCommand != null)
            {
                oldCommand.CanExecuteChanged -= OnAddCanExecuteChanged;
            }
            if (newCommand != null)
            {
                newCommand.CanExecuteChanged -= OnAddCanExecuteChanged;
                newCommand.CanExecuteChanged += OnAddCanExecuteChanged;
            }
            UpdateCanExecute(_add);
        }

        /// <summary>
        /// Does nothing before the template supplies the button or when its Command is not a
        /// DelegateCommand. Otherwise it calls RaiseCanExecuteChanged, which is how command and
        /// selection changes reach the toolbar.
        /// </summary>
        private static void UpdateCanExecute(Button button)
        {
            if (button == null)
                return;

            ((button.Command as DelegateCommand))?.RaiseCanExecuteChanged();
        }

        private void UpdateMoveDownCommandEvents(ICommand oldCommand, ICommand newCommand)
        {
            if (oldCommand != null)
            {
                oldCommand.CanExecuteChanged -= OnMoveDownCanExecuteChanged;
            }
            if (newCommand != null)
            {
                newCommand.CanExecuteChanged -= OnMoveDownCanExecuteChanged;
                newCommand.CanExecuteChanged += OnMoveDownCanExecuteChanged;
            }
            UpdateCanExecute(_moveDown);
        }

        private void UpdateMoveUpCommandEvents(ICommand oldCommand, ICommand newCommand)
        {
            if (oldCommand != null)
            {
                oldCommand.CanExecuteChanged -= OnMoveUpCanExecuteChanged;
            }
            if (newCommand != null)
            {
                newCommand.CanExecuteChanged -= OnMoveUpCanExecuteChanged;
                newCommand.CanExecuteChanged += OnMoveUpCanExecuteChanged;
            }
            UpdateCanExecute(_moveUp);
        }

        private void UpdateRemoveCommandEvents(ICommand oldCommand, ICommand newCommand)
        {
            if (oldCommand != null)
            {
                oldCommand.CanExecuteChanged -= OnRemoveCanExecuteChanged;
            }
            if (newCommand != null)
            {
                newCommand.CanExecuteChanged -= OnRemoveCanExecuteChanged;
                newCommand.CanExecuteChanged += OnRemoveCanExecuteChanged;
            }
            UpdateCanExecute(_remove);
        }

        /// <summary>
        /// IndexOf gives -1 for an item not in Items, and SetSelected skips negative indexes.
        /// Example: items [a, b, c] with b and c selected gives {1, 2}.
        /// </summary>
        private void UpdateSelection()
        {
            var selectedIndexes = SelectedItems
                .OfType<object>()
                .Select(v => Items.IndexOf(v))
                .ToArray();
            // Only a grid with a checkbox column mirrors the selection, but all four buttons are
            // refreshed either way.
            GetMultiSelectionColumn(this)?.SetSelected(selectedIndexes);
            UpdateCanExecute(_add);
            UpdateCanExecute(_moveDown);
            UpdateCanExecute(_moveUp);
            UpdateCanExecute(_remove);
        }
        /// <summary>
        /// Each part stays null until the template supplies one with the matching name and type.
        /// </summary>
        private Button _add;
        private Button _moveDown;
        private Button _moveUp;
        private Button _remove;
        private StackPanel _toolBarPanel;

        #endregion
    }
}
