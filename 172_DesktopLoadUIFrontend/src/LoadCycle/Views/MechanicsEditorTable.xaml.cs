/*
 * Wraps a DataGrid and replaces its keyboard navigation so that Tab, Enter, Up and Down move focus
 * between elements. Left and Right leave a TextBox only once its caret sits at the start. The
 * items source is forwarded to the grid. LastFocusPoint (X = column display index, Y = row index)
 * works both ways: setting it from outside selects that cell, and focusing a cell writes the point
 * back. _canFireFocusChange keeps that write-back from reselecting the cell. _lastCaretIndex is
 * shared by the key, focus and mouse handlers to decide when a horizontal key leaves a TextBox.
 */
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Desktop.Common.UI.Extensions;

namespace Desktop.Load.UI.Frontend.LoadCycle.Views
{
    /// <summary>
    /// Interaction logic for MechanicsEditorTable.xaml
    /// </summary>
    public partial class MechanicsEditorTable : System.Windows.Controls.UserControl
    {
        public MechanicsEditorTable()
        {
            InitializeComponent();
            // Starting true lets an externally set LastFocusPoint select a cell, and -1 means no
            // caret position is remembered.
            _canFireFocusChange = true;
            _lastCaretIndex = -1;
        }

        #region DependencyProperties

        public static readonly DependencyProperty DataItemsSourceProperty =
            DependencyProperty.Register("DataItemsSource", typeof(IEnumerable), typeof(MechanicsEditorTable), new PropertyMetadata(null, CollectionChanged));

        public static readonly DependencyProperty DeleteSectionCommandProperty =
            DependencyProperty.Register("DeleteSectionCommand", typeof(ICommand), typeof(MechanicsEditorTable), new PropertyMetadata(null));

        public static readonly DependencyProperty InsertsectionCommandProperty =
            DependencyProperty.Register("InsertsectionCommand", typeof(ICommand), typeof(MechanicsEditorTable), new PropertyMetadata(null));

        /// <summary>
        /// The default is (0, 0); every change goes through FocusPointChange, which selects the
        /// cell unless the change came from OnCellGotFocus.
        /// </summary>
        public static readonly DependencyProperty LastFocusPointProperty =
            DependencyProperty.Register("LastFocusPoint", typeof(Point), typeof(MechanicsEditorTable), new PropertyMetadata(new Point(0, 0), FocusPointChange));

        #endregion

        #region Fields

        /// <summary>
        /// This is false only while OnCellGotFocus writes LastFocusPoint.
        /// </summary>
        private bool _canFireFocusChange;
        private Point _lastFocusedPoint;
        /// <summary>
        /// Holds the caret position from the last Left/Right press that stayed inside a TextBox; -1
        /// after a focus move or cell focus, and 0 after a mouse click.
        /// </summary>
        private int _lastCaretIndex;

        #endregion

        #region Public Properties

        public IEnumerable DataItemsSource
        {
            get { return (IEnumerable)GetValue(DataItemsSourceProperty); }
            set { SetValue(DataItemsSourceProperty, value); }
        }
        #endregion

        private static void CollectionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var ctrl = d as MechanicsEditorTable;
            // A new value that is not an IEnumerable reaches the grid as null.
            ctrl.DataGrid.ItemsSource = e.NewValue as IEnumerable;
        }

        public ICommand DeleteSectionCommand
        {
            get { return (ICommand)GetValue(DeleteSectionCommandProperty); }
            set { SetValue(DeleteSectionCommandProperty, value); }
        }

        public ICommand InsertsectionCommand
        {
            get { return (ICommand)GetValue(InsertsectionCommandProperty); }
            set { SetValue(InsertsectionCommandProperty, value); }
        }

        /// <summary>
        /// provides the point that has focus
        /// </summary>
        public Point LastFocusPoint
        {
            get { return (Point)GetValue(LastFocusPointProperty); }
            set { SetValue(LastFocusPointProperty, value); }
        }


        private static void FocusPointChange(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var ctrl = d as MechanicsEditorTable;
            if (null != ctrl)
            {
                if (ctrl._canFireFocusChange)
                {
                    var newPoint = (Point)e.NewValue;
                    // Y is the row and X the column, so Point(2, 5) selects row 5, column 2; the
                    // casts drop any fractional part.
                    ctrl.DataGrid.SelectCellByIndex((int)newPoint.Y, (int)newPoint.X);
                }
            }
        }

