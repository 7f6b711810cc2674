/*
 * Lets a user build groups by dragging XAML snippets onto a canvas and dragging them back off. A
 * drop carrying a DragObject is parsed into a DesignerItem, positioned at the drop point and added
 * through the PlaceChildOnCanvas setter, which also advances the group counter used for tooltips.
 * MeasureOverride resets that flag so the next drop can add again, and sizes the canvas to the
 * right and bottom edges of its children plus padding. On left-button release, children moved
 * outside a fixed band are reported through RemoveGroup by the name of their first TextBlock and
 * removed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using System.Xml;

namespace Cyravex.Windows.Controls.GroupSortGridView.DesignerControls
{
    public class DesignerCanvas : Canvas
    {
        /// <summary>
        /// Item built by the latest drop, waiting to be added when PlaceChildOnCanvas turns true.
        /// </summary>
        private UIElement _currentItem;
        private bool _placeChildOnCanvas;

        #region Fields...

        /// <summary>
        /// Number shown in the next dropped item's tooltip. It rises with each add and falls with
        /// each removal, so after two drops and one removal the next item is again "Group 2".
        /// </summary>
        int _groupNumber = 1;

        #endregion

        public DesignerCanvas()
        {
            AllowDrop = true;
        }

        private bool PlaceChildOnCanvas
        {
            get { return _placeChildOnCanvas; }
            set
            {
                // Adds only on a false-to-true change, so each drop's item is added only if
                // MeasureOverride has reset the flag since the previous drop.
                if (_placeChildOnCanvas != value)
                {
                    _placeChildOnCanvas = value;
                    if (PlaceChildOnCanvas)
                    {
                        Children.Add(_currentItem);
                        _groupNumber++;
                    }
                }
            }
        }


        #region Static methods for traversing the VisualTree

        /// <summary>
        /// Walks logical parents starting with startElement itself and returns the first element
        /// the condition accepts, or null once the root is passed without a match.
        /// </summary>
        public static DependencyObject FindLogicalAncestor(DependencyObject startElement,
                                                           Predicate<DependencyObject> condition)
        {
            var result = startElement;
            while (result != null && !condition(result))
            {
                result = LogicalTreeHelper.GetParent(result);
            }
            return result;
        }

        public static T FindLogicalAncestorByType<T>(DependencyObject startElement) where T : DependencyObject
        {
            // Returns null when no ancestor of type T exists, since casting null succeeds.
            return (T)FindLogicalAncestor(startElement, o => o is T);
        }


        /// <summary>
        /// Depth-first, pre-order search: each child is tested before its own subtree and before
        /// later siblings, so the first match in that order wins; returns null when none is found.
        /// </summary>
        private T FindVisualDescendantByType<T>(DependencyObject startElement) where T : DependencyObject
        {
            for (var i = 0; i < VisualTreeHelper.GetChildrenCount(startElement); ++i)
            {
                var child = VisualTreeHelper.GetChild(startElement, i);

                if (child != null && child is T)
                    return (T)child;
                var result = FindVisualDescendantByType<T>(child);
                if (result != null)
                    return result;
            }
            return default(T);
        }

        #endregion

        #region Protected & Overriden methods...

        protected override Size MeasureOverride(Size constraint)
        {
            var size = new Size();
            foreach (UIElement element in Children)
            {
                var left = GetLeft(element);
                var top = GetTop(element);
                // Children without Left or Top set report NaN and are measured as if placed at 0.
                left = double.IsNaN(left) ? 0 : left;
                top = double.IsNaN(top) ? 0 : top;

                // Each child gets the full constraint, not the space left after its offset.
                element.Measure(constraint);

                var desiredSize = element.DesiredSize;
                if (!double.IsNaN(desiredSize.Width) && !double.IsNaN(desiredSize.Height))
                {
                    // Extent is the furthest right and bottom edge, so a child at Left 40 with
                    // desired width 100 makes the width at least 140.
                    size.Width = Math.Max(size.Width, left + desiredSize.Width);
                    size.Height = Math.Max(size.Height, top + desiredSize.Height);
                }
            }
            // Rearms the flag so the next OnDrop's true assignment adds its item.
            PlaceChildOnCanvas = false;
            // Adds 10 of padding, so the example above measures 150 wide.
            size.Width = size.Width + 10;
            size.Height = size.Height + 10;

            return size;
        }

        #endregion

        protected override void OnDrop(DragEventArgs e)
        {
            base.OnDrop(e);

            // Continues only when the source allows exactly Copy and Move together; any other
            // combination leaves the drop unhandled.
            if (e.AllowedEffects != (DragDropEffects.Copy | DragDropEffects.Move))
                return;

            var dragObject = e.Data.GetData(typeof(DragObject)) as DragObject;
            if (dragObject == null || string.IsNullOrEmpty(dragObject.Xaml))
                return;

            // The dragged XAML string is parsed into a new element tree on each drop.
            var content = XamlReader.Load(XmlReader.Create(new StringReader(dragObject.Xaml)));
            
            if (content != null)
            {
                var designerItem = new DesignerItem
                    {
                        Content = content,
                        ToolTip = "Group " + _groupNumber.ToString()
                    };

                var position = e.GetPosition(this);
                if (dragObject.DesiredSize.HasValue)
                {
                    var desiredSize = dragObject.DesiredSize.Value;
                    designerItem.Width = desiredSize.Width;
                    designerItem.Height = desiredSize.Height;
                    // With a known size the item is centred on the pointer, clamped so neither
                    // coordinate goes below 0; a 100-wide item dropped at X 30 gets Left 0 rather
                    // than -20.
                    SetLeft(designerItem, Math.Max(0, position.X - designerItem.Width/2));
                    SetTop(designerItem, Math.Max(0, position.Y - designerItem.Height/2));
                }
                else
                {
                    // Without a size the item's top-left corner is placed at the pointer.
                    SetLeft(designerItem, Math.Max(0, position.X));
                    SetTop(designerItem, Math.Max(0, position.Y));
                }

                _currentItem = designerItem;
                // Triggers the setter, which adds _currentItem and advances _groupNumber.
                PlaceChildOnCanvas = true;
            }

            // Marked handled as a copy even when the parsed content was null.
            e.Effects = DragDropEffects.Copy;
            e.Handled = true;
        }

        public event RemoveGroupHandler RemoveGroup;

        protected override void OnPreviewMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseLeftButtonUp(e);

            UIElement remove = null;
            foreach (UIElement Control in Children)
            {
                double left = GetLeft(Control);
                double top = GetTop(Control);

                // Positions left of -10, above -10 or below 22 count as dragged off the band;
                // unset coordinates are NaN, so every comparison is false and the child stays.
                // remove keeps only the result for the last matching child, so at most one child
                // is removed per release while RemoveGroup may be raised for several.
                if (top < -10 || left < -10 || top > 22)
                    remove = SendRemoveGroupEvent(Control);
            }

            if (remove != null)
            {
                Children.Remove(remove);
                _groupNumber--;
            }
        }

        UIElement SendRemoveGroupEvent(UIElement element)
        {
            // Only a DesignerItem is returned; any other child yields null.
            var designIt = element as DesignerItem;
            if (designIt != null)
            {
                var textBlock = FindVisualDescendantByType<System.Windows.Controls.TextBlock>(designIt);
                // Raised only with at least one RemoveGroup subscriber and a TextBlock inside the
                // item. The first TextBlock found supplies the name.
                var handler = RemoveGroup;
                if (handler != null && textBlock != null)
                    handler(textBlock.Name);
                return designIt;
            }
            return null;
        }
    }
}
