/*
 * A ListView-based table control where each list item is a column (its data context carries an
 * Index) and each row is the set of cells that share one TabIndex. The template supplies a column
 * header list, a row header scroller and a content scroller; scroll handlers keep their offsets in
 * step, and header selection is mirrored onto the table. Cut, copy and paste commands and focus,
 * key and drop events are passed on to the DataContext through the ISizer* composition interfaces.
 * PreviewKeyDown on the items presenter turns Tab, Enter and the arrow keys into cell-to-cell
 * moves: it gathers the eligible cells from the visual tree, finds the current row and column, and
 * picks a target through the TryGetSelectedCellsBy* helpers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

using Desktop.Common.UI.Controls.TranslatedText;
using Desktop.Common.UI.Extensions;

using Microsoft.Practices.Prism.Commands;

namespace Desktop.Common.UI.Controls.SizerTable
{
    /// <summary>
    /// Template part names looked up here: ColumnHeaderListView, PART_SizerTableItemsPresenter,
    /// PART_ContentScrollViewer, RowScrollViewer and ColumnHeaderScrollView. OnApplyTemplate
    /// subscribes to the items presenter and the content scroll viewer without checking for null,
    /// so the template must provide both of them.
    /// </summary>
    public class SizerTable : ListView
    {
        /// <summary>
        /// Keyboard navigation ignores any focused control whose TabIndex is above this value (see
        /// CheckInputs), and the key then keeps its default behaviour.
        /// </summary>
        private const int MAXIMUM_TABINDEX = 200000;

        public static readonly DependencyProperty ColumnHeaderTemplateProperty =
            DependencyProperty.Register("ColumnHeaderTemplate", typeof(DataTemplate), typeof(SizerTable), new PropertyMetadata(null));

        public static readonly DependencyProperty RowHeaderTemplateProperty =
            DependencyProperty.Register("RowHeaderTemplate", typeof(DataTemplate), typeof(SizerTable), new PropertyMetadata(null));

        public static readonly DependencyProperty RowHeaderHeaderProperty =
            DependencyProperty.Register("RowHeaderHeader", typeof(DataTemplate), typeof(SizerTable), new PropertyMetadata(null));

        public static readonly DependencyProperty ColumnHeaderTopVisibilityProperty =
            DependencyProperty.Register("ColumnHeaderTopVisibility", typeof(Visibility), typeof(SizerTable), new PropertyMetadata(Visibility.Collapsed));

        public static readonly DependencyProperty AdditionalInputsVisibilityProperty =
            DependencyProperty.Register("AdditionalInputsVisibility", typeof(Visibility), typeof(SizerTable), new PropertyMetadata(Visibility.Collapsed));

        public static readonly DependencyProperty ColumnHeaderItemSourceProperty =
            DependencyProperty.Register("ColumnHeaderItemSource", typeof(IEnumerable), typeof(SizerTable), new PropertyMetadata(null));

        public static readonly DependencyProperty IsItemsSelectableProperty =
            DependencyProperty.Register("IsItemsSelectable", typeof(bool), typeof(SizerTable), new PropertyMetadata(false));

        public static readonly DependencyProperty IsVerticalProperty =
            DependencyProperty.Register("IsVertical", typeof(bool), typeof(SizerTable), new PropertyMetadata(false));

        public static readonly DependencyProperty IsContinuousFocusProperty =
            DependencyProperty.Register("IsContinuousFocus", typeof(bool), typeof(SizerTable), new PropertyMetadata(false));

        /// <summary>
        /// The change callback pushes new values straight to the header context menu.
        /// OnApplyTemplate copies the current value as well, which covers values set before the
        /// template existed.
        /// </summary>
        public static readonly DependencyProperty CopyPasteContextMenuVisibilityProperty =
            DependencyProperty.Register("CopyPasteContextMenuVisibility", typeof(Visibility), typeof(SizerTable), new PropertyMetadata(Visibility.Visible, CopyPasteContextVisibilityChange));

        /// <summary>
        /// Set by IsEditingMode on each key press that comes from a TextBox. When true, arrow keys
        /// move the caret inside the text box instead of moving focus to another cell.
        /// </summary>
        private bool _isEditing;
        /// <summary>
        /// Null until the first cut or copy in this control. After that it is true after a cut and
        /// false after a copy, and it is handed to the composition's Paste.
        /// </summary>
        private bool? _wasCut;

        public DataTemplate ColumnHeaderTemplate
        {
            get => (DataTemplate)GetValue(ColumnHeaderTemplateProperty);
            set => SetValue(ColumnHeaderTemplateProperty, value);
        }

        public DataTemplate RowHeaderTemplate
        {
            get => (DataTemplate)GetValue(RowHeaderTemplateProperty);
            set => SetValue(RowHeaderTemplateProperty, value);
        }

        public DataTemplate RowHeaderHeader
        {
            get => (DataTemplate)GetValue(RowHeaderHeaderProperty);
            set => SetValue(RowHeaderHeaderProperty, value);
        }

        public Visibility ColumnHeaderTopVisibility
        {
            get => (Visibility)GetValue(ColumnHeaderTopVisibilityProperty);
            set => SetValue(ColumnHeaderTopVisibilityProperty, value);
        }

        public Visibility AdditionalInputsVisibility
        {
            get => (Visibility)GetValue(AdditionalInputsVisibilityProperty);
            set => SetValue(AdditionalInputsVisibilityProperty, value);
        }

        public IEnumerable ColumnHeaderItemSource
        {
            get => (IEnumerable)GetValue(ColumnHeaderItemSourceProperty);
            set => SetValue(ColumnHeaderItemSourceProperty, value);
        }

        public bool IsItemsSelectable
        {
            get => (bool)GetValue(IsItemsSelectableProperty);
            set => SetValue(IsItemsSelectableProperty, value);
        }

        public bool IsVertical
        {
            get => (bool)GetValue(IsVerticalProperty);
            set => SetValue(IsVerticalProperty, value);
        }

        public bool IsContinuousFocus
        {
            get => (bool)GetValue(IsContinuousFocusProperty);
            set => SetValue(IsContinuousFocusProperty, value);
        }

        public Visibility CopyPasteContextMenuVisibility
        {
            get => (Visibility)GetValue(CopyPasteContextMenuVisibilityProperty);
            set => SetValue(CopyPasteContextMenuVisibilityProperty, value);
        }

        /// <summary>
        /// Before the template is applied, GetTemplateChild returns null and nothing happens here.
        /// If the new value is null or is not a Visibility, the menu is collapsed.
        /// </summary>
        private static void CopyPasteContextVisibilityChange(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is SizerTable sizerTable)
            {
                if (sizerTable.GetTemplateChild("ColumnHeaderListView") is ListView columnHeaderListView && columnHeaderListView.ContextMenu != null)
                {
                    var value = Visibility.Collapsed;
                    if (e.NewValue != null &&
                        e.NewValue is Visibility)
                    {
                        value = (Visibility)e.NewValue;
                    }
                    columnHeaderListView.ContextMenu.Visibility = value;
                }
            }
        }
        public DelegateCommand<int?> CutCommand { get; }

        public DelegateCommand<int?> PasteCommand { get; }

        public DelegateCommand<int?> CopyCommand { get; }

        /// <summary>
        /// Overriding the default style key makes WPF look up a default style for SizerTable
        /// instead of inheriting ListView's look.
        /// </summary>
        static SizerTable()
        {
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(SizerTable), new FrameworkPropertyMetadata(typeof(SizerTable)));
        }

        /// <summary>
        /// The commands' can-execute state depends on the selected header and on the DataContext,
        /// and neither notifies the commands. The DataContextChanged handler, the context menu's
        /// Opened handler and the copy and cut handlers therefore raise CanExecuteChanged
        /// themselves.
        /// </summary>
        public SizerTable()
        {
            CutCommand = new DelegateCommand<int?>(OnCut, OnCutCopyCanExecute);
            CopyCommand = new DelegateCommand<int?>(OnCopy, OnCutCopyCanExecute);
            PasteCommand = new DelegateCommand<int?>(OnPaste, OnPasteCanExecute);
            DataContextChanged += SizerTable_DataContextChanged;
            Loaded += SizerTable_Loaded;
        }

        /// <summary>
        /// An int command parameter takes priority (a non-null int? arrives boxed as int).
        /// Otherwise the header list's selected index is used, and -1 is returned when nothing is
        /// selected or the template has not been applied yet.
        /// </summary>
        private int GetSelectedIndex(object obj)
        {
            var listview = GetTemplateChild("ColumnHeaderListView") as ListView;
            if (obj != null
                && obj is int)
            {
                return (int)obj;
            }
            return listview?.SelectedIndex ?? -1;
        }

        /// <summary>
        /// A negative index or a DataContext without copy/paste support makes this a no-op.
        /// </summary>
        private void OnPaste(int? obj)
        {
            int selectedItem = GetSelectedIndex(obj);
            if (selectedItem < 0)
            {
                return;
            }
            if (DataContext is not ISizerCopyPasteableComposition sizerComposition)
            {
                return;
            }
            // _wasCut has a value here only because OnPasteCanExecute returns false while it is
            // still null.
            sizerComposition.Paste(selectedItem, _wasCut.Value);
        }

        /// <summary>
        /// Paste is possible only after a cut or copy in this control, and only if the composition
        /// accepts the index. That index can be -1 when nothing is selected.
        /// </summary>
        private bool OnPasteCanExecute(int? obj)
        {
            var selectedItem = GetSelectedIndex(obj);
            if (_wasCut.HasValue)
            {
                if (DataContext is ISizerCopyPasteableComposition sizerComposition)
                {
                    return sizerComposition.CanPaste(selectedItem);
                }
            }

            return false;
        }

        /// <summary>
        /// Records a copy (not a cut) so that a later paste knows the mode, then refreshes the
        /// paste command because its can-execute state may have just changed.
        /// </summary>
        private void OnCopy(int? obj)
        {
            var selectedItem = GetSelectedIndex(obj);
            if (selectedItem < 0)
            {
                return;
            }
            if (DataContext is not ISizerCopyPasteableComposition sizerComposition)
            {
                return;
            }
            _wasCut = false;
            sizerComposition.Copy(selectedItem);
            PasteCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Allows every index below the last item. With 5 items, indexes 0 to 3 pass and index 4
        /// does not. A -1 index also passes, but OnCut and OnCopy then return without doing
        /// anything.
        /// </summary>
        private bool OnCutCopyCanExecute(int? obj)
        {
            return GetSelectedIndex(obj) < Items.Count - 1;
        }

        /// <summary>
        /// Same flow as OnCopy, but it marks the pending paste as coming from a cut.
        /// </summary>
        private void OnCut(int? obj)
        {
            var selectedItem = GetSelectedIndex(obj);
            if (selectedItem < 0)
            {
                return;
            }
            if (DataContext is not ISizerCopyPasteableComposition sizerComposition)
            {
                return;
            }
            _wasCut = true;
            sizerComposition.Cut(selectedItem);
            PasteCommand.RaiseCanExecuteChanged();
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Keyboard, focus and drop handling is hooked on the items presenter, so it only sees
            // events coming from the table cells and not from the headers.
            var itemsPresenter = GetTemplateChild("PART_SizerTableItemsPresenter") as ItemsPresenter;

            itemsPresenter.PreviewKeyDown += SizerTable_PreviewKeyDown;
            itemsPresenter.KeyDown += SizerTable_KeyDown;
            itemsPresenter.LostFocus += ItemsPresenter_LostFocus;
            itemsPresenter.Drop += ItemsPresenter_Drop;
            itemsPresenter.GotFocus += ItemsPresenter_GotFocus;

            // Scrolling of the content viewer drives the header viewers, and its size changes
            // adjust their margins for the scroll bars.
            var PART_ContentScrollView = GetTemplateChild("PART_ContentScrollViewer") as ScrollViewer;
            PART_ContentScrollView.ScrollChanged += ContentScrollView_ScrollChanged;
            PART_ContentScrollView.SizeChanged += ContentScrollView_SizeChanged;
            // The row header viewer is optional. When present, its vertical scrolling is mirrored
            // back into the content viewer.
            var rowScrollViewer = GetTemplateChild("RowScrollViewer") as ScrollViewer;
            if (rowScrollViewer != null)
            {
                rowScrollViewer.ScrollChanged += ContentScrollView_ScrollChanged1;
            }

            var columnHeaderListView = GetTemplateChild("ColumnHeaderListView") as ListView;
            if (columnHeaderListView?.ContextMenu != null)
            {
                columnHeaderListView.ContextMenu.Visibility = CopyPasteContextMenuVisibility;
                // Using the control as the menu's DataContext lets the menu's bindings resolve
                // against this control's Cut, Copy and Paste commands. Opened refreshes their
                // enabled state each time the menu is shown.
                columnHeaderListView.ContextMenu.DataContext = this;
                columnHeaderListView.ContextMenu.Opened += ContextMenu_Opened;
            }

            // IsItemsSelectable is read only here and in Loaded, so changing it later does not add
            // or remove these handlers.
            if (IsItemsSelectable)
            {
                if (columnHeaderListView != null)
                {
                    columnHeaderListView.SelectionChanged += ColumnHeaderListView_SelectionChanged;
                }
                LostFocus += SizerTable_LostFocus;
            }
        }

        /// <summary>
        /// Keeps the header viewers in line with the content area when the content shows scroll
        /// bars. The row headers get a bottom margin equal to the horizontal bar's height, and the
        /// column headers get a right margin equal to the vertical bar's width.
        /// </summary>
        private void ContentScrollView_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (sender is ScrollViewer PART_ContentScrollViewer)
            {
                var rowScrollViewer = GetTemplateChild("RowScrollViewer") as ScrollViewer;
                var columHeaderScrollViewer = GetTemplateChild("ColumnHeaderScrollView") as ScrollViewer;

                if (rowScrollViewer != null)
                {
                    if (PART_ContentScrollViewer.ComputedHorizontalScrollBarVisibility == Visibility.Visible)
                    {
                        rowScrollViewer.Margin = new Thickness(0, 0, 0, SystemParameters.HorizontalScrollBarHeight);
                    }
                    else
                    {
                        rowScrollViewer.Margin = new Thickness(0, 0, 0, 0);
                    }
                    // UpdateLayout applies the new margin at once instead of waiting for the next
                    // layout pass.
                    rowScrollViewer.UpdateLayout();
                }

                if (columHeaderScrollViewer != null)
                {
                    if (PART_ContentScrollViewer.ComputedVerticalScrollBarVisibility == Visibility.Visible)
                    {
                        columHeaderScrollViewer.Margin = new Thickness(0, 0, SystemParameters.VerticalScrollBarWidth, 0);
                    }
                    else
                    {
                        columHeaderScrollViewer.Margin = new Thickness(0, 0, 0, 0);
                    }
                    columHeaderScrollViewer.UpdateLayout();
                }
            }
        }

        /// <summary>
        /// The selected header can change without notifying the commands, so their state is
        /// refreshed just before the menu is shown.
        /// </summary>
        private void ContextMenu_Opened(object sender, RoutedEventArgs e)
        {
            CutCommand.RaiseCanExecuteChanged();
            CopyCommand.RaiseCanExecuteChanged();
            PasteCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Nothing happens before the template is applied. After that, the commands are refreshed
        /// only when the new context supports copy/paste.
        /// </summary>
        private void SizerTable_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (GetTemplateChild("ColumnHeaderListView") is not ListView listView)
            {
                return;
            }
            if (e.NewValue != null
                && e.NewValue is ISizerCopyPasteableComposition)
            {
                CutCommand.RaiseCanExecuteChanged();
                CopyCommand.RaiseCanExecuteChanged();
                PasteCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// With selectable items, any change to the header collection clears the selection (see
        /// HeaderCollectionChanged). The subscription goes to the default collection view of the
        /// header ItemsSource, and GetDefaultView returns null when that source is null.
        /// </summary>
        private void SizerTable_Loaded(object sender, RoutedEventArgs e)
        {
            if (IsItemsSelectable)
            {
                if (GetTemplateChild("ColumnHeaderListView") is not ListView columnHeaderListView)
                {
                    return;
                }
                var dataSource = CollectionViewSource.GetDefaultView(columnHeaderListView?.ItemsSource);
                if (dataSource != null)
                {
                    dataSource.CollectionChanged += HeaderCollectionChanged;
                }
            }
        }

        /// <summary>
        /// After items are added, removed or reordered, the old selected index would point at a
        /// different column, so both lists are cleared.
        /// </summary>
        private void HeaderCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            var columnHeaderListView = GetTemplateChild("ColumnHeaderListView") as ListView;
            SelectedIndex = -1;
            columnHeaderListView.SelectedIndex = -1;
        }

        /// <summary>
        /// LostFocus is a bubbling routed event, so this also runs when focus moves between
        /// elements inside the table. Any selection is then cleared from both lists.
        /// </summary>
        private void SizerTable_LostFocus(object sender, RoutedEventArgs e)
        {
            if (SelectedIndex > -1)
            {
                var columnHeaderListView = GetTemplateChild("ColumnHeaderListView") as ListView;
                SelectedIndex = -1;
                columnHeaderListView.SelectedIndex = -1;
            }
        }

        /// <summary>
        /// Mirrors the header selection onto the table's own SelectedIndex. The column is then
        /// scrolled into view, and the content's horizontal offset is aligned with the header's.
        /// </summary>
        private async void ColumnHeaderListView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var ColumnHeaderListView = GetTemplateChild("ColumnHeaderListView") as ListView;
            // Setting -1 before the header's index forces a real selection change on the table,
            // even when the index is the same as before.
            Dispatcher.Invoke(() =>
            {
                SelectedIndex = -1;
                SelectedIndex = ColumnHeaderListView.SelectedIndex;
            });

            #region BringIntoView
            if (ColumnHeaderListView.SelectedIndex > -1)
            {
                // ContainerFromIndex returns null for columns whose containers were not generated
                // (for example when virtualized). In that case no scrolling is done.
                System.Windows.Controls.ListViewItem audom = this.ItemContainerGenerator.ContainerFromIndex(ColumnHeaderListView.SelectedIndex) as System.Windows.Controls.ListViewItem;
                System.Windows.Controls.ListViewItem header = ColumnHeaderListView.ItemContainerGenerator.ContainerFromIndex(ColumnHeaderListView.SelectedIndex) as System.Windows.Controls.ListViewItem;

                if (audom != null)
                {
                    Rect audomBounds = audom.TransformToAncestor(this).TransformBounds(new Rect(new Point(0, 0), audom.RenderSize));

                    // The column's bounds are turned into table coordinates and intersected with
                    // the table's own area. An empty intersection means the column is fully out of
                    // view, and only then is it brought into view.
                    Rect result = Rect.Intersect(new Rect(new Point(0, 0), this.RenderSize), audomBounds);

                    if (result == Rect.Empty)
                    {
                        Dispatcher.Invoke(() =>
                        {
                            audom.BringIntoView();
                            header?.BringIntoView();
                        });
                    }
                }

                // The short delay lets BringIntoView finish scrolling before the offsets are
                // compared. Both checks below set the content offset to the header's offset, so
                // any difference ends with the content following the header.
                await Task.Delay(25);
                var ColumnHeaderScrollView = GetTemplateChild("ColumnHeaderScrollView") as ScrollViewer;
                var PART_ContentScrollViewer = GetTemplateChild("PART_ContentScrollViewer") as ScrollViewer;
                if (ColumnHeaderScrollView.HorizontalOffset > PART_ContentScrollViewer.HorizontalOffset)
                {
                    PART_ContentScrollViewer.ScrollToHorizontalOffset(ColumnHeaderScrollView.HorizontalOffset);
                }

                if (PART_ContentScrollViewer.HorizontalOffset > ColumnHeaderScrollView.HorizontalOffset)
                {
                    PART_ContentScrollViewer.ScrollToHorizontalOffset(ColumnHeaderScrollView.HorizontalOffset);
                }
            }
            #endregion
        }

        /// <summary>
        /// Row header vertical scrolling drives the content viewer. The equality check stops the
        /// loop that would otherwise start, because content scrolling in turn scrolls the row
        /// headers.
        /// </summary>
        private void ContentScrollView_ScrollChanged1(object sender, ScrollChangedEventArgs e)
        {
            var PART_ContentScrollViewer = GetTemplateChild("PART_ContentScrollViewer") as ScrollViewer;
            if (e.VerticalOffset == PART_ContentScrollViewer.VerticalOffset)
            {
                return;
            }
            PART_ContentScrollViewer.ScrollToVerticalOffset(e.VerticalOffset);
        }

        /// <summary>
        /// The drop target's column index is taken from an Image's indexable DataContext. Any other
        /// drop source gives -1, and -1 is still passed to the composition.
        /// </summary>
        private void ItemsPresenter_Drop(object sender, DragEventArgs e)
        {
            if (DataContext is not ISizerFocusableComposition source)
            {
                return;
            }
            var targetIndex = e.OriginalSource is Image image
                ? image.DataContext is ISizerIndexableComposition composition
                    ? composition.Index
                    : -1
                : -1;
            source?.OnDragDropExecuted(targetIndex);
        }

        /// <summary>
        /// Reports which column (-1 if the control has no indexable DataContext) and which cell
        /// property (empty if the control is not inside a SizerTableCellBase) lost focus.
        /// </summary>
        private void ItemsPresenter_LostFocus(object sender, RoutedEventArgs e)
        {
            if (DataContext is not ISizerFocusableComposition source)
            {
                return;
            }

            var control = e.OriginalSource as Control;
            var indexOfElementWithLostFocus = GetIndexFromListViewItem(control);
            var prop = (control?.FindVisualParent<SizerTableCellBase>())?.PropertyName ?? string.Empty;

            source?.OnFocusLost(new Tuple<int, string>(indexOfElementWithLostFocus, prop));
        }

        /// <summary>
        /// Selecting all text on focus means IsEditingMode sees the whole line selected and treats
        /// the box as not editing, so the first arrow key moves between cells rather than moving
        /// the caret.
        /// </summary>
        private void ItemsPresenter_GotFocus(object sender, RoutedEventArgs e)
        {
            if (e.OriginalSource is TextBox textBox)
            {
                textBox.SelectAll();
            }

            if (DataContext is not ISizerFocusableComposition source)
            {
                return;
            }

            var control = e.OriginalSource as Control;
            var indexOfElementWithFocus = GetIndexFromListViewItem(control);
            var prop = (control?.FindVisualParent<SizerTableCellBase>())?.PropertyName ?? string.Empty;
            source?.OnGetFocus(new Tuple<int, string>(indexOfElementWithFocus, prop));
        }

        /// <summary>
        /// Forwards only real movement. A non-zero vertical change moves the row headers (when
        /// present), and a non-zero horizontal change moves the column headers.
        /// </summary>
        private void ContentScrollView_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            var ColumnHeaderScrollView = GetTemplateChild("ColumnHeaderScrollView") as ScrollViewer;
            var RowScrollView = GetTemplateChild("RowScrollViewer") as ScrollViewer;

            if (RowScrollView != null && (e.VerticalChange > 0 || e.VerticalChange < 0))
            {
                RowScrollView.ScrollToVerticalOffset(e.VerticalOffset);
            }
            if (e.HorizontalChange > 0 || e.HorizontalChange < 0)
            {
                ColumnHeaderScrollView.ScrollToHorizontalOffset(e.HorizontalOffset);
            }
        }

        /// <summary>
        /// Counts as editing only for a writable TextBox whose selection does not span the whole
        /// first line. For example, with "12.5" fully selected, SelectionLength 4 equals the line
        /// length 4, so it is not editing. An empty box gives 0 == 0 and never counts as editing.
        /// Sources that are not a TextBox leave the previous state unchanged.
        /// </summary>
        private void IsEditingMode(object source)
        {
            int caretIndex;

            if (source is TextBox textBox)
            {
                caretIndex = textBox.SelectionLength == textBox.GetLineLength(0) ? -1 : textBox.CaretIndex;
                _isEditing = caretIndex != -1 && !textBox.IsReadOnly;
            }
        }

        /// <summary>
        /// Runs before the cells see the key, so a move that succeeds marks the key handled and the
        /// cell never gets it. Tab and Enter skip read-only text boxes, while the arrow keys also
        /// visit read-only ones.
        /// </summary>
        private void SizerTable_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            IsEditingMode(e.OriginalSource);

            Control control = e.OriginalSource as Control;
            switch (e.Key)
            {
                case Key.Tab:
                case Key.Enter:
                    // Only Shift on its own moves backwards. Shift combined with another modifier
                    // still counts as Next.
                    var direction = e.KeyboardDevice.Modifiers == ModifierKeys.Shift ? FocusNavigationDirection.Previous : FocusNavigationDirection.Next;
                    e.Handled = MoveWithKeyboard(control, direction, false);
                    break;
                // While editing, MoveCaret returns true for any TextBox, so the || below
                // short-circuits and arrow keys stay inside the box even when the caret is already
                // at its start or end.
                case Key.Up:
                    if (_isEditing)
                    {
                        e.Handled = MoveCaret(control, FocusNavigationDirection.Previous);
                    }

                    // With IsVertical the arrows are rotated: Up and Down become Left and Right
                    // moves across rows, and Left and Right become Previous and Next moves within
                    // a column.
                    e.Handled = e.Handled || MoveWithKeyboard(control, IsVertical ? FocusNavigationDirection.Left : FocusNavigationDirection.Previous, true);
                    break;
                case Key.Down:
                    if (_isEditing)
                    {
                        e.Handled = MoveCaret(control, FocusNavigationDirection.Next);
                    }

                    e.Handled = e.Handled || MoveWithKeyboard(control, IsVertical ? FocusNavigationDirection.Right : FocusNavigationDirection.Next, true);
                    break;
                case Key.Left:
                    if (_isEditing)
                    {
                        e.Handled = MoveCaret(control, FocusNavigationDirection.Left);
                    }

                    e.Handled = e.Handled || MoveWithKeyboard(control, IsVertical ? FocusNavigationDirection.Previous : FocusNavigationDirection.Left, true);
                    break;
                case Key.Right:
                    if (_isEditing)
                    {
                        e.Handled = MoveCaret(control, FocusNavigationDirection.Right);
                    }

                    e.Handled = e.Handled || MoveWithKeyboard(control, IsVertical ? FocusNavigationDirection.Next : FocusNavigationDirection.Right, true);
                    break;
                // F2 puts the caret after the last character and consumes the key.
                case Key.F2:
                    if (e.OriginalSource is TextBox TxtBox)
                    {
                        TxtBox.CaretIndex = TxtBox.Text.Length;
                    }

                    e.Handled = true;
                    break;
            }
        }

        /// <summary>
        /// Reached only for keys that PreviewKeyDown did not handle. The key is passed on only when
        /// it comes from inside a SizerTableCellBase, together with the cell's column index and its
        /// enabled state.
        /// </summary>
        private void SizerTable_KeyDown(object sender, KeyEventArgs e)
        {
            var control = e.OriginalSource as Control;
            var cell = control?.FindVisualParent<SizerTableCellBase>();
            if (cell == null)
            {
                return;
            }

            var ViewModel = DataContext as ISizerFocusableComposition;
            int indexOfInputElementWithFocus = GetIndexFromListViewItem(cell);

            ViewModel?.OnKeyPress(new Tuple<int, bool>(indexOfInputElementWithFocus, cell.IsEnabled), e);
        }

        /// <summary>
        /// Returns -1 for a null control or for one whose DataContext has no column index.
        /// </summary>
        private static int GetIndexFromListViewItem(Control item)
        {
            if (item == null)
            {
                return -1;
            }
            if (item.DataContext is ISizerIndexableComposition indexableComposition)
            {
                return indexableComposition.Index;
            }
            return -1;
        }

        /// <summary>
        /// Returns whether focus was actually moved. If a Try* helper refuses the move (an edge
        /// without continuous focus), the key is still reported as handled so focus stays put. If
        /// no target is found, false lets the key keep its default behaviour.
        /// </summary>
        private bool MoveWithKeyboard(Control control, FocusNavigationDirection direction, bool allowReadonly)
        {
            if (!CheckInputs(control))
            {
                return false;
            }
            var index = GetIndexFromIndexableCompostionControl(control);
            var cellIndex = control.TabIndex;
            var listView = control.FindVisualParent<ListView>() as ListView;
            // Candidate cells are enabled and visible check boxes, visible text boxes other than
            // TranslatedTextControl (read-only ones only when allowReadonly is set) and every
            // ComboBoxCell. They are sorted by TabIndex, which acts as the row key.
            var checkBoxEnumerator = listView.FindVisualChildren<CheckBox>();
            var checkBoxes = checkBoxEnumerator.Where(x => x.IsEnabled).Where(x => x.Visibility == Visibility.Visible);
            IEnumerable<Control> doubleBoxCells = listView
                .FindVisualChildren<TextBox>()
                .Where(x => x is not TranslatedTextControl)
                .Where(x => x.IsVisible)
                .Where(x => allowReadonly || !x.IsReadOnly);
            IEnumerable<Control> comboBoxCells = listView.FindVisualChildren<ComboBoxCell>();
            var tableItems = checkBoxes.Concat<Control>(doubleBoxCells).Concat(comboBoxCells).OrderBy(x => x.TabIndex);
            IEnumerable<Control> tableItemsByRows = tableItems;
            // Groups appear in the order of their first cell in TabIndex order. Cells without an
            // indexable DataContext fall into column -1.
            var tableItemsByColumns = tableItems
                .GroupBy(x => (x.DataContext as ISizerIndexableComposition)?.Index ?? -1)
                .Select(x => x);
            var row = tableItems.GroupBy(x => x.TabIndex);
            var currentCells = GetCellsFromRow(row, cellIndex, allowReadonly);
            // The first and last row of the current column count only tab indexes strictly between
            // 100000 and 100500, and they fall back to 0 when none exist (see GetTabIndexes).
            var minTabIndex = GetMinTabIndex(allowReadonly, index, tableItemsByColumns);
            var maxTabIndex = GetMaxTabIndex(allowReadonly, index, tableItemsByColumns);
            var isAny = currentCells.Any();
            // This is the highest column Index among the eligible cells of the current column's
            // first row. It is null when that row has none.
            var numberOfColumns = GetCellsFromRow(row, minTabIndex, allowReadonly)
                .Select(x => (x.DataContext as ISizerIndexableComposition)?.Index)
                .Max();
            var isInLastColumn = IsFocusInLastColumn(index, listView, isAny, control, numberOfColumns);
            var isInFirstColumn = IsFocusInFirstColumn(index, isAny, control);
            var globalMaxTabIndex = GetGlobalMaxTabIndex(tableItems, allowReadonly);

            // The first column group, in appearance order, that has eligible cells. It is 0 when
            // there is none. Continuous Next uses it to wrap around.
            var firstColumnWithItems = tableItemsByColumns
                .Select(x => x.Key)
                .Where(x => GetCellsFromColumn(tableItemsByColumns, x, allowReadonly).Any())
                .FirstOrDefault();

            // The nearest column left of the current one that has eligible cells, or the current
            // column itself. For example, in column 3 with eligible cells only in columns 0 and 2,
            // the result is 2.
            var previousColumnWithItems = tableItemsByColumns
                .Select(x => x.Key)
                .Where(x => x < index)
                .Where(x => GetCellsFromColumn(tableItemsByColumns, x, allowReadonly).Any())
                .Any()
                    ? tableItemsByColumns
                            .Select(x => x.Key)
                            .Where(x => x < index)
                            .Where(x => GetCellsFromColumn(tableItemsByColumns, x, allowReadonly).Any())
                            .Max()
                    : index;

            switch (direction)
            {
                case FocusNavigationDirection.Next:
                    if (!TryGetSelectedCellsByNext(tableItemsByColumns, cellIndex, maxTabIndex, firstColumnWithItems, isInLastColumn, index, minTabIndex, out tableItemsByRows))
                    {
                        return true;
                    }

                    break;
                case FocusNavigationDirection.Previous:
                    if (!TryGetSelectedCellsByPrevious(tableItemsByColumns, index, cellIndex, minTabIndex, maxTabIndex, isInFirstColumn, previousColumnWithItems, numberOfColumns, out tableItemsByRows))
                    {
                        return true;
                    }

                    break;
                case FocusNavigationDirection.Right:
                    if (!TryGetSelectedCellsByRight(row, tableItemsByRows, control, cellIndex, minTabIndex, maxTabIndex, globalMaxTabIndex, isInFirstColumn, isInLastColumn, allowReadonly, out tableItemsByRows))
                    {
                        return true;
                    }

                    break;
                case FocusNavigationDirection.Left:
                    if (!TryGetSelecedCellsByLeft(row, tableItemsByRows, control, cellIndex, minTabIndex, maxTabIndex, isInFirstColumn, allowReadonly, out tableItemsByRows))
                    {
                        return true;
                    }

                    break;
            }

            // Focus goes to the first cell of the chosen sequence. An empty sequence returns
            // false.
            bool handle = tableItemsByRows?.FirstOrDefault()?.Focus() ?? false;

            if (Keyboard.FocusedElement is Control focusedControl)
            {
                focusedControl.BringIntoView();
            }

            return handle;
        }

        /// <summary>
        /// The control must sit inside a ListView and have a TabIndex no greater than
        /// MAXIMUM_TABINDEX.
        /// </summary>
        private bool CheckInputs(Control control)
        {
            if ((control != null ? control.FindVisualParent<ListView>() : null) == null || control.TabIndex > MAXIMUM_TABINDEX)
            {
                return false;
            }
            return true;
        }

        private int GetIndexFromIndexableCompostionControl(Control control)
        {
            if (control.DataContext is ISizerIndexableComposition indexableComposition)
            {
                return indexableComposition.Index;
            }
            return -1;
        }

        /// <summary>
        /// Moves down the current column. Example: rows 100001 to 100004, focus at 100002 gives
        /// 100003. At 100004 it moves to column index+1 at this column's first row, or, in the last
        /// column with IsContinuousFocus, to firstColumnWithItems. Without continuous focus it
        /// returns false.
        /// </summary>
        private bool TryGetSelectedCellsByNext(IEnumerable<IGrouping<int, Control>> tableItemsByColumns, int rowIndex, int maxTabIndex, int firstColumnWithItems, bool isInLastColumn, int index, int minTabIndex, out IEnumerable<Control> selectedCells)
        {
            selectedCells = new List<Control>();
            if (rowIndex >= maxTabIndex)
            {
                if (!isInLastColumn)
                {
                    // If the next column has no cell at this TabIndex, the result is empty and
                    // MoveWithKeyboard reports the key as not handled.
                    selectedCells = tableItemsByColumns
                        .Where(x => x.Key == index + 1)
                        .SelectMany(x => x)
                        .Where(x => x.TabIndex == minTabIndex);
                    return true;
                }
                else
                {
                    if (IsContinuousFocus)
                    {
                        selectedCells = tableItemsByColumns
                            .Where(x => x.Key == firstColumnWithItems)
                            .SelectMany(x => x)
                            .Where(x => x.TabIndex == minTabIndex);
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            else
            {
                // Cells are already ordered by TabIndex, so the first cell below the current one
                // is the next row down.
                selectedCells = tableItemsByColumns
                    .Where(x => x.Key == (index))
                    .SelectMany(x => x)
                    .Where(x => x.TabIndex > rowIndex);
            }

            return true;
        }

        /// <summary>
        /// Mirror of the Next case. It moves up the column, and from the first row it moves to
        /// previousColumnWithItems at this column's last row. In the first column it wraps to the
        /// column numbered numberOfColumns only when IsContinuousFocus is set.
        /// </summary>
        private bool TryGetSelectedCellsByPrevious(IEnumerable<IGrouping<int, Control>> tableItemsByColumns, int index, int rowIndex, int minTabIndex, int maxTabIndex, bool isInFirstColumn, int previousColumnWithItems, int? numberOfColumns, out IEnumerable<Control> selectedCells)
        {
            selectedCells = new List<Control>();
            if (rowIndex <= minTabIndex)
            {
                if (!isInFirstColumn)
                {
                    selectedCells = tableItemsByColumns
                        .Where(x => x.Key == previousColumnWithItems)
                        .SelectMany(x => x)
                        .Where(x => x.TabIndex == maxTabIndex);
                    return true;
                }
                else
                {
                    if (IsContinuousFocus)
                    {
                        selectedCells = tableItemsByColumns
                        .Where(x => x.Key == numberOfColumns)
                        .SelectMany(x => x)
                        .Where(x => x.TabIndex == maxTabIndex);
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            else
            {
                // Sorting in descending order puts the nearest row above first.
                selectedCells = tableItemsByColumns
                    .Where(x => x.Key == index)
                    .SelectMany(x => x)
                    .Where(x => x.TabIndex < rowIndex)
                    .OrderByDescending(x => x.TabIndex);
            }

            return true;
        }

        /// <summary>
        /// Searches rows from the current one (or the next one, when in the last column) down to
        /// the last row of the table. In the current row it takes the nearest column at or after
        /// the current one. In a later row it takes the leftmost column. Example: in row 100002
        /// with columns 0 to 4, column 1 moves to column 2, and column 4 moves to column 0 of
        /// 100003.
        /// </summary>
        private bool TryGetSelectedCellsByRight(IEnumerable<IGrouping<int, Control>> tableItemsByRows, IEnumerable<Control> currentCells, Control control, int rowIndex, int minTabIndex, int maxTabIndex, int globalMaxTabIndex, bool isInFirstColumn, bool isInLastColumn, bool allowReadonly, out IEnumerable<Control> selectedCells)
        {
            selectedCells = new List<Control>();
            bool shouldRightIndexBeChecked = false;
            // Refuses the move only at the table's very last cell when continuous focus is off.
            if (rowIndex == maxTabIndex
                && rowIndex == globalMaxTabIndex
                && isInLastColumn
                && !IsContinuousFocus)
            {
                return false;
            }
            if (IsContinuousFocus
                && isInFirstColumn
                && currentCells.LastOrDefault() != null)
            {
                Control nextInLine = currentCells.FirstOrDefault();
                selectedCells = new List<Control>() { nextInLine };
            }
            for (int i = isInLastColumn ? rowIndex + 1 : rowIndex; i <= globalMaxTabIndex; i++)
            {
                selectedCells = GetCellsFromRow(tableItemsByRows, i, allowReadonly).Except(new Control[] { control });
                if (selectedCells != null && selectedCells.Any())
                {
                    if (i > control.TabIndex)
                    {
                        shouldRightIndexBeChecked = true;
                    }
                    // Cells are ordered by column index so that FirstOrDefault picks the leftmost
                    // match. A failed match stores a null entry, and the fallback below handles
                    // it.
                    selectedCells = selectedCells.OrderBy(x => (x.DataContext as ISizerIndexableComposition)?.Index);
                    selectedCells = new Control[]
                    {
                        isInLastColumn | shouldRightIndexBeChecked
                        ? selectedCells.FirstOrDefault()
                        : selectedCells.FirstOrDefault(x => (x.DataContext as ISizerIndexableComposition)?.Index >= (control.DataContext as ISizerIndexableComposition)?.Index)
                    };
                    break;
                }
            }

            // If nothing was found, the move falls back to this column's first row, across all
            // columns in tab order.
            if (selectedCells.FirstOrDefault() == null)
            {
                selectedCells = GetCellsFromRow(tableItemsByRows, minTabIndex, allowReadonly);
            }

            return true;
        }

        /// <summary>
        /// Mirror of the Right case. It scans rows upward down to this column's first row, taking
        /// the nearest column at or before the current one in the same row, or the rightmost column
        /// in an earlier row. In the first column the scan starts one row up, so it wraps to the
        /// end of the previous row.
        /// </summary>
        private bool TryGetSelecedCellsByLeft(IEnumerable<IGrouping<int, Control>> tableItemsByRows, IEnumerable<Control> currentCells, Control control, int rowIndex, int minTabIndex, int maxTabIndex, bool isInFirstColumn, bool allowReadonly, out IEnumerable<Control> selectedCells)
        {
            selectedCells = new List<Control>();
            bool shouldLeftIndexBeChecked = false;
            // Refuses the move only at the first row of the first column when continuous focus is
            // off.
            if (rowIndex == minTabIndex
                && isInFirstColumn
                && !IsContinuousFocus)
            {
                return false;
            }
            if (IsContinuousFocus
                && isInFirstColumn
                && currentCells.LastOrDefault() != null)
            {
                Control nextInLine = currentCells.LastOrDefault();
                selectedCells = new List<Control>() { nextInLine };
            }
            for (int i = isInFirstColumn ? rowIndex - 1 : rowIndex; i >= minTabIndex; i--)
            {
                selectedCells = GetCellsFromRow(tableItemsByRows, i, allowReadonly).Except(new Control[] { control });
                if (selectedCells != null && selectedCells.Any())
                {
                    if (i < control.TabIndex)
                    {
                        shouldLeftIndexBeChecked = true;
                    }
                    selectedCells = selectedCells.OrderByDescending(x => (x.DataContext as ISizerIndexableComposition)?.Index);
                    selectedCells = new Control[]
                    {
                        isInFirstColumn || shouldLeftIndexBeChecked
                        ? selectedCells.FirstOrDefault()
                        : selectedCells.FirstOrDefault(x => (x.DataContext as ISizerIndexableComposition)?.Index <= (control.DataContext as ISizerIndexableComposition)?.Index)
                    };
                    break;
                }
            }
            // If nothing was found, the move falls back to the cells in this column's last row.
            if (selectedCells.FirstOrDefault() == null)
            {
                selectedCells = GetCellsFromRow(tableItemsByRows, maxTabIndex, allowReadonly);
            }
            return true;
        }

        /// <summary>
        /// Tab indexes of the given column's included cells, limited to the range strictly between
        /// 100000 and 100500. Cells outside that range never become a column's first or last row.
        /// </summary>
        private IEnumerable<int> GetTabIndexes(bool allowReadonly, int index, IEnumerable<IGrouping<int, Control>> tableItemsByColumns)
        {
            return tableItemsByColumns
                    .Where(x => x.Key == index)
                    .SelectMany(x => x)
                    .Where(x => ShouldBeIncluded(allowReadonly, x))
                    .Select(x => x.TabIndex)
                    .Where(x => x > 100000)
                    .Where(x => x < 100500);
        }

        /// <summary>
        /// When read-only cells are not allowed, text boxes must be writable and other controls
        /// must be enabled.
        /// </summary>
        private static bool ShouldBeIncluded(bool allowReadonly, Control x)
        {
            if (allowReadonly)
            {
                return true;
            }
            if (x is TextBox)
            {
                return !(x as TextBox).IsReadOnly;
            }
            return x?.IsEnabled ?? true;
        }

        /// <summary>
        /// Returns 0 when the column has no tab index in range. Row comparisons then treat every
        /// cell as being at or below that bound.
        /// </summary>
        private int GetMaxTabIndex(bool allowReadonly, int index, IEnumerable<IGrouping<int, Control>> tableItemsByColumns)
        {
            var tabInfo = GetTabIndexes(allowReadonly, index, tableItemsByColumns);
            if (!tabInfo.Any())
            {
                return 0;
            }

            return tabInfo.Max();
        }

        private int GetMinTabIndex(bool allowReadonly, int index, IEnumerable<IGrouping<int, Control>> tableItemsByColumns)
        {
            var tabInfo = GetTabIndexes(allowReadonly, index, tableItemsByColumns);
            if (!tabInfo.Any())
            {
                return 0;
            }

            return tabInfo.Min();
        }

        /// <summary>
        /// The last row over the whole table, using the same in-range filter. Here controls that
        /// are neither TextBox nor CheckBox (such as ComboBoxCell) are always counted. Returns 0
        /// when nothing qualifies, and in that case the Right scan loop does not run.
        /// </summary>
        private int GetGlobalMaxTabIndex(IEnumerable<Control> tableItems, bool allowReadonly)
        {
            var cells = tableItems
                .Where(x => allowReadonly ? true : x is TextBox ? !(x as TextBox).IsReadOnly : (x as CheckBox)?.IsEnabled ?? true)
                .Select(x => x.TabIndex)
                .Where(x => x > 100000)
                .Where(x => x < 100500);
            if (!cells.Any())
            {
                return 0;
            }

            return cells.Max();
        }

        /// <summary>
        /// True when the column is the ListView's last item, or when the current row has no
        /// eligible cells. Otherwise it is true only when the control's column Index is at least
        /// numberOfColumns, and a null numberOfColumns gives false. Example: with 6 items, index 5
        /// is true; index 3 with numberOfColumns 4 is false.
        /// </summary>
        private bool IsFocusInLastColumn(int index, ListView listView, bool isAny, Control control, int? numberOfColumns)
        {
            if (index != listView.Items.Count - 1)
            {
                if (isAny)
                {
                    if (isAny)
                    {
                        var indexableComposition = control.DataContext as ISizerIndexableComposition;
                        if (indexableComposition == null)
                        {
                            return false;
                        }
                        return indexableComposition.Index >= numberOfColumns;
                    }

                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Also true when the current row has no eligible cells, or when the control's column Index
        /// is 0 or -1.
        /// </summary>
        private bool IsFocusInFirstColumn(int index, bool isAny, Control control)
        {
            return index == 0 || !isAny || isAny && (control.DataContext as ISizerIndexableComposition)?.Index <= 0;
        }

        /// <summary>
        /// Visible cells with the given TabIndex. Without allowReadonly, only writable text boxes
        /// and enabled check boxes remain, so ComboBoxCell cells are dropped here, unlike in
        /// ShouldBeIncluded.
        /// </summary>
        private IEnumerable<Control> GetCellsFromRow(IEnumerable<IGrouping<int, Control>> row, int rowIndex, bool allowReadonly)
        {
            var currentCells = row
                      .Where(x => x.Key == rowIndex)
                      .SelectMany(x => x)
                      .Where(x => x.IsVisible);
            if (!allowReadonly)
            {
                currentCells = currentCells
                    .Where(x => x is TextBox ?
                        (x as TextBox).IsReadOnly is false : (x as CheckBox)?.IsEnabled ?? false);
            }

            return currentCells;
        }

        /// <summary>
        /// Same filter as GetCellsFromRow, but it selects a column group by its column Index.
        /// </summary>
        private IEnumerable<Control> GetCellsFromColumn(IEnumerable<IGrouping<int, Control>> column, int columnIndex, bool allowReadonly)
        {
            var currentCells = column
                    .Where(x => x.Key == columnIndex)
                    .SelectMany(x => x)
                    .Where(x => x.IsVisible);
            if (!allowReadonly)
            {
                currentCells = currentCells
                    .Where(x => x is TextBox ?
                        (x as TextBox).IsReadOnly is false : (x as CheckBox)?.IsEnabled ?? false);
            }

            return currentCells;
        }

        /// <summary>
        /// Up and Down jump to the end or start of the first line, and Left and Right move one
        /// character within it.
        /// </summary>
        private bool MoveCaret(object source, FocusNavigationDirection direction)
        {
            var textBox = source as TextBox;
            if (textBox == null)
            {
                return false;
            }

            switch (direction)
            {
                case FocusNavigationDirection.Next:
                    textBox.CaretIndex = textBox.GetLineLength(0);
                    break;
                case FocusNavigationDirection.Previous:
                    textBox.CaretIndex = 0;
                    break;
                case FocusNavigationDirection.Left:
                    if (textBox.CaretIndex > 0)
                    {
                        textBox.CaretIndex -= 1;
                    }
                    break;
                case FocusNavigationDirection.Right:
                    if (textBox.CaretIndex < textBox.GetLineLength(0))
                    {
                        textBox.CaretIndex += 1;
                    }
                    break;
            }
            // True for any TextBox, even when the caret could not move, so an editing text box
            // keeps arrow keys from changing cells.
            return true;
        }
    }
}
