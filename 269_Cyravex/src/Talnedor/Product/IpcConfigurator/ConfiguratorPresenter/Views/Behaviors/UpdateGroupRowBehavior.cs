/*
 * Refreshes C1 DataGrid group rows when they collapse. When ByCollapsed becomes true on a
 * DataGridGroupRowPresenter, its Loaded event is hooked. On Loaded, the presenter's group row gets
 * a visibility handler, and Unloaded removes it. Each collapse then calls Refresh(true, true,
 * true) on the group row.
 */
using System;
using System.Windows;

using C1.WPF;
using C1.WPF.DataGrid;

namespace Cyravex.Talnedor.Product.IpcConfigurator.ConfiguratorPresenter.Views.Behaviors
{
    internal class UpdateGroupRowBehavior
    {
        public static readonly DependencyProperty ByCollapsedProperty =
            DependencyProperty.RegisterAttached("ByCollapsed", typeof(bool), typeof(UpdateGroupRowBehavior),
                new PropertyMetadata(false, OnByCollapsedPropertyChanged));

        public static bool GetByCollapsed(DependencyObject obj)
        {
            return (bool)obj.GetValue(ByCollapsedProperty);
        }

        private static void OnByCollapsedPropertyChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs args)
        {
            var dataGridGroupRowPresenter = dependencyObject as DataGridGroupRowPresenter;
            if (dataGridGroupRowPresenter == null)
            {
                return;
            }

            var newValue = (bool)args.NewValue;
            var oldValue = (bool)args.OldValue;

            // Only false-to-true and true-to-false changes touch the Loaded subscription; the
            // default is false.
            if (newValue && (!oldValue))
            {
                dataGridGroupRowPresenter.Loaded += RegistEvents;
            }
            else if ((!newValue) && oldValue)
            {
                dataGridGroupRowPresenter.Loaded -= RegistEvents;
            }
        }

        private static void OnGroupRowsVisibilityChanged(object sender, PropertyChangedEventArgs<Visibility> args)
        {
            if (sender is not DataGridGroupRow dataGridGroupRow || dataGridGroupRow.Presenter == null)
            {
                return;
            }

            // The flag is read again at event time, so turning ByCollapsed off stops refreshes
            // even though the handler stays attached until Unloaded. Expanding a group never
            // refreshes it.
            if (GetByCollapsed(dataGridGroupRow.Presenter) && Visibility.Collapsed == args.NewValue)
            {
                dataGridGroupRow.Refresh(true, true, true);
            }
        }

        private static void RegistEvents(object sender, RoutedEventArgs args)
        {
            ArgumentNullException.ThrowIfNull(sender as DataGridGroupRowPresenter, nameof(sender));
            var dataGridRowPresenter = sender as DataGridGroupRowPresenter;

            // A presenter whose Row is not a group row gets neither the visibility handler nor the
            // Unloaded subscription.
            if (dataGridRowPresenter.Row is not DataGridGroupRow groupRow)
            {
                return;
            }

            groupRow.GroupRowsVisibilityChanged += OnGroupRowsVisibilityChanged;
            dataGridRowPresenter.Unloaded += UnregistEvents;
        }

        public static void SetByCollapsed(DependencyObject obj, bool value)
        {
            obj.SetValue(ByCollapsedProperty, value);
        }

        private static void UnregistEvents(object sender, RoutedEventArgs args)
        {
            ArgumentNullException.ThrowIfNull(sender as DataGridGroupRowPresenter, nameof(sender));
            var dataGridRowPresenter = sender as DataGridGroupRowPresenter;

            // The presenter's Row is checked again at unload; nothing is removed unless it is
            // still a group row.
            if (dataGridRowPresenter.Row is not DataGridGroupRow groupRow)
            {
                return;
            }

            groupRow.GroupRowsVisibilityChanged -= OnGroupRowsVisibilityChanged;
            dataGridRowPresenter.Unloaded -= UnregistEvents;
        }
    }
}
