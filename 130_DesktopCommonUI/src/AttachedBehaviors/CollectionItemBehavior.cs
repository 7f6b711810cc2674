/*
 * When Item is set on an element, the change callback takes the ItemsControl returned by
 * FindVisualParent and finds the new value's position in that control's Items. It then writes
 * Index, IsFirst and IsLast back onto the same element. These three values are recomputed only
 * when Item changes, so later inserts or removals in the collection leave them unchanged until
 * Item is set again.
 */
using Desktop.Common.UI.Extensions;
using System.Windows;
using System.Windows.Controls;

namespace Desktop.Common.UI.AttachedBehaviors
{
    /// <summary>
    /// Attached property used to track next and previous item in an ItemsControl
    /// Project/Sample:
    /// Projects TreeView List -  context menu visibility (insert project behaviour)
    /// </summary>
    public static class CollectionItemBehavior
    {
        /// <summary>
        /// This is the input property, and its change callback fills in Index, IsFirst and IsLast.
        /// </summary>
        public static readonly DependencyProperty ItemProperty =
            DependencyProperty.RegisterAttached("Item", typeof(object), typeof(CollectionItemBehavior),
                new PropertyMetadata(null, OnItemChanged));

        /// <summary>
        /// The default of -1 is also what IndexOf returns for a value that is not in Items.
        /// </summary>
        public static readonly DependencyProperty IndexProperty =
            DependencyProperty.RegisterAttached("Index", typeof(int), typeof(CollectionItemBehavior),
                new PropertyMetadata(-1));

        public static readonly DependencyProperty IsFirstProperty =
            DependencyProperty.RegisterAttached("IsFirst", typeof(bool), typeof(CollectionItemBehavior),
                new PropertyMetadata(false));

        public static readonly DependencyProperty IsLastProperty =
            DependencyProperty.RegisterAttached("IsLast", typeof(bool), typeof(CollectionItemBehavior),
                new PropertyMetadata(false));

        public static object? GetItem(DependencyObject depObj)
        {
            return depObj?.GetValue(ItemProperty);
        }

        public static void SetItem(DependencyObject depObj, object? value)
        {
            depObj?.SetValue(ItemProperty, value);
        }

        public static int GetIndex(DependencyObject depObj)
        {
            return (int)depObj?.GetValue(IndexProperty)!;
        }

        public static void SetIndex(DependencyObject depObj, int value)
        {
            depObj?.SetValue(IndexProperty, value);
        }

        public static bool GetIsFirst(DependencyObject depObj)
        {
            return (bool)depObj?.GetValue(IsFirstProperty)!;
        }

        public static void SetIsFirst(DependencyObject depObj, bool value)
        {
            depObj?.SetValue(IsFirstProperty, value);
        }

        public static bool GetIsLast(DependencyObject depObj)
        {
            return (bool)depObj?.GetValue(IsLastProperty)!;
        }

        public static void SetIsLast(DependencyObject depObj, bool value)
        {
            depObj?.SetValue(IsLastProperty, value);
        }

        /// <summary>
        /// If no ItemsControl is found, the outputs keep their previous values, which are -1 and
        /// false by default.
        /// </summary>
        private static void OnItemChanged(DependencyObject depObj, DependencyPropertyChangedEventArgs e)
        {
            var itemsControl = depObj.FindVisualParent<ItemsControl>();

            if (itemsControl == null)
            {
                return;
            }

            var o = e.NewValue;
            var index = itemsControl.Items.IndexOf(o);
            // With three items, the item at position 2 gets Index 2, IsFirst false and IsLast
            // true, and a single item is both first and last. A value that is not in Items gets -1
            // and IsLast false, unless Items is empty: then last is also -1 and IsLast becomes
            // true.
            var last = itemsControl.Items.Count - 1;

            SetIndex(depObj, index);
            SetIsFirst(depObj, index == 0);
            SetIsLast(depObj, index == last);
        }
    }
}
