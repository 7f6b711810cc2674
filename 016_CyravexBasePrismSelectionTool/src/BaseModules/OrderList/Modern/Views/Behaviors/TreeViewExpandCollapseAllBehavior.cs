/*
 * Applies expand-all and collapse-all requests sent through the messenger to a SelectedTreeView,
 * in the same way ExpanderAllBehavior does for a grid. A true Hook arms the view at Loaded. At
 * that point a handler capturing the view is subscribed to ChangeExpandStateMessage, and it is
 * unsubscribed again on Unloaded. Setting Hook on any other element type throws at once.
 */
using System;
using System.Windows;
using Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.Helpers;
using Cyravex.Messaging;
using Cyravex.ServiceLocation;
using Cyravex.Windows;
using C1.WPF.DataGrid;
using System.Windows.Controls;
using Cyravex.Windows.Controls.TreeViews;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.Views.Behaviors
{
    internal class TreeViewExpandCollapseAllBehavior
    {
        #region Static Fields

        public static readonly DependencyProperty HookProperty =
            DependencyProperty.RegisterAttached("Hook", typeof(bool), typeof(TreeViewExpandCollapseAllBehavior),
                new PropertyMetadata(false, OnHookPropertyChanged));

        #endregion

        #region Methods

        public static bool GetHook(DependencyObject obj)
        {
            return (bool)obj.GetValue(HookProperty);
        }

        private static void OnChangeExpandStateMessage(ChangeExpandStateMessage message, SelectedTreeView treeView)
        {
            ArgumentNullException.ThrowIfNull(message);
            ArgumentNullException.ThrowIfNull(treeView);

            // Unlike the grid variant there is no child collection to null-check: ExpandAll and
            // CollapseAll are called on the view itself, and unknown states throw.
            switch (message.State)
            {
                case ExpandState.ExpandAll:
                    treeView.ExpandAll();
                    break;

                case ExpandState.CollapseAll:
                    treeView.CollapseAll();
                    break;

                default:
                    throw new ArgumentOutOfRangeException(nameof(message.State), message.State, $"Invalid value of expander state (VALUE: {message.State})");
            }
        }

        private static void OnHookPropertyChanged(DependencyObject depObject, DependencyPropertyChangedEventArgs args)
        {
            var orderListView = depObject as SelectedTreeView;
            ArgumentNullException.ThrowIfNull(orderListView, nameof(args));

            // A null new value and false both leave the view without a subscription; turning Hook
            // off does not undo one made earlier.
            if (args.NewValue == null)
            {
                return;
            }

            bool newValue = Convert.ToBoolean(args.NewValue);

            if (newValue)
            {
                orderListView.RegistControlEvent(FrameworkElement.LoadedEvent, () => RegisterExpandChangedMessage(orderListView));
            }
        }

        private static void RegisterExpandChangedMessage(SelectedTreeView treeView)
        {
            ArgumentNullException.ThrowIfNull(treeView);

            IMessenger messenger = ServiceLocator.Current.TryGetInstance<IMessenger>();
            // Captured once so that the Unloaded callback passes the identical delegate to
            // Unsubscribe.
            Action<ChangeExpandStateMessage> handler = message => OnChangeExpandStateMessage(message, treeView);

            messenger?.Subscribe(handler);

            // Unsubscription is tied to Unloaded so the messenger stops calling into a view that
            // has left the visual tree.
            treeView.RegistControlEvent(FrameworkElement.UnloadedEvent, () => messenger?.Unsubscribe(handler));
        }

        public static void SetHook(DependencyObject obj, bool value)
        {
            obj.SetValue(HookProperty, value);
        }

        #endregion
    }
}
