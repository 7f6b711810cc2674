/*
 * Re-reads one binding on an element whenever one of a set of items raises PropertyChanged.
 * Setting Items subscribes to the element's Loaded event. On Loaded, a handler goes onto each
 * INotifyPropertyChanged item, and the actions that undo them are kept in the private ItemHandlers
 * property. Unloaded runs those actions. A property change, optionally filtered by the
 * UpdateProperties names, calls UpdateTarget on the binding or multibinding of TargetProperty, so
 * the target value is recomputed even though the binding's source path has not changed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;

using Cyravex.Windows;

namespace Cyravex.Talnedor.Product.IpcConfigurator.ConfiguratorPresenter.Views.Behaviors
{
    public class UpdateByItemsBehavior
    {
        /// <summary>
        /// The callback does nothing because TargetProperty and UpdateProperties are read only when
        /// an item changes, so changing them needs no resubscription.
        /// </summary>
        public static readonly DependencyProperty TargetPropertyProperty =
            DependencyProperty.RegisterAttached("TargetProperty", typeof(DependencyProperty), typeof(UpdateByItemsBehavior),
                new PropertyMetadata((o, args) => { }));

        public static readonly DependencyProperty ItemsProperty =
            DependencyProperty.RegisterAttached("Items", typeof(IEnumerable<object>), typeof(UpdateByItemsBehavior),
                new PropertyMetadata(OnIpcOptionsChanged));

        public static readonly DependencyProperty UpdatePropertiesProperty =
            DependencyProperty.RegisterAttached("UpdateProperties", typeof(string[]), typeof(UpdateByItemsBehavior),
                new PropertyMetadata((o, args) => { }));

        /// <summary>
        /// Holds one action per hooked item, each removing that item's handler.
        /// </summary>
        private static readonly DependencyProperty ItemHandlersProperty =
            DependencyProperty.RegisterAttached("ItemHandlers", typeof(List<Action>), typeof(UpdateByItemsBehavior),
                new PropertyMetadata(null));

        public static IEnumerable<object> GetItems(DependencyObject obj)
        {
            return (IEnumerable<object>)obj.GetValue(ItemsProperty);
        }

        public static DependencyProperty GetTargetProperty(DependencyObject obj)
        {
            return (DependencyProperty)obj.GetValue(TargetPropertyProperty);
        }

        public static string[] GetUpdateProperties(DependencyObject obj)
        {
            return (string[])obj.GetValue(UpdatePropertiesProperty);
        }

        private static void OnItemDataContextChanged(FrameworkElement frameworkElement, PropertyChangedEventArgs args)
        {
            string[] properties;

            try
            {
                // A notification raised off the element's dispatcher thread is ignored, not
                // marshalled.
                if (!frameworkElement.CheckAccess())
                {
                    return;
                }

                properties = GetUpdateProperties(frameworkElement);
            }
            catch (Exception)
            {
                // Any exception while checking access or reading UpdateProperties makes this
                // notification be skipped.
                return;
            }

            // A null UpdateProperties lets every property name through, and an empty array blocks
            // all of them. Example: with {"Price"}, a change to "Name" is skipped.
            if (properties != null && args != null && !properties.Contains(args.PropertyName))
            {
                return;
            }

            var dependencyProperty = GetTargetProperty(frameworkElement);
            if (dependencyProperty == null)
            {
                return;
            }

            var bindingExpression = BindingOperations.GetBindingExpression(frameworkElement, dependencyProperty);

            // The single binding wins; the multibinding is tried only when no single binding is
            // set.
            if (bindingExpression != null)
            {
                bindingExpression.UpdateTarget();
            }
            else
            {
                var multiBindingExpression = BindingOperations.GetMultiBindingExpression(frameworkElement, dependencyProperty);

                multiBindingExpression?.UpdateTarget();
            }
        }

        private static void OnIpcOptionsChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs args)
        {
            var element = dependencyObject as FrameworkElement;
            if (element == null)
            {
                return;
            }

            var newValue = args.NewValue;
            var oldValue = args.OldValue;

            // Only null/non-null changes matter. Items replaced by another non-null collection are
            // hooked on the next Loaded.
            if (newValue != null && oldValue == null)
            {
                // we have just been set, hook up the watchers
                element.Loaded += RegistEvents;
            }
            else if (newValue == null && oldValue != null)
            {
                // we have been un-set
                element.Loaded -= RegistEvents;
            }
        }

        private static void RegistEvents(object sender, RoutedEventArgs args)
        {
            // Throws when the sender is not a FrameworkElement.
            ArgumentNullException.ThrowIfNull(sender as FrameworkElement, nameof(sender));
            var frameworkElement = sender as FrameworkElement;

            RegistItemsSelectedState(frameworkElement);

            frameworkElement.Unloaded += UnregistEvents;
        }

        private static void RegistItemsSelectedState(FrameworkElement frameworkElement)
        {
            if (frameworkElement == null)
            {
                return;
            }

            // Removing the handlers from an earlier Loaded first means an element that loads again
            // holds only one handler per item.
            UnhookItems(frameworkElement);

            var items = GetItems(frameworkElement);
            if (items == null)
            {
                return;
            }

            var unhooks = new List<Action>();
            // ToList takes a snapshot, so items added later are hooked only on the next Loaded.
            // Items without INotifyPropertyChanged are skipped.
            foreach (var item in items.OfType<INotifyPropertyChanged>().ToList())
            {
                // The handler captures the element, so each hooked item keeps a reference to it
                // until the unhook action runs.
                PropertyChangedEventHandler handler = (sender, args) => OnItemDataContextChanged(frameworkElement, args);
                item.PropertyChanged += handler;
                // The unhook closes over this same handler instance, so -= removes exactly it.
                unhooks.Add(() => item.PropertyChanged -= handler);
            }

            frameworkElement.SetValue(ItemHandlersProperty, unhooks);
        }

        private static void UnhookItems(FrameworkElement frameworkElement)
        {
            var unhooks = (List<Action>)frameworkElement.GetValue(ItemHandlersProperty);
            if (unhooks == null)
            {
                return;
            }

            foreach (var unhook in unhooks)
            {
                unhook();
            }

            // Clearing the list makes a second UnhookItems call do nothing.
            frameworkElement.ClearValue(ItemHandlersProperty);
        }

        public static void SetItems(DependencyObject obj, IEnumerable<object> value)
        {
            obj.SetValue(ItemsProperty, value);
        }

        public static void SetTargetProperty(DependencyObject obj, DependencyProperty value)
        {
            obj.SetValue(TargetPropertyProperty, value);
        }

        public static void SetUpdateProperties(DependencyObject obj, string[] value)
        {
            obj.SetValue(UpdatePropertiesProperty, value);
        }

        private static void UnregistEvents(object sender, RoutedEventArgs args)
        {
            ArgumentNullException.ThrowIfNull(sender as FrameworkElement, nameof(sender));
            var frameworkElement = sender as FrameworkElement;

            UnhookItems(frameworkElement);

            // Loaded stays subscribed, so loading again registers both the item handlers and this
            // Unloaded handler anew.
            frameworkElement.Unloaded -= UnregistEvents;
        }
    }
}
