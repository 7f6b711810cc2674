/*
 * Draws a rubber-band selection rectangle over any FrameworkElement that has a command attached,
 * and sends that rectangle to the command as a Rect. Attaching the command hooks the mouse
 * handlers. A mouse down captures the mouse, stores the start point and adds a MultiSelectionRect
 * adorner. Moves with the left button held resize that adorner and send the rectangle again. A
 * mouse up releases capture, removes the adorner and clears the start point, which is one static
 * field shared by every element using the behavior.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;

namespace Cyravex.Talnedor.Product.NetworkConfigurator.Views.Behaviors
{
    public static class MouseSelectorBehavior
    {
        public static readonly DependencyProperty MouseSelectorChangedProperty =
            DependencyProperty.RegisterAttached("MouseSelectorChanged", typeof(ICommand), typeof(MouseSelectorBehavior),
            new FrameworkPropertyMetadata(null, OnMouseSelectorChangedChanged));

        /// <summary>
        /// Null outside a drag; OnMouseMove does nothing while it is null, so moves without a
        /// preceding mouse down are ignored.
        /// </summary>
        private static Point? _startPosition;

        public static ICommand GetMouseSelectorChanged(DependencyObject d)
        {
            return (ICommand)d.GetValue(MouseSelectorChangedProperty);
        }

        /// <summary>
        /// Null comes back when the element has no adorner layer or no adorners, because the ?.
        /// chain stops there; if adorners exist but none is a MultiSelectionRect, First throws
        /// InvalidOperationException.
        /// </summary>
        private static MultiSelectionRect GetMultiSelectionRect(FrameworkElement element)
        {
            return AdornerLayer.GetAdornerLayer(element)
                ?.GetAdorners(element)
                ?.OfType<MultiSelectionRect>()
                .ToList()
                .First();
        }
        /// <summary>
        /// Hides and removes every MultiSelectionRect adorner on the control, which ends the
        /// visible part of a drag; null controls and controls without a layer or adorners are left
        /// alone.
        /// </summary>
        private static void HiddenFallbackContent(UIElement control)
        {
            if (control == null)
                return;

            var adornerLayer = AdornerLayer.GetAdornerLayer(control);

            var adorners = adornerLayer?.GetAdorners(control);

            if (adorners == null)
                return;

            foreach (var adorner in adorners.OfType<MultiSelectionRect>())
            {
                adorner.Visibility = Visibility.Hidden;
                adornerLayer.Remove(adorner);
            }
        }

        /// <summary>
        /// Fires for any mouse button and sends a zero-sized Rect at the press point at once, so
        /// the command sees the start of the selection; capturing keeps later moves and the release
        /// routed to this element even when the pointer leaves it.
        /// </summary>
        private static void OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            if (!(sender is FrameworkElement fe))
                return;
            fe.CaptureMouse();
            _startPosition = e.GetPosition(fe);
            VisibleFallbackContent(fe, _startPosition.Value);
            RaiseMouseSelectorChanged(fe, _startPosition.Value.X, _startPosition.Value.Y, 0, 0);
        }

        private static void OnMouseMove(object sender, MouseEventArgs e)
        {
            // Only left-button drags resize the selection, although a press of any button starts
            // one.
            if (e.LeftButton != MouseButtonState.Pressed)
            {
                return;
            }

            if (!(sender is FrameworkElement fe))
                return;

            if (!_startPosition.HasValue)
            {
                return;
            }

            var multiSel = GetMultiSelectionRect(fe);
            if (multiSel == null)
                return;

            var position = e.GetPosition(fe);

            // top and right hold the X bounds and left and bottom hold the Y bounds, and only the
            // minimum edges are clamped to 0; e.g. start (50,40) with pointer (10,90) gives x 10,
            // y 40, width 40, height 50, while pointer (-20,90) clamps x to 0 and gives width 50.
            var top = System.Math.Min(_startPosition.Value.X, position.X);
            var left = System.Math.Min(_startPosition.Value.Y, position.Y);
            var right = System.Math.Max(_startPosition.Value.X, position.X);
            var bottom = System.Math.Max(_startPosition.Value.Y, position.Y);
            top = System.Math.Max(top, 0);
            left = System.Math.Max(left, 0);

            var x = top;
            var y = left;
            var width = right - top;
            var height = bottom - left;

            // The adorner is moved through its presenter's margin and resized through its own
            // Width and Height, and then the same rectangle goes to the command.
            multiSel.ChangeLocation(x, y);
            multiSel.ChangeSize(width, height);

            RaiseMouseSelectorChanged(fe, x, y, width, height);
        }

        /// <summary>
        /// Handlers are added only when the value goes from null to a command and removed only when
        /// it goes back to null, so swapping one command for another keeps a single set of
        /// handlers; the current command is read again on every raise.
        /// </summary>
        private static void OnMouseSelectorChangedChanged(DependencyObject target, DependencyPropertyChangedEventArgs args)
        {
            if (!(target is FrameworkElement element))
                return;

            if (args.NewValue != null && args.OldValue == null)
            {
                element.MouseDown += OnMouseDown;
                element.MouseUp += OnMouseUp;
                element.MouseMove += OnMouseMove;
            }
            else if (args.NewValue == null && args.OldValue != null)
            {
                element.MouseDown -= OnMouseDown;
                element.MouseUp -= OnMouseUp;
                element.MouseMove -= OnMouseMove;
            }
        }

        private static void OnMouseUp(object sender, MouseButtonEventArgs e)
        {
            if (!(sender is FrameworkElement fe))
                return;
            fe.ReleaseMouseCapture();
            HiddenFallbackContent(fe);

            // Clearing the start point stops further moves from resizing anything until the next
            // press.
            _startPosition = null;
        }

        /// <summary>
        /// Does nothing when no command is attached, and CanExecute is not consulted before
        /// Execute.
        /// </summary>
        private static void RaiseMouseSelectorChanged(FrameworkElement element, double x, double y, double width, double height)
        {
            GetMouseSelectorChanged(element)?.Execute(new Rect(x, y, width, height));
        }

        public static void SetMouseSelectorChanged(DependencyObject d, ICommand value)
        {
            d.SetValue(MouseSelectorChangedProperty, value);
        }

        /// <summary>
        /// The new adorner starts at the press point with no size; OnMouseMove finds it later
        /// through GetMultiSelectionRect.
        /// </summary>
        private static void VisibleFallbackContent(UIElement control, Point currentPoint)
        {
            if (control == null)
                return;

            AdornerLayer.GetAdornerLayer(control)?.Add(new MultiSelectionRect(control, currentPoint.X, currentPoint.Y));
        }
    }

    /// <summary>
    /// Adorner that hosts one ContentPresenter holding a bordered, translucent Border; the
    /// presenter's left and top margin place the box, and the adorner's own Width and Height size
    /// it.
    /// </summary>
    internal class MultiSelectionRect : Adorner
    {
        private readonly ContentPresenter _contentPresenter;

        public MultiSelectionRect(UIElement baseControl, double startX, double startY)
            : base(baseControl)
        {
            _contentPresenter = new ContentPresenter
            {
                Content = new Border
                {
                    BorderThickness = new Thickness(1),
                    BorderBrush = Brushes.RoyalBlue,
                    Background = (Brush)new BrushConverter().ConvertFrom("#330000FF")
                },
                Margin = new Thickness(startX, startY, 0, 0)
            };
            // Registering the presenter as a visual child puts it in the visual tree;
            // VisualChildrenCount and GetVisualChild report this single child.
            AddVisualChild(_contentPresenter);
        }

        protected override int VisualChildrenCount
        {
            get { return 1; }
        }

        /// <summary>
        /// Widens the arranged size by the margin offset, so the presenter, which is shifted by its
        /// margin, still gets the full box; e.g. width 40 with a left margin of 10 arranges the
        /// presenter over 50.
        /// </summary>
        protected override Size ArrangeOverride(Size finalSize)
        {
            var width = finalSize.Width + _contentPresenter.Margin.Left;
            finalSize.Width = System.Math.Max(width, 0);
            var height = finalSize.Height + _contentPresenter.Margin.Top;
            finalSize.Height = System.Math.Max(height, 0);

            _contentPresenter.Arrange(new Rect(finalSize));

            return finalSize;
        }

        public void ChangeLocation(double x, double y)
        {
            _contentPresenter.Margin = new Thickness(x, y, 0, 0);
            // UpdateLayout runs measure and arrange right away, so the box follows the pointer
            // within the same move event.
            UpdateLayout();
        }

        public void ChangeSize(double width, double height)
        {
            Height = height;
            Width = width;
            UpdateLayout();
        }

        protected override Visual GetVisualChild(int index)
        {
            return _contentPresenter;
        }

        /// <summary>
        /// Measures the presenter with its last rendered size; while DoubleExtensions.Equal finds
        /// that width or height equal to 0, the render size is returned, and otherwise the adorner
        /// takes the whole constraint.
        /// </summary>
        protected override Size MeasureOverride(Size constraint)
        {
            _contentPresenter.Measure(_contentPresenter.RenderSize);

            if (DoubleExtensions.Equal(_contentPresenter.RenderSize.Width, 0) ||
                DoubleExtensions.Equal(_contentPresenter.RenderSize.Height, 0))
                return _contentPresenter.RenderSize;

            return constraint;
        }
    }
}
