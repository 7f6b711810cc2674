/*
 * Draws half-transparent placeholder content over a control as an adorner. Both the adorner and
 * its single ContentPresenter ignore hit testing, so mouse input reaches the control underneath.
 * The presenter is the adorner's only visual child, is measured at the adorned element's rendered
 * size and is centered vertically.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace Cyravex.Windows.Behaviors.Watermark;

/// <summary>
/// Adorner that shows the fallback (watermark) content of <see cref="FallbackContentBehavior"/> over an empty
/// control; it lets clicks through to the control.
/// </summary>
public class FallbackContentPresenter : Adorner
{
    private readonly ContentPresenter _contentPresenter;

    public FallbackContentPresenter(UIElement adornedElement, object content)
        : base(adornedElement)
    {
        IsHitTestVisible = false;
        _contentPresenter = new ContentPresenter
        {
            Content = content,
            Opacity = 0.5,
            IsHitTestVisible = false,
            VerticalAlignment = VerticalAlignment.Center
        };

        if (adornedElement is Control control)
        {
            // The left inset is the control's left padding plus its left border plus 2, so the
            // placeholder starts where typed text would. Vertically, only the top padding is
            // applied.
            _contentPresenter.Margin = new Thickness(control.Padding.Left + control.BorderThickness.Left + 2,
                control.Padding.Top, 0, 0);
        }

        AddVisualChild(_contentPresenter);
    }

    protected override int VisualChildrenCount => 1;

    protected override Visual GetVisualChild(int index)
    {
        return _contentPresenter;
    }

    protected override Size MeasureOverride(Size constraint)
    {
        _contentPresenter.Measure(AdornedElement.RenderSize);
        return AdornedElement.RenderSize;
    }

    protected override Size ArrangeOverride(Size finalSize)
    {
        _contentPresenter.Arrange(new Rect(finalSize));
        return finalSize;
    }
}
