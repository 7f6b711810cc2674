/*
 * Draws a templated ILoadData item as an adorner over a target element, so the tooltip sits in the
 * adorner layer above the chart. The adorner hosts one ContentPresenter and passes measure and
 * arrange straight to it. UpdatePosition moves it above the target.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using C1.WPF;
using C1.WPF.C1Chart;
using Cyravex.Talnedor.Product.CpuAssistant.Core.ValueObjects;

namespace Cyravex.Talnedor.Product.CpuAssistant.Base.Views.Controls;

internal class LoadToolTip : Adorner
{
    public const double HorizontalGap = 0;

    public const double VerticalGap = 10.0;

    private readonly ContentPresenter _contentPresenter;

    public LoadToolTip(UIElement target, DataTemplate toolTipTemplate, ILoadData content) : base(target)
    {
        _contentPresenter = new ContentPresenter
        {
            VerticalAlignment = VerticalAlignment.Top,
            HorizontalAlignment = HorizontalAlignment.Left,
            Content = content,
            ContentTemplate = toolTipTemplate
        };
        // Registering the presenter as a visual child, together with the two overrides below, is
        // what lets WPF measure, arrange and render it.
        AddVisualChild(_contentPresenter);
    }

    protected override int VisualChildrenCount => 1;

    protected override Size ArrangeOverride(Size finalSize)
    {
        _contentPresenter.Arrange(new Rect(new Point(0, 0), finalSize));
        return new Size(_contentPresenter.ActualWidth, _contentPresenter.ActualHeight);
    }

    protected override Visual GetVisualChild(int index)
    {
        return _contentPresenter;
    }

    protected override Size MeasureOverride(Size constraint)
    {
        _contentPresenter.Measure(constraint);
        return _contentPresenter.DesiredSize;
    }

    public void UpdatePosition(FrameworkElement target)
    {
        // The negative top margin lifts the presenter above the target by the target's height plus
        // VerticalGap: a 30-unit-high target gives Top = -40.
        _contentPresenter.Margin = new Thickness
        {
            Top = -1 * (target.ActualHeight + VerticalGap),
            Left = 0
        };
    }
}
