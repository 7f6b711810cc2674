using System.Linq;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Desktop.Common.UI.Extensions
{
    /// <summary>
    /// Walks the visual tree up to the parents and down to the children of an element.
    /// </summary>
    public static class VisualTreeExtensions
    {
        /// <summary>
        /// Returns the nearest parent of type T (not the element itself), or null. Elements that are no Visual
        /// (e.g. a Run) continue through their logical parent.
        /// </summary>
        public static T FindVisualParent<T>(this DependencyObject child) where T : DependencyObject
        {
            var parent = GetParent(child);
            while (parent != null && parent is not T)
            {
                parent = GetParent(parent);
            }

            return parent as T;
        }

        /// <summary>
        /// Returns the nearest parent of type T that matches the predicate (not the element itself), or null
        /// (162's wiring editor looks for the enclosing top-level device or shared-size scope).
        /// </summary>
        public static T FindVisualParent<T>(this DependencyObject child, Func<T, bool> predicate) where T : DependencyObject
        {
            var parent = child.FindVisualParent<T>();
            while (parent != null && !predicate(parent))
            {
                parent = parent.FindVisualParent<T>();
            }

            return parent;
        }

        /// <summary>
        /// Returns the first descendant of type T, depth first in child order, that matches the predicate (any,
        /// without one); null when none does.
        /// </summary>
        public static T FindVisualChild<T>(this DependencyObject parent, Func<T, bool> predicate = null) where T : DependencyObject
        {
            return parent.FindVisualChildren<T>().FirstOrDefault(predicate ?? (_ => true));
        }

        /// <summary>
        /// Returns all descendants of type T, depth first in child order; null gives none.
        /// </summary>
        public static IEnumerable<T> FindVisualChildren<T>(this DependencyObject parent) where T : DependencyObject
        {
            if (parent == null)
            {
                yield break;
            }

            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                var child = VisualTreeHelper.GetChild(parent, i);
                if (child is T found)
                {
                    yield return found;
                }

                foreach (var descendant in FindVisualChildren<T>(child))
                {
                    yield return descendant;
                }
            }
        }

        /// <summary>
        /// Returns the nearest parent ScrollViewer that shows its vertical scroll bar, skipping nested scroll
        /// viewers that have nothing to scroll; null when there is none.
        /// </summary>
        public static ScrollViewer FindVisualParentScrollViewerWithVisibleVerticalScrollBar(this DependencyObject child)
        {
            var scrollViewer = child.FindVisualParent<ScrollViewer>();
            while (scrollViewer != null && scrollViewer.ComputedVerticalScrollBarVisibility != Visibility.Visible)
            {
                scrollViewer = scrollViewer.FindVisualParent<ScrollViewer>();
            }

            return scrollViewer;
        }

        private static DependencyObject GetParent(DependencyObject child)
        {
            if (child == null)
            {
                return null;
            }

            return child is Visual || child is System.Windows.Media.Media3D.Visual3D
                ? VisualTreeHelper.GetParent(child) ?? LogicalTreeHelper.GetParent(child)
                : LogicalTreeHelper.GetParent(child);
        }
    }
}
