/*
 * Keeps the expanded state of tree items tied to business objects, stored per object Id and per
 * context. Setting the attached Target on a TreeViewItem defers work to its Loaded event. At that
 * point the stored state is applied, and Expanded and Collapsed handlers are registered to write
 * later changes back. The Context attached property splits the stored state, so one object can be
 * open in one context and closed in another.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.Helpers;
using Cyravex.Base.Prism.SelectionTool.Structures;
using Cyravex.Plugin;
using Cyravex.ServiceLocation;
using Cyravex.Windows;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.Views.Behaviors
{
    public class ExpanderToBusinessBehavior
    {
        #region Static Fields

        public static readonly DependencyProperty TargetProperty =
            DependencyProperty.RegisterAttached("Target", typeof(IIdentifiable<string>), typeof(ExpanderToBusinessBehavior),
                new PropertyMetadata(null, OnTargetPropertyChanged));

        public static readonly DependencyProperty ContextProperty =
            DependencyProperty.RegisterAttached("Context", typeof(ExpanderContext), typeof(ExpanderToBusinessBehavior),
                new PropertyMetadata(ExpanderContext.Undefined));

        /// <summary>
        /// Static and created lazily on first access from the service locator; once created, this
        /// one storage instance serves every tree item.
        /// </summary>
        private static IExpanderSyncPersistentStorage _storage;

        #endregion

        #region Properties

        private static IExpanderSyncPersistentStorage Storage
        {
            get
            {
                if (_storage is not null)
                {
                    return _storage;
                }

                var storageContainer = ServiceLocator.Current.GetInstance<IPersistentStorageContainer>();

                _storage = new ExpanderSyncPersistentStorage(storageContainer);

                return _storage;
            }
        }

        #endregion

        #region Methods

        public static ExpanderContext GetContext(DependencyObject obj)
        {
            // A null value maps to Undefined, the same value the metadata uses as its default.
            var result = obj.GetValue(ContextProperty);
            if (result == null)
            {
                return ExpanderContext.Undefined;
            }

            return (ExpanderContext)result;
        }

        public static IIdentifiable<string> GetTarget(DependencyObject obj)
        {
            return (IIdentifiable<string>)obj.GetValue(TargetProperty);
        }

        private static void InitTreeItemState(TreeViewItem treeItem, IIdentifiable<string> businessElement)
        {
            ArgumentNullException.ThrowIfNull(treeItem);
            ArgumentNullException.ThrowIfNull(businessElement);

            // Reads the state for this object's Id in the item's context at load time, so a
            // Context set later is seen only by the sync handlers.
            treeItem.IsExpanded = Storage.GetExpanderState(businessElement.Id, GetContext(treeItem), true);

            // Both events share one handler because it reads IsExpanded after the change rather
            // than which event fired.
            treeItem.RegistControlEvent(TreeViewItem.ExpandedEvent, () => SyncExpanderState(treeItem, businessElement));
            treeItem.RegistControlEvent(TreeViewItem.CollapsedEvent, () => SyncExpanderState(treeItem, businessElement));
        }

        private static void OnTargetPropertyChanged(DependencyObject depObject, DependencyPropertyChangedEventArgs args)
        {
            var treeItem = depObject as TreeViewItem;
            if (treeItem == null)
            {
                return;
            }

            // Only a non-null IIdentifiable target arms the item; clearing Target registers
            // nothing.
            var businessElement = args.NewValue as IIdentifiable<string>;
            if (businessElement == null)
            {
                return;
            }

            treeItem.RegistControlEvent(FrameworkElement.LoadedEvent, () => InitTreeItemState(treeItem, businessElement));
        }

        public static void SetContext(DependencyObject obj, ExpanderContext value)
        {
            obj.SetValue(ContextProperty, value);
        }

        public static void SetTarget(DependencyObject obj, IIdentifiable<string> value)
        {
            obj.SetValue(TargetProperty, value);
        }

        private static void SyncExpanderState(TreeViewItem treeItem, IIdentifiable<string> businessElement)
        {
            ArgumentNullException.ThrowIfNull(treeItem);
            ArgumentNullException.ThrowIfNull(businessElement);

            // Nothing is stored when the item is outside a TreeView or the tree's ItemsSource is
            // empty, so events raised while the tree has no items leave the saved state unchanged.
            if (!HasParentItems(treeItem))
            {
                return;
            }

            Storage.SetExpanderState(businessElement.Id, treeItem.IsExpanded, GetContext(treeItem));
        }

        private static bool HasParentItems(TreeViewItem treeItem)
        {
            ArgumentNullException.ThrowIfNull(treeItem);

            var parentTreeView = treeItem.TryFindParent<TreeView>();
            if (parentTreeView == null)
            {
                return false;
            }

            // OfType<object>() turns the non-generic ItemsSource into a sequence so that Any can
            // test for at least one item.
            return parentTreeView.ItemsSource.OfType<object>().Any();
        }

        #endregion
    }
}
