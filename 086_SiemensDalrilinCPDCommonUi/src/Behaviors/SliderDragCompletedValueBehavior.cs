using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Siemens.Dalrilin.CPD.Common.Ui.Helpers;

namespace Siemens.Dalrilin.CPD.Common.Ui.Behaviors;

/// <summary>
/// Mirrors a Slider's value into the bindable Value property only at commit points: a completed
/// thumb drag, loss of focus, a mouse-up when the thumb is not being dragged (for example, a click
/// on the track), and cleanup. Because Value binds two-way by default, a bound source sees one
/// update per interaction instead of one per step. Changes made to Value are never pushed back into
/// the Slider by this code.
/// </summary>
public class SliderDragCompletedValueBehavior: BehaviorBase<Slider>
    {
        public double Value
        {
            get => (double)GetValue(ValueProperty);
            set => SetValue(ValueProperty, value);
        }
        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register(
                nameof(Value), typeof(double), typeof(SliderDragCompletedValueBehavior), 
                new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        /// <summary>
        /// Called when the behavior is added to a slider.
        /// </summary>
        protected override void OnSetup()
        {
            AssociatedObject.AddHandler(Thumb.DragCompletedEvent, new RoutedEventHandler(OnDragCompleted));
            AssociatedObject.LostFocus += OnLostFocus;
            AssociatedObject.PreviewMouseUp += OnPreviewMouseUp;
        }

        protected override void OnCleanup()
        {
            // A final sync on cleanup keeps the last position from being lost when the behavior is
            // detached.
            AssociatedObject.RemoveHandler(Thumb.DragCompletedEvent, new RoutedEventHandler(OnDragCompleted));
            AssociatedObject.LostFocus -= OnLostFocus;
            AssociatedObject.PreviewMouseUp -= OnPreviewMouseUp;
            UpdateValueWhenChanged();
        }

        private void OnDragCompleted(object sender, RoutedEventArgs e)
        {
            UpdateValueWhenChanged();
        }

        private void OnLostFocus(object sender, RoutedEventArgs e)
        {
            UpdateValueWhenChanged();
        }

        private void OnPreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            // During a drag, IsDragging is true and DragCompleted will sync instead. If no Thumb
            // is found, the pattern fails and nothing is updated.
            var thumb = AssociatedObject.FindChildOfType<Thumb>();
            if(thumb is { IsDragging: false })
            {
                UpdateValueWhenChanged();
            }
        }

        private void UpdateValueWhenChanged()
        {
            // The comparison skips writes when the values already match, so the binding is only
            // touched by real changes.
            if (!Value.Equals(AssociatedObject.Value))
            {
                Value = AssociatedObject.Value;
            }
        }
    }
