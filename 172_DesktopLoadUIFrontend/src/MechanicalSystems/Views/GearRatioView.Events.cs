/*
 * Implements keyboard and focus navigation over a grid of input controls hosted in ListViewItems,
 * where each item's GearInputModel carries a ColumnIndex and controls that share a TabIndex across
 * items form a row. Control_PreviewKeyDown routes each key to a different path. Tab goes to
 * MoveFocusWithTab, which walks a row by ColumnIndex, and falls back to MoveFocus. Enter goes to
 * MoveFocus, first within the same item and then into the neighbouring item. Arrow keys go to
 * MoveFocusToDirection, which either moves the caret inside a TextBox or calls MoveFocus. The
 * preview focus overrides confine focus inside the list to input controls and pass focus from
 * cells, icons and labels on to a nearby editable control. The shared _lastCaretIndex field
 * remembers whether the last arrow press only moved the caret, and after each programmatic move
 * the Border around the focused DataGridCell is brought into view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Desktop.Common.UI.Controls.TranslatedText;
using Desktop.Common.UI.Extensions;
using Desktop.Load.UI.Frontend.MechanicalSystems.ViewModels;
using Control = System.Windows.Controls.Control;
using TextBox = System.Windows.Controls.TextBox;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Media;

namespace Desktop.Load.UI.Frontend.MechanicalSystems.Views
{
    public partial class GearRatioView
    {
        private void Control_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Always -1 here; MoveFocusToDirection replaces it with the caret index when the
            // source is a TextBox and otherwise ignores it.
            var rowTabIndex = -1;
            switch (e.Key)
            {
                case Key.Tab:
                    var direction = FocusNavigationDirection.Right;
                    // Shift must be the only modifier: Ctrl+Shift+Tab does not equal
                    // ModifierKeys.Shift and keeps the forward direction.
                    if (e.KeyboardDevice.Modifiers == ModifierKeys.Shift)
                    {
                        direction = FocusNavigationDirection.Left;
                    }

                    // The row walk returns false when it finds or focuses nothing, and MoveFocus
                    // with shouldSkip then steps to the neighbouring item, considering only
                    // editable controls.
                    e.Handled = MoveFocusWithTab(e.OriginalSource, direction);
                    if (!e.Handled)
                    {
                        e.Handled = MoveFocus(e.OriginalSource, direction, true, true);
                    }
                    break;
                case Key.Enter:
                    var enterDirection = FocusNavigationDirection.Next;
                    if (e.KeyboardDevice.Modifiers == ModifierKeys.Shift)
                    {
                        enterDirection = FocusNavigationDirection.Previous;
                    }

                    // With shouldSkip false, MoveFocus only looks further down or up the TabIndex
                    // order inside the same item; when nothing is left it returns false, and the
                    // second call steps to the next or previous ColumnIndex and takes that item's
                    // first or last editable control.
                    e.Handled = MoveFocus(e.OriginalSource, enterDirection, false, true);
                    if (!e.Handled)
                    {
                        e.Handled = MoveFocus(e.OriginalSource, enterDirection, true, true);
                    }
                    break;
                // Arrow keys come back unhandled when they only moved the caret, so the TextBox's
                // own arrow handling still runs.
                case Key.Left:
                    e.Handled = MoveFocusToDirection(rowTabIndex, e.OriginalSource,
                        FocusNavigationDirection.Left);
                    break;
                case Key.Right:
                    e.Handled = MoveFocusToDirection(rowTabIndex, e.OriginalSource,
                        FocusNavigationDirection.Right);
                    break;
                // Up and Down map to Previous and Next, which MoveFocus turns into a ColumnIndex
                // step of -1 and +1.
                case Key.Up:
                    e.Handled = MoveFocusToDirection(rowTabIndex, e.OriginalSource,
                        FocusNavigationDirection.Previous);
                    break;
                case Key.Down:
                    e.Handled = MoveFocusToDirection(rowTabIndex, e.OriginalSource,
                        FocusNavigationDirection.Next);
                    break;
                case Key.F2:
                    // Puts the caret at the end of the text, replacing any select-all; the key is
                    // marked handled for every source, TextBox or not.
                    if (e.OriginalSource is TextBox)
                    {
                        var tb = e.OriginalSource as TextBox;
                        tb.CaretIndex = tb.Text.Length;
                    }
                    e.Handled = true;
                    break;
                default:
                    e.Handled = false;
                    break;
            }
        }

        protected override void OnPreviewLostKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            var listView = e.NewFocus as DependencyObject;
            var parent = listView.FindVisualParent<ListView>();
            // Focus moving to anything outside the list named GearRatioListView is left alone.
            if (parent == null || !parent.Name.Equals(nameof(GearRatioListView)))
            {
                e.Handled = false;
            }
            else
            {
                // Inside that list, a handled preview cancels the focus change, so focus may only
                // land on these input and cell types and not on elements such as labels or item
                // containers.
                e.Handled = !((e.NewFocus is TextBox) ||
                  (e.NewFocus is CheckBox) ||
                  (e.NewFocus is ComboBox) ||
                  (e.NewFocus.GetType().FullName == "Cyravex.Windows.Controls.Icons.SvgIcon") ||
                  (e.NewFocus is DataGridCell));
            }
            base.OnPreviewLostKeyboardFocus(e);
        }

        protected override void OnPreviewGotKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            // A cell passes focus to its first TextBox, else CheckBox, else ComboBox; a successful
            // Focus marks the original change handled so the cell itself does not keep focus.
            if (e.NewFocus is DataGridCell)
            {
                var textbox = (e.NewFocus as Control).FindVisualChild<TextBox>();
                var checkbox = (e.NewFocus as Control).FindVisualChild<CheckBox>();
                var comboBox = (e.NewFocus as Control).FindVisualChild<ComboBox>();
                e.Handled = (textbox?.Focus()).GetValueOrDefault(false);
                if (!e.Handled)
                {
                    e.Handled = e.Handled || (checkbox?.Focus()).GetValueOrDefault(false);
                }
                if (!e.Handled)
                {
                    e.Handled = e.Handled || (comboBox?.Focus()).GetValueOrDefault(false);
                }
            }

            // The icon type is matched by its full type name. Coming from a CheckBox, focus skips
            // past the icon to the first TextBox in the same item with a greater TabIndex, taken
            // in visual-tree order rather than sorted; from elsewhere it goes to the CheckBox that
            // contains the icon.
            if (e.NewFocus.GetType().FullName == "Cyravex.Windows.Controls.Icons.SvgIcon")
            {
                //focus is going to the checkbox inside the cell
                if (e.OldFocus is CheckBox cb)
                {
                    var listViewItem = cb.FindVisualParent<ListViewItem>();
                    if (listViewItem != null)
                    {
                        var visibleControl = listViewItem.FindVisualChildren<TextBox>().Where(x => x.TabIndex > cb.TabIndex).Cast<Control>().ToList();
                        e.Handled = visibleControl.FirstOrDefault()?.Focus() ?? false;
                    }
                }
                else
                {
                    cb = (e.NewFocus as Control).FindVisualParent<CheckBox>();
                    e.Handled = cb?.Focus() ?? false;
                }
            }

            //focus is going to the label before the textbox
            if (e.NewFocus is TranslatedTextControl)
            {
                // Cancels focus on TranslatedTextControl labels.
                e.Handled = true;
            }

            base.OnPreviewGotKeyboardFocus(e);
        }

        /// <summary>
        /// Decides whether an arrow key moves the caret or the focus; returns true only when
        /// MoveFocus moved focus.
        /// </summary>
        private bool MoveFocusToDirection(int caretIndex, object originalSource, FocusNavigationDirection direction)
        {
            var result = false;
            if (originalSource is TextBox)
            {
                // The caret counts only while the selection spans the whole first line, as after
                // TextBox_OnGotFocus calls SelectAll; any other selection gives -1 and takes the
                // caret branch.
                caretIndex = ((TextBox)originalSource).SelectionLength ==
                    ((TextBox)originalSource).GetLineLength(0)
                        ? ((TextBox)originalSource).CaretIndex
                        : -1;
            }
            // Focus leaves only from caret 0 with no recorded caret move, or from a non-TextBox.
            // Once MoveCaret stores an index of 0 or more, later arrow presses keep moving the
            // caret until OnCellGotFocus or a successful focus move resets _lastCaretIndex to -1.
            if ((caretIndex == 0 && _lastCaretIndex < 0) || !(originalSource is TextBox))
            {
                result = MoveFocus(originalSource, direction);
                if (result)
                {
                    _lastCaretIndex = -1;
                }
            }
            else
            {
                // The result stays false here, so the key reaches the TextBox as well.
                caretIndex = MoveCaret(originalSource, direction);
                _lastCaretIndex = caretIndex;
            }

            return result;
        }

        /// <summary>
        /// Next (Down) puts the caret at the end of the first line and Previous (Up) puts it at 0;
        /// Left and Right leave it unchanged. Returns the resulting caret index.
        /// </summary>
        private int MoveCaret(object source, FocusNavigationDirection direction)
        {
            var tb = (TextBox)source;
            switch (direction)
            {
                case FocusNavigationDirection.Next:
                    if (tb.LineCount > 0)
                    {
                        tb.CaretIndex = tb.GetLineLength(0);
                    }

                    break;
                case FocusNavigationDirection.Previous:
                    tb.CaretIndex = 0;

                    break;
            }

            return tb.CaretIndex;
        }

        /// <summary>
        /// shouldSkip steps to the neighbouring item by ColumnIndex instead of staying in the
        /// sender's item; isTabEnter skips WPF traversal and keeps only editable controls. Returns
        /// false when the sender is not inside a ListViewItem of a ListView.
        /// </summary>
        private bool MoveFocus(object sender, FocusNavigationDirection direction, bool shouldSkip = true, bool isTabEnter = false)
        {

            var listViewItem = (sender as Control).FindVisualParent<ListViewItem>();
            var listView = (sender as Control).FindVisualParent<ListView>();
            if (listViewItem == null || listView == null)
            {
                return false;
            }

            if (!isTabEnter)
            {
                // Arrow keys first try WPF's own traversal; on success the focused cell's Border
                // is brought into view and the step-by-column logic below is skipped.
                var moved = (sender as Control)?.MoveFocus(new TraversalRequest(direction));
                if (moved == true)
                {
                    var cell = (Keyboard.FocusedElement as Control).FindVisualParent<DataGridCell>();

                    if (cell == null)
                    {
                        return true;
                    }

                    var border = cell.FindVisualParent<Border>();

                    border?.BringIntoView();

                    return true;
                }
            }

            //trying to go out of the listview
            var containerPanel = listViewItem.FindVisualParent<StackPanel>();
            if (containerPanel == null)
            {
                return false;
            }

            //moving by X cell
            var index = ((listViewItem)?.DataContext as GearInputModel)?.ColumnIndex ?? -1;
            if (shouldSkip)
            {
                switch (direction)
                {
                    case FocusNavigationDirection.Next:
                    case FocusNavigationDirection.Previous:
                        // FocusNavigationDirection.Next is 0 and Previous is 1, so this adds +1
                        // for Next and -1 for Previous.
                        index += 1 - 2 * ((int)direction);
                        break;
                    case FocusNavigationDirection.Left:
                        index -= 1;
                        break;
                    case FocusNavigationDirection.Right:
                        index += 1;
                        break;
                }

                //jumping to new line
                if (index < 0)
                {
                    index = listView.Items.Count;
                }
                else if (index >= listView.Items.Count)
                {
                    index = -1;
                }
            }

            //finding the new line in the row
            var listViewLine = containerPanel.FindVisualChildren<ListViewItem>().FirstOrDefault(x =>
            {
                var gm = ((x)?.DataContext as GearInputModel);
                if (gm == null)
                {
                    return false;
                }

                return gm.ColumnIndex == index;
            });
            if (listViewLine == null)
            {
                // When no item has that ColumnIndex, a TextBox source is traversed Previous,
                // refocused and its caret state reset; true is returned in every case, so the key
                // is consumed.
                if (sender is TextBox)
                {
                    //fallback if all upper things failed
                    (sender as TextBox).MoveFocus(new TraversalRequest(FocusNavigationDirection.Previous));
                    (sender as TextBox).Focus();
                    _lastCaretIndex = -1;
                }

                return true;
            }

            // filtering controls from the selected line
            var controlsFromLine = listViewLine.FindVisualChildren<TextBox>().Except(
                listViewLine.FindVisualChildren<TranslatedTextControl>()).Cast<Control>().ToList();
            controlsFromLine = controlsFromLine.Concat(listViewLine.FindVisualChildren<CheckBox>().Cast<Control>().ToList()).ToList();
            controlsFromLine = controlsFromLine.Concat(listViewLine.FindVisualChildren<ComboBox>().Cast<Control>().ToList()).ToList();
            //selecting only enabled textbox
            if (isTabEnter)
            {
                // Keeps enabled CheckBoxes and ComboBoxes and TextBoxes that are not read-only; a
                // TextBox's IsEnabled is not checked here.
                controlsFromLine = controlsFromLine.Where(x =>
                    (((x as CheckBox)?.IsEnabled).GetValueOrDefault(false) ||
                    ((x as TextBox)?.IsReadOnly).GetValueOrDefault(true) == false ||
                    ((x as ComboBox)?.IsEnabled).GetValueOrDefault(false)) ? true : false
                ).ToList();
            }

            //sorting by tabindex
            controlsFromLine = controlsFromLine.OrderBy(x => x.TabIndex).ToList();
            // Without skipping, index is the sender's own column, so this narrows the search to
            // later or earlier TabIndexes in the same item; an empty result returns false so the
            // Enter handler can retry with skipping.
            if (!shouldSkip)
            {
                //finding available controls by direction
                switch (direction)
                {
                    case FocusNavigationDirection.Next:
                        controlsFromLine = controlsFromLine.Where(x => x.TabIndex > (sender as Control)?.TabIndex).ToList();
                        break;
                    case FocusNavigationDirection.Previous:
                        controlsFromLine = controlsFromLine.Where(x => x.TabIndex < (sender as Control)?.TabIndex).ToList();
                        break;
                }

                if (!controlsFromLine.Any())
                {
                    return false;
                }
            }

            //finding the control
            Control newControlToFocus = null;
            // Left takes the nearest lower TabIndex, else wraps to the last control; Right takes
            // the first TabIndex equal to or above the sender's, else wraps to the first.
            switch (direction)
            {
                case FocusNavigationDirection.Next:
                    //we are at the beginning or not
                    newControlToFocus = controlsFromLine.FirstOrDefault();
                    break;
                case FocusNavigationDirection.Previous:
                    newControlToFocus = controlsFromLine.LastOrDefault();
                    break;
                case FocusNavigationDirection.Left:
                    newControlToFocus = (controlsFromLine.LastOrDefault(x => x.TabIndex < (sender as Control)?.TabIndex))
                        ?? controlsFromLine.LastOrDefault();
                    break;
                case FocusNavigationDirection.Right:
                    newControlToFocus = (controlsFromLine.FirstOrDefault(x => x.TabIndex >= (sender as Control)?.TabIndex))
                        ?? controlsFromLine.FirstOrDefault();
                    break;
            }

            var result = newControlToFocus?.Focus() ?? false;

            // Scrolls the Border around the newly focused cell into view; the focus result is
            // returned either way.
            var focusedCell = (Keyboard.FocusedElement as Control).FindVisualParent<DataGridCell>();
            if (focusedCell == null)
            {
                return result;
            }

            var border1 = focusedCell.FindVisualParent<Border>();
            if (border1 == null)
            {
                return result;
            }

            border1.BringIntoView();

            return result;
        }
        /// <summary>
        /// Moves Tab focus across a row, meaning controls with the sender's TabIndex in any item,
        /// ordered by ColumnIndex, and wraps to the next or previous row that has editable
        /// controls. Returns false when nothing gets focus, which lets the caller fall back to
        /// MoveFocus.
        /// </summary>
        private bool MoveFocusWithTab(object sender, FocusNavigationDirection direction)
        {
            var control = (sender as Control);
            var listViewItem = control?.FindVisualParent<ListViewItem>();
            var listView = control?.FindVisualParent<ListView>();
            if (listViewItem == null || listView == null)
            {
                return false;
            }
            var parent = listViewItem.DataContext as GearInputModel;
            var index = parent?.ColumnIndex ?? -1;
            // The lowest and highest TabIndex among this item's input controls bound the row scan
            // below.
            var minTabCol = listViewItem.FindVisualChildren<TextBox>().Except(listViewItem.FindVisualChildren<TranslatedTextControl>()).Select(x => x.TabIndex)
                .Concat(listViewItem.FindVisualChildren<CheckBox>().Select(x => x.TabIndex))
                .Concat(listViewItem.FindVisualChildren<ComboBox>().Select(x => x.TabIndex))
                .Min();
            var maxTabCol = listViewItem.FindVisualChildren<TextBox>().Except(listViewItem.FindVisualChildren<TranslatedTextControl>()).Select(x => x.TabIndex)
                .Concat(listViewItem.FindVisualChildren<CheckBox>().Select(x => x.TabIndex))
                .Concat(listViewItem.FindVisualChildren<ComboBox>().Select(x => x.TabIndex))
                .Max();
            IEnumerable<Control> controlsFromLine = new List<Control>();
            Control newControlToFocus = null;

            //all row cells.
            var rowCells = GetCellsFromRow(listView, control.TabIndex);
            // ColumnIndex is read by reflection from each cell's DataContext, with 0 when the
            // property or DataContext is missing.
            var rowCellIndexes = rowCells.Select(x => (int)(x.DataContext?.GetType().GetProperty("ColumnIndex")?.GetValue(x.DataContext, null) ?? 0));

            var isLastCell = false;
            var isFirstCell = false;
            var rowContainsCell = rowCellIndexes.Any();
            // The control counts as the last cell if its item is the last one, if the row has no
            // editable cells, or if its column is the highest in the row; isFirstCell mirrors
            // this.
            if (index == listView.Items.Count - 1 || !rowContainsCell || (rowContainsCell && (int)(control.DataContext?.GetType().GetProperty("ColumnIndex")?.GetValue(control.DataContext, null) ?? 0) >= rowCellIndexes.Max()))
            {
                isLastCell = true;
            }
            if (index == 0 || !rowContainsCell || (rowContainsCell && (int)(control.DataContext?.GetType().GetProperty("ColumnIndex")?.GetValue(control.DataContext, null) ?? 0) <= rowCellIndexes.Min()))
            {
                isFirstCell = true;
            }

            //jump to the next line
            bool shouldSkipEmptyRow = false;
            // Example: a control with TabIndex 3 in column 2, where row 3 has cells in columns 0,
            // 2 and 4. Tab stays on row 3 (i = 3 ≤ 3) and lands on column 4. From column 4 it is
            // the last cell, so the scan starts at row 4, and the first non-empty row, say 5, sets
            // shouldSkipEmptyRow.
            if (direction == FocusNavigationDirection.Right)
            {
                var start = isLastCell ? control.TabIndex + 1 : control.TabIndex;
                for (var i = start; i <= maxTabCol; i++)
                {
                    controlsFromLine = GetCellsFromRow(listView, i);
                    if ((controlsFromLine != null) && (controlsFromLine.Any()))
                    {
                        if (i <= control.TabIndex)
                        {
                            break;
                        }
                        else
                        {
                            shouldSkipEmptyRow = true;
                            break;
                        }
                    }
                }
            }
            else
            {
                var start = isFirstCell ? control.TabIndex - 1 : control.TabIndex;
                for (var i = start; i >= minTabCol; i--)
                {
                    controlsFromLine = GetCellsFromRow(listView, i);
                    if ((controlsFromLine != null) && (controlsFromLine.Any()))
                    {
                        if (i >= control.TabIndex)
                        {
                            break;
                        }
                        else
                        {
                            shouldSkipEmptyRow = true;
                            break;
                        }
                    }
                }
            }
            //finding the new line in the row
            if (controlsFromLine != null)
            {
                // The control itself is excluded; when moving to a new row or wrapping, the lowest
                // (Right) or highest (Left) column is chosen, otherwise the nearest column past
                // the current one.
                controlsFromLine = controlsFromLine.Except(new[] { control });
                if (direction == FocusNavigationDirection.Right)
                {
                    controlsFromLine = controlsFromLine.OrderBy(x => (int)(x.DataContext?.GetType().GetProperty("ColumnIndex")?.GetValue(x.DataContext, null) ?? 0));
                    newControlToFocus = (isLastCell || shouldSkipEmptyRow) ? controlsFromLine.FirstOrDefault() : controlsFromLine.FirstOrDefault(x => (int)(x.DataContext?.GetType().GetProperty("ColumnIndex")?.GetValue(x.DataContext, null) ?? 0) > (int)(control.DataContext?.GetType().GetProperty("ColumnIndex")?.GetValue(control.DataContext, null) ?? 0));
                }
                else
                {
                    controlsFromLine = controlsFromLine.OrderBy(x => (int)(x.DataContext?.GetType().GetProperty("ColumnIndex")?.GetValue(x.DataContext, null) ?? 0));
                    newControlToFocus = (isFirstCell || shouldSkipEmptyRow) ? controlsFromLine.LastOrDefault() : controlsFromLine.LastOrDefault(x => (int)(x.DataContext?.GetType().GetProperty("ColumnIndex")?.GetValue(x.DataContext, null) ?? 0) < (int)(control.DataContext?.GetType().GetProperty("ColumnIndex")?.GetValue(control.DataContext, null) ?? 0));
                }
            }

            // A null target or a refused Focus yields false.
            var result = (newControlToFocus?.Focus()).GetValueOrDefault(false);
            var focusedCell = (Keyboard.FocusedElement as Control).FindVisualParent<DataGridCell>();
            if (focusedCell == null)
            {
                return result;
            }

            var border = focusedCell.FindVisualParent<Border>();
            if (border == null)
            {
                return result;
            }

            border.BringIntoView();

            return result;
        }
        /// <summary>
        /// A newly focused cell starts with no recorded caret move, so arrow keys can leave it
        /// again from caret 0.
        /// </summary>
        private void OnCellGotFocus(object sender, RoutedEventArgs e)
        {
            _lastCaretIndex = -1;
        }

        private void TextBox_OnGotFocus(object sender, RoutedEventArgs e)
        {
            var tb = sender as TextBox;
            if (tb != null)
            {
                tb.SelectAll();
            }
        }
        /// <summary>
        /// Fixed at 130; there is no setter.
        /// </summary>
        public double SectionWidth => _sectionWidth;
        private double _sectionWidth = 130;

        private void TextBox_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var tb = sender as TextBox;
            // The first click on an unfocused TextBox is swallowed and replaced by Focus, so the
            // select-all from TextBox_OnGotFocus is not undone by the click placing the caret.
            if (tb is { IsKeyboardFocusWithin: false })
            {
                e.Handled = true;
                tb.Focus();
            }
        }

        public SolidColorBrush TestBrush = new SolidColorBrush(Colors.BlueViolet);
    }
}
