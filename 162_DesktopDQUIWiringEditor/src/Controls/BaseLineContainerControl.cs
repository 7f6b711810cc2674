/*
 * Keeps a stack of horizontal base lines, 15 units apart below the control's Top, on which wire
 * segments are placed so that segments on one line do not overlap. It starts with five lines.
 * CreateBaseLineSegment reuses a line that has room for the x-range or appends a new line, and the
 * delete methods clear segments and shrink the stack back toward five. Whenever the count changes,
 * each line's Y, the control's Height and the BaseLineCountChanged event are updated together.
 */
using Desktop.DQ.UI.WiringEditor.Connections.BaseLines;
using Desktop.DQ.UI.WiringEditor.Enums;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Desktop.DQ.UI.WiringEditor.Controls;

public sealed class BaseLineContainerControl : WiringEditorControlBase
{
    /// <summary>
    /// Chooses which end of the stack CreateBaseLineSegment searches first; any value other than
    /// TopToBottom makes it search from the bottom.
    /// </summary>
    public static readonly DependencyProperty GrowingDirectionProperty =
        DependencyProperty.Register(nameof(GrowingDirection),
            typeof(Direction),
            typeof(BaseLineContainerControl));

    public Direction GrowingDirection
    {
        get => (Direction)GetValue(GrowingDirectionProperty);
        set => SetValue(GrowingDirectionProperty, value);
    }

    /// <summary>
    /// Raised directly on this control, after Height is updated, only when lines are added or
    /// removed; segment changes that keep the count do not raise it.
    /// </summary>
    public static readonly RoutedEvent BaseLineCountChangedEvent =
        EventManager.RegisterRoutedEvent(nameof(BaseLineCountChanged),
            RoutingStrategy.Direct,
            typeof(RoutedEventHandler), typeof(BaseLineContainerControl));

    public event RoutedEventHandler BaseLineCountChanged
    {
        add => AddHandler(BaseLineCountChangedEvent, value);
        remove => RemoveHandler(BaseLineCountChangedEvent, value);
    }

    public List<BaseLine> BaseLines { get; }

    static BaseLineContainerControl()
    {
        FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(BaseLineContainerControl),
            new FrameworkPropertyMetadata(typeof(BaseLineContainerControl)));
    }

    public BaseLineContainerControl()
    {
        BaseLines = new List<BaseLine>(5);
        // Five lines is the floor: neither delete method removes lines while the count is five or
        // fewer.
        for (int i = 0; i < 5; i++)
        {
            CreateBaseLine();
        }
        UpdateHeight();
    }

    public BaseLineSegment CreateBaseLineSegment(double x1, double x2)
    {
        // Top-to-bottom growth takes the first free line from the top. Otherwise the search starts
        // from the bottom.
        BaseLine? baseLine = GrowingDirection == Direction.TopToBottom
            ? BaseLines.FirstOrDefault(baseLine => !baseLine.ContainsOverlappingSegment(x1, x2))
            : BaseLines.LastOrDefault(baseLine => !baseLine.ContainsOverlappingSegment(x1, x2));

        // No line is free over x1..x2, so a new line goes below the last one. For example, with
        // Top 100 and five lines at 115 to 175, the sixth sits at 190 and Height grows from 75 to
        // 90.
        if (baseLine is null)
        {
            baseLine = CreateBaseLine();
            UpdateHeight();
            RaiseEvent(new RoutedEventArgs(BaseLineCountChangedEvent));
        }

        return baseLine.CreateSegment(x1, x2);
    }

    /// <summary>
    /// Finds the line by exact equality between a point's Y and a line's Y and uses the first
    /// match's X. Every segment on that line that starts or ends at that X is removed, and nothing
    /// happens when no Y matches.
    /// </summary>
    public void DeleteBaseLineSegmentByPoints(IEnumerable<Point> points)
    {
        (BaseLine? baseLine, double posX) = points.Join(BaseLines, p => p.Y, bl => bl.Y,
            (p, bl) => (bl, p.X)).FirstOrDefault();

        if (baseLine is null)
        {
            return;
        }

        baseLine.Segments.RemoveAll(segment =>
            segment.X1 == posX || segment.X2 == posX);

        if (!baseLine.Segments.Any() && BaseLines.Count > 5)
        {
            BaseLines.Remove(baseLine);
            // Lines after the removed one each move up 15 units, so the spacing has no gap.
            for (int i = 0; i < BaseLines.Count; i++)
            {
                BaseLines[i].Y = Top + ((i + 1) * 15);
            }
            UpdateHeight();
            RaiseEvent(new RoutedEventArgs(BaseLineCountChangedEvent));
        }
    }

    public void DeleteAllBaseLineSegments(bool resetBaseLines)
    {
        foreach (BaseLine baseLine in BaseLines)
        {
            baseLine.Segments.Clear();
        }

        if (resetBaseLines && BaseLines.Count > 5)
        {
            BaseLines.RemoveRange(5, BaseLines.Count - 5);
            UpdateHeight();
            RaiseEvent(new RoutedEventArgs(BaseLineCountChangedEvent));
        }
    }

    protected override void OnPositionChanged(object sender, RoutedEventArgs e)
    {
        base.OnPositionChanged(sender, e);

        for (int i = 0; i < BaseLines.Count; i++)
        {
            BaseLines[i].Y = Top + ((i + 1) * 15);
        }
    }

    private BaseLine CreateBaseLine()
    {
        BaseLine baseLine = new() { Y = Top + ((BaseLines.Count + 1) * 15) };
        BaseLines.Add(baseLine);
        return baseLine;
    }

    private void UpdateHeight()
    {
        Height = BaseLines.Count * 15;
    }
}
