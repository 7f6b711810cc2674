using System.Collections.Generic;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup.Primitives;
using System.Windows.Media;
using System.Linq;

namespace Cyravex.Windows
{
    /// <summary>
    ///   Allows one to find parent UI elements in the Visual Tree, as well as
    ///   to enumerate a DependencyObject's properties that are set to a Binding.
    /// </summary>
    public static class DependencyObjectHelper
    {
        /// <summary>
        ///   Searches the visual tree below the specified parent for the first
        ///   child of the specified type.
        /// </summary>
        public static T FindChild<T>(this DependencyObject parent)
            where T : DependencyObject =>
            FindChild<T>(parent, null);


        /// <summary>
        /// Depth-first search that returns the first match in tree order, or null. A child of type
        /// T whose name does not match is not searched below. A named search only matches
        /// FrameworkElements.
        /// </summary>
        public static T FindChild<T>(DependencyObject parent, string childName) where T : DependencyObject
        {
            // Confirm parent and childName are valid. 
            if (parent == null)
            {
                return null;
            }

            T foundChild = null;

            int childrenCount = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < childrenCount; i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(parent, i);
                // If the child is not of the request child type child
                if (!(child is T childType))
                {
                    // recursively drill down the tree
                    foundChild = FindChild<T>(child, childName);

                    // If the child is found, break so we do not overwrite the found child. 
                    if (foundChild != null)
                    {
                        break;
                    }
                }
                else if (!string.IsNullOrEmpty(childName))
                {
                    // If the child's name is set for search
                    if (child is FrameworkElement frameworkElement && frameworkElement.Name == childName)
                    {
                        // if the child's name is of the request name
                        foundChild = (T)child;
                        break;
                    }
                }
                else
                {
                    // child element found.
                    foundChild = (T)child;
                    break;
                }
            }

            return foundChild;
        }


        /// <summary>
        /// Returns null for a null parent and a list otherwise. Unlike FindChild, this collects
        /// every match instead of stopping at the first.
        /// </summary>
        public static IEnumerable<T> FindChildren<T>(DependencyObject parent, string childName) where T : DependencyObject
        {
            if (parent == null)
            {
                return null;
            }

            // Applying the template first exposes template parts to VisualTreeHelper on a control
            // that has not been laid out yet. Without it, such a control can report no visual
            // children.
            if (parent is FrameworkElement)
            {
                (parent as FrameworkElement).ApplyTemplate();
            }

            var foundChildren = new List<T>();

            int childrenCount = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < childrenCount; i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(parent, i);
                // Not found - continue search.
                if (child is not T _)
                {
                    foundChildren.AddRange(FindChildren<T>(child, childName));
                }
                else if (!string.IsNullOrEmpty(childName))
                {
                    // If the child's name is set for search
                    if (child is FrameworkElement fwChild && fwChild.Name == childName)
                    {
                        // if the child's name is of the request name
                        foundChildren.Add((T)child);
                    }
                    // A T child is searched below whether or not its name matched, so nested
                    // matches are also collected in tree order.
                    foundChildren.AddRange(FindChildren<T>(child, childName));
                }
                else
                {
                    foundChildren.Add((T)child);
                    foundChildren.AddRange(FindChildren<T>(child, childName));
                }
            }

