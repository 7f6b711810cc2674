/*
 * Code-behind for a user control that shows bound items in its DataGrid and lets a bound point
 * pick the selected cell. Setting DataItemsSource hands the collection straight to the grid's
 * ItemsSource, and setting LastFocusPoint selects a cell at that point while _canFireFocusChange
 * is true. A preview key handler takes over Enter, Tab and the arrow keys, clearing the selection
 * and moving keyboard focus itself instead of letting the grid handle them.
 */
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Desktop.Common.UI.Extensions;

namespace Desktop.Load.UI.Frontend.LoadCycle.Views
{
    /// <summary>
    ///     Interaction logic for ReadonlyMechanicsEditorTable.xaml
    /// </summary>
    public partial class ReadonlyMechanicsEditorTable : System.Windows.Controls.UserControl
    {
        // Using a DependencyProperty as the backing store for DataItemsSource.  This enables animation, styling, binding, etc...
        public static readonly System.Windows.DependencyProperty DataItemsSourceProperty =
            System.Windows.DependencyProperty.Register(
                "DataItemsSource",
                typeof(System.Collections.IEnumerable),
                typeof(ReadonlyMechanicsEditorTable),
                new System.Windows.PropertyMetadata(null, CollectionChanged));

        // Using a DependencyProperty as the backing store for DeleteSectionCommand.  This enables animation, styling, binding, etc...
        public static readonly System.Windows.DependencyProperty DeleteSectionCommandProperty =
            System.Windows.DependencyProperty.Register("DeleteSectionCommand", typeof(System.Windows.Input.ICommand),
                typeof(ReadonlyMechanicsEditorTable), new System.Windows.PropertyMetadata(null));

        // Using a DependencyProperty as the backing store for InsertsectionCommand.  This enables animation, styling, binding, etc...
        public static readonly System.Windows.DependencyProperty InsertsectionCommandProperty =
            System.Windows.DependencyProperty.Register("InsertsectionCommand", typeof(System.Windows.Input.ICommand),
                typeof(ReadonlyMechanicsEditorTable), new System.Windows.PropertyMetadata(null));

        // Using a DependencyProperty as the backing store for LastFocusPoint.  This enables animation, styling, binding, etc...
        public static readonly System.Windows.DependencyProperty LastFocusPointProperty =
            System.Windows.DependencyProperty.Register(
                "LastFocusPoint",
                typeof(System.Windows.Point),
                typeof(ReadonlyMechanicsEditorTable),
                new System.Windows.PropertyMetadata(new System.Windows.Point(0, 0), FocusPointChange)
                );

        /// <summary>
        /// Gate for FocusPointChange; the constructor sets it to true after InitializeComponent,
        /// and nothing in this class sets it to false.
        /// </summary>
        private bool _canFireFocusChange;

        public ReadonlyMechanicsEditorTable()
        {
            this.InitializeComponent();
            _canFireFocusChange = true;
        }

        public System.Collections.IEnumerable DataItemsSource
        {
            get
            {
                return (System.Collections.IEnumerable)GetValue(DataItemsSourceProperty);
            }
            set
            {
                SetValue(DataItemsSourceProperty, value);
            }
        }

        /// <summary>
        /// Registered as the DataItemsSource change callback, so the grid follows every new bound
        /// value; a value that is not an IEnumerable reaches the grid as null.
        /// </summary>
        private static void CollectionChanged(
            System.Windows.DependencyObject d,
            System.Windows.DependencyPropertyChangedEventArgs e)
        {
            (d as ReadonlyMechanicsEditorTable).DataGrid.ItemsSource = e.NewValue as IEnumerable;
        }

        public System.Windows.Input.ICommand DeleteSectionCommand
        {
            get
            {
                return (System.Windows.Input.ICommand)GetValue(DeleteSectionCommandProperty);
            }
            set
            {
                SetValue(DeleteSectionCommandProperty, value);
            }
        }

        public System.Windows.Input.ICommand InsertsectionCommand
        {
            get
            {
                return (System.Windows.Input.ICommand)GetValue(InsertsectionCommandProperty);
            }
            set
            {
                SetValue(InsertsectionCommandProperty, value);
            }
        }

        public System.Windows.Point LastFocusPoint
        {
            get
            {
                return (System.Windows.Point)GetValue(LastFocusPointProperty);
            }
            set
            {
                SetValue(LastFocusPointProperty, value);
            }
        }

        /// <summary>
        /// WPF calls this only when the point actually changes, so setting the same point again
        /// does not reselect. Both coordinates are cast to int, which truncates, and Y is passed
        /// first, then X. Example: a point of (2.7, 1.0) calls SelectCellByIndex(1, 2).
        /// </summary>
        private static void FocusPointChange(
            System.Windows.DependencyObject d,
            System.Windows.DependencyPropertyChangedEventArgs e)
        {
            var ctrl = d as ReadonlyMechanicsEditorTable;
            if (ctrl != null && ctrl._canFireFocusChange)
            {
                var point = (System.Windows.Point)e.NewValue;
                ctrl.DataGrid.SelectCellByIndex((int)point.Y, (int)point.X);
            }
        }

        /// <summary>
        /// Clears the grid's selected cells before asking the focused element to move focus in the
        /// given direction. It always returns true, so the caller marks the key as handled and the
        /// grid's own handling of that key does not run.
        /// </summary>
        private bool MoveFocus(object sender, System.Windows.Input.FocusNavigationDirection direction)
        {
            var element = sender as System.Windows.UIElement;
            DataGrid.SelectedCells.Clear();
            element.MoveFocus(new System.Windows.Input.TraversalRequest(direction));
            return true;
        }

        /// <summary>
        /// PreviewKeyDown tunnels, so this runs before the DataGrid processes the key. Enter and
        /// Tab both move to the next element, so Enter acts like Tab here, and the arrows move in
        /// their own direction, starting from e.OriginalSource, the element that had focus. Other
        /// keys are left unhandled for the grid.
        /// </summary>
        private void DataGrid_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            switch (e.Key)
            {
                case System.Windows.Input.Key.Enter:
                case System.Windows.Input.Key.Tab:
                    e.Handled = MoveFocus(e.OriginalSource, FocusNavigationDirection.Next);
                    break;
                case System.Windows.Input.Key.Up:
                    e.Handled = MoveFocus(e.OriginalSource, FocusNavigationDirection.Up);
                    break;
                case System.Windows.Input.Key.Down:
                    e.Handled = MoveFocus(e.OriginalSource, FocusNavigationDirection.Down);
                    break;
                case System.Windows.Input.Key.Right:
                    e.Handled = MoveFocus(e.OriginalSource, FocusNavigationDirection.Right);
                    break;
                case System.Windows.Input.Key.Left:
                    e.Handled = MoveFocus(e.OriginalSource, FocusNavigationDirection.Left);
                    break;
                default:
                    e.Handled = false;
                    break;
            }
        }
    }
}
