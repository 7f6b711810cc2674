/*
 * Keeps the expanded or collapsed state of C1DataGrid group rows in a dictionary keyed by each
 * group's DataItem. Setting GroupsStatus on a grid subscribes to its row collection. Whenever the
 * rows change, each group row is hooked for visibility changes, given its stored state if its key
 * is present, and then passed through the same visibility handler. Groups whose key is missing are
 * collapsed and never added, so only keys the caller put into the dictionary are tracked.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;

using C1.WPF;
using C1.WPF.DataGrid;

using Cyravex.Collections.Generic;

namespace Cyravex.Talnedor.Product.IpcConfigurator.ConfiguratorPresenter.Views.Behaviors
{
    public class AdditionalGroupsExpandStatusBehavior
    {
        public static readonly DependencyProperty GroupsStatusProperty =
            DependencyProperty.RegisterAttached("GroupsStatus", typeof(IDictionary<object, bool>), typeof(AdditionalGroupsExpandStatusBehavior),
                new PropertyMetadata(OnGroupStateChanged));

        public static IDictionary<object, bool> GetGroupsStatus(DependencyObject obj)
        {
            return (IDictionary<object, bool>)obj?.GetValue(GroupsStatusProperty);
        }

        private static bool IsExpanded(Visibility visibility)
        {
            return visibility == Visibility.Visible;
        }

        /// <summary>
        /// Runs on each change of the grid's rows, so rows created by regrouping or reloading pick
        /// up their stored state.
        /// </summary>
        private static void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            var collection = sender as DataGridRowCollection;
            if (collection == null)
            {
                return;
            }

            if (!collection.Any())
            {
                return;
            }

            var rows = collection.OfType<DataGridGroupRow>().ToList();

            // hook up the event so that it will always be notified in the future when one of the expanders changes
            rows.ForEach(row => row.GroupRowsVisibilityChanged += OnGroupRowsVisibilityChanged);

            // expand/collapse the state to fit what we want
            rows.ForEach(row =>
            {
                var status = GetGroupsStatus(row.DataGrid);
                bool expanded;
                // A stored true sets Visible and a stored false sets Collapsed. A key with no
                // entry leaves the visibility as it is, and the handler call below decides what
                // happens to it.
                if (row.DataItem != null && status != null && status.TryGetValue(row.DataItem, out expanded))
                {
                    row.GroupRowsVisibility = expanded ? Visibility.Visible : Visibility.Collapsed;
                }

                // The handler reads the row's own GroupRowsVisibility and ignores the args, so the
                // NewValue given here has no effect. This call records the state just applied, or
                // collapses a group that has no entry.
                OnGroupRowsVisibilityChanged(row, new PropertyChangedEventArgs<Visibility> { NewValue = Visibility.Collapsed });
            });
        }

        private static void OnGroupRowsVisibilityChanged(object sender, PropertyChangedEventArgs<Visibility> args)
        {
            if (sender is not DataGridGroupRow dataGridGroupRow || dataGridGroupRow.DataItem == null)
            {
                return;
            }

            var groupsStatus = GetGroupsStatus(dataGridGroupRow.DataGrid);
            if (groupsStatus == null)
            {
                return;
            }

            var key = dataGridGroupRow.DataItem;

            // A tracked key follows the user's toggles; for example, expanding a tracked group
            // stores true.
            if (groupsStatus.ContainsKey(key))
            {
                // now restore the open group state
                groupsStatus.SetKeyValue(key, IsExpanded(dataGridGroupRow.GroupRowsVisibility));
            }
            else
            {
                // close the group
                dataGridGroupRow.GroupRowsVisibility = Visibility.Collapsed;
            }
        }

        private static void OnGroupStateChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs args)
        {
            var dataGrid = dependencyObject as C1DataGrid;
            if (dataGrid == null)
            {
                return;
            }

            var newValue = args.NewValue;
            var oldValue = args.OldValue;

            // Only null-to-value and value-to-null changes touch the subscription. Swapping one
            // dictionary for another keeps the existing one, which still works because the
            // handlers always read the current dictionary from the grid.
            if (newValue != null && oldValue == null)
            {
                // we have just been set, hook up the watchers
                dataGrid.Rows.CollectionChanged += OnCollectionChanged;
            }
            else if (newValue == null && oldValue != null)
            {
                // we have been un-set
                dataGrid.Rows.CollectionChanged -= OnCollectionChanged;
            }
        }

        public static void SetGroupsStatus(DependencyObject dependencyObject, IDictionary<object, bool> value)
        {
            dependencyObject?.SetValue(GroupsStatusProperty, value);
        }
    }
}
