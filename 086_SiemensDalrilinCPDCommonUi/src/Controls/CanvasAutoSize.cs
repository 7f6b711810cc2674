/*
 * A Canvas that, unlike the base Canvas, asks for enough room to hold all its children: it
 * measures them first, then reports the furthest right and bottom edge reached by any child, with
 * position plus desired size.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Siemens.Dalrilin.CPD.Common.Ui.Controls;

public class CanvasAutoSize : Canvas
{
    protected override Size MeasureOverride(Size constraint)
    {
        // The base call measures every child, so each DesiredSize read below is up to date.
        base.MeasureOverride(constraint);

        var children = InternalChildren.OfType<UIElement>();

        if (!children.Any())
            return new Size(0, 0);

        var width = children.Max(child => child.DesiredSize.Width + GetPropertyOrZero(child, LeftProperty));
        var height = children.Max(child => child.DesiredSize.Height + GetPropertyOrZero(child, TopProperty));

        return new Size(width, height);
    }

    private static double GetPropertyOrZero(DependencyObject element, DependencyProperty dependencyProperty)
    {
        var propertyValue = (double) element.GetValue(dependencyProperty);
        // An unset Canvas.Left or Canvas.Top is NaN, which counts as 0 here; a child at Left 30
        // with width 50 thus needs width 80.
        return double.IsNaN(propertyValue) ? 0d : propertyValue;
    }
}