            return foundChildren;
        }


        /// <summary>
        /// Lazy walk over GetChildObjects, so logical children are used where they exist. A null
        /// source yields an empty sequence. Each nesting level adds one iterator.
        /// </summary>
        public static IEnumerable<T> FindChildren<T>(this DependencyObject source) where T : DependencyObject
        {
            if (source != null)
            {
                var childs = source.GetChildObjects();
                foreach (DependencyObject child in childs)
                {
                    //check if the child is of type T
                    if (child != null && child is T)
                    {
                        yield return (T)child;
                    }

                    //recursively check child like Grid inside a grid and also border, content, stackpanel etc
                    foreach (T descendant in FindChildren<T>(child))
                    {
                        yield return descendant;
                    }
                }
            }

        }


        /// <summary>
        ///     Gets all attached <see cref="DependencyProperty" />s to the given <see cref="DependencyObject" />
        /// </summary>
        /// <param name="element">
        ///     The element to search for all attached <see cref="DependencyProperty" />s
        /// </param>
        /// <returns>
        ///     An enumerable list of all <see cref="DependencyProperty" />s attached to the provided element
        /// </returns>
        public static IEnumerable<DependencyProperty> GetAttachedProperties(object element)
        {
            return MarkupWriter.GetMarkupObjectFor(element).Properties
                .Where(mp => mp.IsAttached)
                .Select(mp => mp.DependencyProperty);
        }

        /// <summary>
        ///     Gets all attached <see cref="BindingBase" />s to the given <see cref="DependencyObject" />
        /// </summary>
        /// <param name="dependencyObject">
        ///     The dependency object to search for all attached <see cref="BindingBase" />s
        /// </param>
        /// <returns>
        ///     An enumerable list of all <see cref="BindingBase" />s attached to the provided element
        /// </returns>
        public static IEnumerable<BindingBase> GetBindingObjects(DependencyObject dependencyObject)
        {
            // Attached properties also appear among the dependency properties. Union removes the
            // duplicates, so each property's binding is yielded only once.
            foreach (var dependencyProperty in GetDependencyProperties(dependencyObject)
                .Union(GetAttachedProperties(dependencyObject)))
            {
                BindingBase binding = BindingOperations.GetBindingBase(dependencyObject, dependencyProperty);
                if (binding != null)
                {
                    yield return binding;
                }
            }
        }


        /// <summary>
        /// Logical children come first; visual children are used only when the logical set is
        /// empty. Logical children that are not DependencyObjects, such as plain strings, are
        /// skipped.
        /// </summary>
        public static IEnumerable<DependencyObject> GetChildObjects(this DependencyObject parent)
        {
            if (parent == null)
            {
                yield break;
            }

            if (parent is ContentElement || parent is FrameworkElement)
            {
                // Materialized so that the emptiness check below does not enumerate the logical
                // children a second time.
                var logicalChildren = LogicalTreeHelper.GetChildren(parent).Cast<object>().ToList();
                foreach (object child in logicalChildren)
                {
                    if (child is DependencyObject)
                    {
                        yield return (DependencyObject)child;
                    }
                }

                if (!logicalChildren.Any())
                {
                    // A ContentElement is not a Visual, and VisualTreeHelper would throw for it,
                    // so the walk stops here.
                    if (!(parent is Visual))
                    {
                        yield break;
                    }

                    int count = VisualTreeHelper.GetChildrenCount(parent);
                    for (int i = 0; i < count; i++)
                    {
                        yield return VisualTreeHelper.GetChild(parent, i);
                    }
                }
            }
            else
            {
                //use the visual tree
                int count = VisualTreeHelper.GetChildrenCount(parent);
                for (int i = 0; i < count; i++)
                {
                    yield return VisualTreeHelper.GetChild(parent, i);
                }
            }
        }


        /// <summary>
        ///     Gets a list of all referenced <see cref="DependencyProperty" />s 
        /// </summary>
        /// <param name="element">The object to get the runtime defined properties of</param>
        /// <returns>
        ///     An enumerable collection of all properties within the given object
        /// </returns>
        public static IEnumerable<DependencyProperty> GetDependencyProperties(object element)
        {
            return MarkupWriter.GetMarkupObjectFor(element).Properties.Where(mp => mp.DependencyProperty != null)
                .Select(mp => mp.DependencyProperty);
        }


        /// <summary>
        ///   Gets the parent element of the provided element.
        /// </summary>
        /// <remarks>
        ///   If no parent can be found, null is returned.
        /// </remarks>
        /// <param name="child">
        ///   The child element to get the parent of
        /// </param>
        /// <returns>Returns the parent object (if found)</returns>
        public static DependencyObject GetParentObject(this DependencyObject child)
        {
            if (child == null)
            {
                return null;
            }

            // Handle ContentElements separately
            if (child is ContentElement contentChild)
            {
                DependencyObject contentParent = ContentOperations.GetParent(contentChild);
                return contentParent ?? (contentChild as FrameworkContentElement)?.Parent;
            }

            // The logical parent is preferred. The visual parent is the fallback for elements
            // outside the logical tree, such as template parts.
            if (child is FrameworkElement fwChild)
            {
                DependencyObject fwParent = fwChild.Parent;
                if (fwParent != null)
                {
                    return fwParent;
                }
            }

            return VisualTreeHelper.GetParent(child);
        }


        public static T TryFindFromPoint<T>(UIElement reference, Point point)
            where T : DependencyObject
        {
            // The point is relative to the reference element. The hit element itself is returned
            // if it is a T; otherwise the nearest T ancestor is returned.
            DependencyObject element = reference.InputHitTest(point) as DependencyObject;
            if (element == null)
            {
                return null;
            }

            return element is T t ? t : TryFindParent<T>(element);
        }


        /// <summary>
        ///   Walks up the visual tree to find object of type T, starting from initial object.
        ///   If using <see cref="ContentElement" />s, GetParent() MUST not return null for this to work.
        /// </summary>
        /// <typeparam name="T">type of object to find</typeparam>
        /// <param name="child">Initial child to start with</param>
        /// <returns>object of type T or null if not found</returns>
        public static T TryFindParent<T>(this DependencyObject child) where T : DependencyObject
        {
            return child.TryFindParent<T>(x => true);
        }


        /// <summary>
        ///   Walks up the visual tree to find object of type T, starting from initial object.
        ///   If using <see cref="ContentElement" />s, GetParent() MUST not return null for this to work.
        /// </summary>
        /// <typeparam name="T">type of object to find</typeparam>
        /// <param name="child">Initial child to start with</param>
        /// <param name="parentPredicate">Predicate that is evaluated on all parents before the search ends</param>
        /// <returns>object of type T or null if not found</returns>
        public static T TryFindParent<T>(this DependencyObject child, System.Func<T, bool> parentPredicate) where T : DependencyObject
        {
            // The search starts at the parent, never the child itself. A T that fails the
            // predicate does not stop the climb, which ends with null at the root.
            DependencyObject parentObject = GetParentObject(child);

            if (parentObject == null)
            {
                return null;
            }

            if (parentObject is T parent && parentPredicate.Invoke(parent))
            {
                return parent;
            }

            return TryFindParent(parentObject, parentPredicate);
        }
    }
}
