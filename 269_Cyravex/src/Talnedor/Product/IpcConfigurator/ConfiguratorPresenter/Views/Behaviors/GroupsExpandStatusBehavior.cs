/*
 * Keeps the expanded or collapsed state of C1DataGrid group rows in a dictionary keyed by each
 * group's DataItem, with expand as the default. Setting GroupsStatus on a grid subscribes to its
 * row collection. On each rows change, every group row is hooked for visibility changes and given
 * its stored state if one exists, then run through the visibility handler. That handler stores the
 * current state for known keys, and opens unknown groups and adds them as true. After one pass,
 * every group with a DataItem therefore has an entry.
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
    public class GroupsExpandStatusBehavior
    {
        public static readonly DependencyProperty GroupsStatusProperty =
            DependencyProperty.RegisterAttached("GroupsStatus", typeof(IDictionary<object, bool>), typeof(GroupsExpandStatusBehavior),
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
        /// Runs on each change of the grid's rows; only the group rows present at that moment are
        /// hooked and restored.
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
                // A stored true sets Visible and a stored false sets Collapsed. With no entry, the
                // row keeps its visibility until the handler call below.
                if (row.DataItem != null && status != null && status.TryGetValue(row.DataItem, out expanded))
                {
                    row.GroupRowsVisibility = expanded ? Visibility.Visible : Visibility.Collapsed;
                }

                // The handler ignores the args and reads the row itself. This call makes each
                // group either record its state or be opened and added.
                OnGroupRowsVisibilityChanged(row, new PropertyChangedEventArgs<Visibility> { NewValue = Visibility.Visible });
            });
        }

        private static void OnGroupRowsVisibilityChanged(object sender, PropertyChangedEventArgs<Visibility> args)
        {
            // Non-group senders and groups without a DataItem are skipped, because the DataItem is
            // the dictionary key.
            if ((sender as DataGridGroupRow)?.DataItem == null)
            {
                return;
            }

            var groupsStatus = GetGroupsStatus((sender as DataGridGroupRow)?.DataGrid);

            var key = (sender as DataGridGroupRow)?.DataItem;
            var visibility = (sender as DataGridGroupRow)?.GroupRowsVisibility;

            if (groupsStatus != null)
            {
                if (groupsStatus.ContainsKey(key))
                {
                    // now restore the open group state
                    groupsStatus.SetKeyValue(key, IsExpanded(visibility ?? Visibility.Visible));
                }
                else
                {
                    // open the group
                    (sender as DataGridGroupRow).GroupRowsVisibility = Visibility.Visible;

                    var newEntry = new System.Collections.Generic.KeyValuePair<object, bool>(key, IsExpanded((sender as DataGridGroupRow).GroupRowsVisibility));

                    // add it to the dictionary
                    if (!groupsStatus.ContainsKey(newEntry.Key))
                    {
                        groupsStatus.Add(newEntry);
                    }
                }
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

            // Only null-to-value and value-to-null changes touch the subscription; the handlers
            // read whatever dictionary is currently set on the grid.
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
