/*
 * Searches the visual tree below an element for descendants of a given type. FindChildOfType
 * returns the first match in depth-first order. FindChildrenOfType lazily yields every match, but
 * does not look inside a match's own children. Both walk the live tree through VisualTreeHelper.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace Siemens.Dalrilin.CPD.Common.Ui.Helpers
{
    public static class WpfExtensions
    {
        public static T FindChildOfType<T>(this DependencyObject originalSource) where T : DependencyObject
        {
            var foundChild = originalSource as T;

            // A null source returns null. A source that is itself a T is returned as the match,
            // without searching further.
            if (originalSource == null || foundChild != null)
                return foundChild;

            var childCount = VisualTreeHelper.GetChildrenCount(originalSource);

            for (var i = 0; i < childCount; i++)
            {
                var child = VisualTreeHelper.GetChild(originalSource, i);

                if (child == null)
                    continue;

                if (child is T)
                {
                    foundChild = child as T;
                    break;
                }

                // The recursion searches a child's whole subtree before moving to the next
                // sibling. The first hit found this way ends the loop.
                var grandChild = FindChildOfType<T>(child);

                if (grandChild != null)
                {
                    foundChild = grandChild;
                    break;
                }
            }

            return foundChild;
        }

        /// <summary>
        /// Because this is an iterator, nothing runs until it is enumerated, and the tree is read
        /// at that time.
        /// </summary>
        public static IEnumerable<T> FindChildrenOfType<T>(this DependencyObject originalSource) where T : DependencyObject
        {
            var foundChild = originalSource as T;

            if (originalSource == null)
                yield break;

            // A source that is itself a T yields nothing. FindChildOfType behaves differently and
            // returns such a source.
            if (foundChild != null)
                yield break;

            var childCount = VisualTreeHelper.GetChildrenCount(originalSource);

            for (var i = 0; i < childCount; i++)
            {
                var child = VisualTreeHelper.GetChild(originalSource, i);

                if (child == null)
                    continue;

                // A matching child is yielded, and its subtree is not searched. A T nested inside
                // another T is therefore not returned.
                if (child is T)
                {
                    foundChild = child as T;
                    yield return foundChild;
                }
                else
                {
                    var grandChildren = FindChildrenOfType<T>(child);

                    foreach (var grandChild in grandChildren)
                    {
                        yield return grandChild;
                    }
                }
            }
        }
    }
}