        private bool MoveFocus(object sender, FocusNavigationDirection direction)
        {
            var element = sender as UIElement;
            // Cell selection is cleared before focus moves, so the cell that is left is not still
            // selected next to the newly focused one.
            DataGrid.SelectedCells.Clear();
            element.MoveFocus(new TraversalRequest(direction));

            // It always returns true, so every key routed here is marked handled in the preview
            // phase and the DataGrid's own KeyDown navigation does not run.
            return true;
        }
        
        private void DataGrid_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // -1 stands for a source with no caret; MoveFocusToDirection replaces it with the real
            // caret position when the source is a TextBox.
            var caretIndex = -1;

            switch (e.Key)
            {
                case Key.Tab:
                case Key.Enter:
                {
                    // Modifiers is compared for equality, so only Shift alone moves backwards;
                    // Ctrl+Shift+Tab moves forwards.
                    if (e.KeyboardDevice.Modifiers == ModifierKeys.Shift)
                    {
                        e.Handled = MoveFocus(e.OriginalSource, FocusNavigationDirection.Previous);
                    }
                    else
                    {
                        e.Handled = MoveFocus(e.OriginalSource, FocusNavigationDirection.Next);
                    }
                }
                    break;
                case Key.Down:
                {
                    e.Handled = MoveFocus(e.OriginalSource, FocusNavigationDirection.Down);
                }
                break;
                case Key.Up:
                {
                    e.Handled = MoveFocus(e.OriginalSource, FocusNavigationDirection.Up);
                }
                break;
                // we need to differentiate between textboxes (caret column logic) and annotation controls (different focus logic)
                case Key.Left:
                {
                    e.Handled = MoveFocusToDirection(caretIndex, e.OriginalSource, FocusNavigationDirection.Left);
                }
                break;
                case Key.Right:
                {
                    e.Handled = MoveFocusToDirection(caretIndex, e.OriginalSource, FocusNavigationDirection.Right);
                }
                break;
                default:
                {
                    // Any other key stays unhandled and reaches the grid and its editors as usual.
                    e.Handled = false;
                }
                break;
            }
        }

        private bool MoveFocusToDirection(int caretIndex, object originalSource, FocusNavigationDirection direction)
        {
            var result = false;
            TextBox box = originalSource as TextBox;
            if (box != null)
            {
                caretIndex = box.CaretIndex;
            }

            // Focus leaves a TextBox only when the caret is already at position 0 and the remembered
            // caret position is not past it; otherwise the key moves the caret and the position is
            // remembered. Non-TextBox sources always move focus.
            if ((caretIndex == 0 && _lastCaretIndex <= 0) || (!(originalSource is TextBox)))
            {
                // The test checks position 0 for both Left and Right. From caret 1, one Left press
                // moves the caret to 0 and stores 1, the second press stores 0 without moving
                // focus, and the third press leaves the TextBox.
                result = MoveFocus(originalSource, direction);
                // the current index will not be checkt because it was already set to zero again, when the DataGridEvents changed
                if (result)
                {
                    // The stored position is forgotten after leaving, so the next TextBox starts
                    // without one.
                    _lastCaretIndex = -1;
                }
            }
            else
            {
                // The key is left unhandled here, so the TextBox moves its caret itself.
                _lastCaretIndex = caretIndex;
            }

            return result;
        }

        private void OnCellGotFocus(object sender, RoutedEventArgs e)
        {
            // Focusing any cell drops the remembered caret, so a fresh cell never inherits a
            // position from the previous one.
            _lastCaretIndex = -1;
            var cell = sender as DataGridCell;
            if (null != cell)
            {
                var x = cell.Column.DisplayIndex;
                // The row index comes from the DataGridRow that contains the cell.
                var row = cell.FindVisualParent<DataGridRow>();
                var y = row.GetIndex();

                // The flag is lowered around the write, so FocusPointChange does not reselect the
                // cell that just took focus, while bindings on LastFocusPoint still receive the
                // new point.
                _canFireFocusChange = false;
                LastFocusPoint = new Point(x, y);
                _lastFocusedPoint = LastFocusPoint;
                _canFireFocusChange = true;
            }
        }

        private void DataGrid_Cell_OnMouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // reset to zero, in order to check the caretIndex on keydown
            _lastCaretIndex = 0;
            // Leaving the event unhandled lets the click still reach the cell and its editor.
            e.Handled = false;
        }
    }
}
