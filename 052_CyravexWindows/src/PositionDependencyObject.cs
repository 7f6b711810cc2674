/*
 * Holds a Point in a registered dependency property that defaults to (0,0), and raises a static
 * event from the CLR setter.
 */
using System;
using System.Windows;

namespace Cyravex.Windows
{
    public class PositionDependencyObject : DependencyObject
    {
        public Point Position
        {
            get => (Point)GetValue(PositionProperty);
            set
            {
                SetValue(PositionProperty, value);
                // The event is static, so subscribers hear changes from every instance. Direct
                // SetValue calls or bindings bypass this setter and do not raise it.
                PositionChanged?.Invoke(value);
            }
        }


        public static event Action<Point> PositionChanged;


        public static DependencyProperty PositionProperty = DependencyProperty.Register(
            nameof(Position), typeof(Point), typeof(PositionDependencyObject),
            new PropertyMetadata(new Point(0, 0))
        );


        public PositionDependencyObject()
        {

        }
    }
}
