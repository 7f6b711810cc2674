/*
 * Zooms with Ctrl plus the mouse wheel. Once the element has loaded, each wheel notch with Control
 * as the only modifier raises or lowers Value by one Step, clamped to the range Minimum to Maximum
 * (defaults 0.1 and 2.0, step 0.1). Value binds two-way by default, so a bound zoom setting
 * follows every change. Wheel events without Control pass through untouched.
 */
using System;
using System.Windows;
using System.Windows.Input;
using Microsoft.Xaml.Behaviors;

namespace Siemens.Dalrilin.CPD.SLD.Common;

internal class MouseZoomBehavior : Behavior<FrameworkElement>
{
    public static readonly DependencyProperty MinimumProperty =
        DependencyProperty.Register("Minimum", typeof(double), typeof(MouseZoomBehavior), new PropertyMetadata(0.1));

    public static readonly DependencyProperty MaximumProperty =
        DependencyProperty.Register("Maximum", typeof(double), typeof(MouseZoomBehavior), new PropertyMetadata(2.0));

    public static readonly DependencyProperty ValueProperty =
        DependencyProperty.Register("Value", typeof(double), typeof(MouseZoomBehavior), new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

    public static readonly DependencyProperty StepProperty =
        DependencyProperty.Register("Step", typeof(double), typeof(MouseZoomBehavior), new PropertyMetadata(0.1));

    public double Maximum
    {
        get
        {
            return (double)GetValue(MaximumProperty);
        }
        set
        {
            SetValue(MaximumProperty, value);
        }
    }

    public double Minimum
    {
        get
        {
            return (double)GetValue(MinimumProperty);
        }
        set
        {
            SetValue(MinimumProperty, value);
        }
    }

    public double Step
    {
        get
        {
            return (double)GetValue(StepProperty);
        }
        set
        {
            SetValue(StepProperty, value);
        }
    }

    public double Value
    {
        get
        {
            return (double)GetValue(ValueProperty);
        }
        set
        {
            SetValue(ValueProperty, value);
        }
    }

    private void OnAssociatedObjectLoaded(object sender, RoutedEventArgs args)
    {
        AssociatedObject.Loaded -= OnAssociatedObjectUnloaded;
        // The wheel handler is added on each Loaded and removed on Unloaded.
        AssociatedObject.PreviewMouseWheel += OnPreviewMouseWheelEvent;
    }

    private void OnAssociatedObjectUnloaded(object sender, RoutedEventArgs args)
    {
        AssociatedObject.Unloaded -= OnAssociatedObjectLoaded;
        AssociatedObject.PreviewMouseWheel -= OnPreviewMouseWheelEvent;
    }

    protected override void OnAttached()
    {
        base.OnAttached();

        AssociatedObject.Loaded += OnAssociatedObjectLoaded;
        AssociatedObject.Unloaded += OnAssociatedObjectUnloaded;
    }

    private void OnPreviewMouseWheelEvent(object sender, MouseWheelEventArgs args)
    {
        if (!(sender is FrameworkElement frameworkElement))
        {
            return;
        }

        // Requires Control alone. Ctrl+Shift or any other combination leaves the event unhandled
        // and the zoom unchanged.
        if (Keyboard.Modifiers == ModifierKeys.Control)
        {
            var zoomFactor = Value;
            // Only the sign of the delta is used later, so a large wheel delta still moves the
            // zoom by a single step.
            var delta = Math.Round(Convert.ToDouble(args.Delta), 1);
            GetZoomValue(delta, zoomFactor);
        }
        else
        {
            return;
        }

        args.Handled = true;
    }

    /// <summary>
    /// Adds or subtracts one Step by delta sign, then clamps. Example: Value 1.95, Step 0.1, wheel
    /// up gives 2.05, which is set to the 2.0 maximum. Value 0.15, wheel down gives 0.05, which
    /// becomes the 0.1 minimum. A zero delta reassigns the unchanged value.
    /// </summary>
    private void GetZoomValue(double delta, double zoomFactor)
    {
        zoomFactor += delta > 0.0 ? Step : 0.0;
        zoomFactor -= delta < 0.0 ? Step : 0.0;

        if (zoomFactor < Minimum)
        {
            Value = Minimum;
            return;
        }

        if (zoomFactor > Maximum)
        {
            Value = Maximum;
            return;
        }

        Value = zoomFactor;
    }
}
