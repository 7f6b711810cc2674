/*
 * Lets a C1DataGrid react to ChangeExpandStateMessage broadcasts by expanding or collapsing all of
 * its rows. Setting the attached Hook property to true hands RegistControlEvent the grid's Loaded
 * event with a callback that subscribes a handler bound to that grid. The handler is removed again
 * through the Unloaded event. Setting Hook on anything other than a C1DataGrid throws.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.Helpers;
using Cyravex.Messaging;
using Cyravex.ServiceLocation;
using Cyravex.Windows;
using C1.WPF.DataGrid;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.OrderList.Modern.Views.Behaviors
{
    internal class ExpanderAllBehavior
    {
        #region Static Fields

        public static readonly DependencyProperty HookProperty =
            DependencyProperty.RegisterAttached("Hook", typeof(bool), typeof(ExpanderAllBehavior),
                new PropertyMetadata(false, OnHookPropertyChanged));

        #endregion

        #region Methods

        public static bool GetHook(DependencyObject obj)
        {
            return (bool)obj.GetValue(HookProperty);
        }

        private static void OnChangeExpandStateMessage(ChangeExpandStateMessage message, C1DataGrid sourceGrid)
        {
            ArgumentNullException.ThrowIfNull(message);
            ArgumentNullException.ThrowIfNull(sourceGrid);

            // If the grid has no Rows collection the message is ignored; any state other than
            // ExpandAll or CollapseAll throws.
            switch (message.State)
            {
                case ExpandState.ExpandAll:
                    sourceGrid.Rows?.ExpandAll();
                    break;

                case ExpandState.CollapseAll:
                    sourceGrid.Rows?.CollapseAll();
                    break;

                default:
                    throw new ArgumentOutOfRangeException(nameof(message.State), message.State, $"Invalid value of expander state (VALUE: {message.State})");
            }
        }

        private static void OnHookPropertyChanged(DependencyObject depObject, DependencyPropertyChangedEventArgs args)
        {
            var orderListView = depObject as C1DataGrid;
            ArgumentNullException.ThrowIfNull(orderListView, nameof(args));

            if (args.NewValue == null)
            {
                return;
            }

            bool newValue = Convert.ToBoolean(args.NewValue);

            // Setting Hook back to false registers nothing and does not remove an earlier
            // subscription.
            if (newValue)
            {
                orderListView.RegistControlEvent(FrameworkElement.LoadedEvent, () => RegisterExpandChangedMessage(orderListView));
            }
        }

        private static void RegisterExpandChangedMessage(C1DataGrid sourceGrid)
        {
            ArgumentNullException.ThrowIfNull(sourceGrid);

            // When no messenger is returned, both Subscribe and Unsubscribe are skipped through
            // the null-conditional calls.
            IMessenger messenger = ServiceLocator.Current.TryGetInstance<IMessenger>();
            // The same delegate instance is kept so that Unsubscribe on Unloaded removes exactly
            // what was subscribed.
            Action<ChangeExpandStateMessage> handler = message => OnChangeExpandStateMessage(message, sourceGrid);

            messenger?.Subscribe(handler);

            sourceGrid.RegistControlEvent(FrameworkElement.UnloadedEvent, () => messenger?.Unsubscribe(handler));
        }

        public static void SetHook(DependencyObject obj, bool value)
        {
            obj.SetValue(HookProperty, value);
        }

        #endregion
    }
}
