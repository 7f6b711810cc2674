/*
 * Runs an ICommand whenever a ListBox or DataGrid changes its selection, and passes the control's
 * selected items as the command parameter. Setting the attached Command on a Selector hooks
 * SelectionChanged and Unloaded. On Unloaded, those handlers are swapped for a one-shot Loaded
 * handler that restores them, so the hooks follow the element in and out of the visual tree. The
 * command is read from the element at event time, so replacing it needs no rewiring.
 */
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace Cyravex.Windows.Behaviors
{
    public class MutliSelectionCommandBehavior
    {
        public static readonly DependencyProperty CommandProperty =
            DependencyProperty.RegisterAttached("Command", typeof (ICommand), typeof (MutliSelectionCommandBehavior), new PropertyMetadata(OnMutliSelectionCommandChanged));

        public static ICommand GetCommand(DependencyObject obj)
        {
            return (ICommand) obj.GetValue(CommandProperty);
        }

        /// <summary>
        /// Only ListBox, which ListView derives from, and DataGrid expose SelectedItems here. Any
        /// other owner, such as a ComboBox, gets a fresh empty ArrayList, so the command still runs
        /// but sees no items.
        /// </summary>
        private static IList GetSelectedItems(object selectedItemsOwner)
        {
            var listBox = selectedItemsOwner as ListBox;

            if (listBox != null)
                return listBox.SelectedItems;

            var dataGrid = selectedItemsOwner as DataGrid;

            if (dataGrid != null)
                return dataGrid.SelectedItems;

            return new ArrayList();
        }

        private static void OnMutliSelectionCommandChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = d as Selector;

            if (control == null)
                return;

            // Each change of the Command property calls back here, so removing before adding keeps
            // one subscription per handler however often the command is set. Setting the command
            // to null still leaves the handlers attached, and OnSelectionChanged then returns
            // early.
            control.SelectionChanged -= OnSelectionChanged;
            control.Unloaded -= OnUnloaded;
            control.SelectionChanged += OnSelectionChanged;
            control.Unloaded += OnUnloaded;
        }

        private static void OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var selectedItems = GetSelectedItems(sender);

            var ownerDepObject = sender as DependencyObject;

            if (ownerDepObject == null)
                return;

            var command = GetCommand(ownerDepObject);

            if (command == null)
                return;

            var parameter = selectedItems;

            if (command.CanExecute(parameter))
            {
                command.Execute(parameter);
            }
        }

        /// <summary>
        /// Unloaded removes both handlers; Loaded adds them again, so an element that is loaded
        /// again still runs the command.
        /// </summary>
        private static void OnUnloaded(object sender, RoutedEventArgs e)
        {
            var control = sender as Selector;

            if (control == null)
                return;

            control.SelectionChanged -= OnSelectionChanged;
            control.Unloaded -= OnUnloaded;
            control.Loaded -= OnLoaded;
            control.Loaded += OnLoaded;
        }

        private static void OnLoaded(object sender, RoutedEventArgs e)
        {
            var control = sender as Selector;

            if (control == null)
                return;

            control.Loaded -= OnLoaded;
            control.SelectionChanged -= OnSelectionChanged;
            control.Unloaded -= OnUnloaded;
            control.SelectionChanged += OnSelectionChanged;
            control.Unloaded += OnUnloaded;
        }

        public static void SetCommand(DependencyObject obj, ICommand value)
        {
            obj.SetValue(CommandProperty, value);
        }
    }
}
