/*
 * A radio button in a scroll spy that points at a target element. A check that does not come from
 * ScrollSpy scrolls the enclosing ScrollViewer to the target and flags the item, so ScrollSpy
 * ignores the scroll that follows.
 */
using System.Windows;
using System.Windows.Controls;

namespace Cyravex.Windows.Controls.ScrollSpy;

public class SpyItem : RadioButton
{
    public static readonly DependencyProperty TargetProperty =
        DependencyProperty.Register("Target", typeof(FrameworkElement), typeof(SpyItem), new FrameworkPropertyMetadata(null));

    private bool _skipScrolling;
    internal bool SpyItemScroll;

    static SpyItem()
    {
        DefaultStyleKeyProperty.OverrideMetadata(typeof(SpyItem), new FrameworkPropertyMetadata(typeof(SpyItem)));
    }

    /// <summary>
    /// Raising _skipScrolling while setting IsChecked stops a check made by ScrollSpy from
    /// scrolling the view again in OnChecked.
    /// </summary>
    internal bool IsCheckedInternal
    {
        get => IsChecked ?? false;
        set
        {
            _skipScrolling = true;
            IsChecked = value;
            _skipScrolling = false;
        }
    }

    public FrameworkElement Target
    {
        get => (FrameworkElement)GetValue(TargetProperty);
        set => SetValue(TargetProperty, value);
    }

    /// <summary>
    /// Gives the target's top-left in viewer coordinates, or (0,0) when either is null.
    /// </summary>
    internal Point GetTargetRelativPoint(ScrollViewer scrollViewer)
    {
        if (scrollViewer == null || Target == null)
        {
            return new Point(0, 0);
        }

        return Target.TranslatePoint(new Point(0, 0), scrollViewer);
    }

    protected override void OnChecked(RoutedEventArgs e)
    {
        base.OnChecked(e);
        if (_skipScrolling)
        {
            return;
        }

        if (this.TryFindParent<ScrollViewer>() is not { } scrollViewer)
        {
            return;
        }

        var targetPoint = Target.TranslatePoint(new Point(scrollViewer.HorizontalOffset, scrollViewer.VerticalOffset), scrollViewer);
        // The new offset places the target 60 units below the viewport top, clamped at 0 and
        // capped near the content height minus the viewer height.
        var newOffset = targetPoint.Y - 60;
        if (newOffset < 0)
        {
            newOffset = 0;
        }

        var maxOffset = ((FrameworkElement)scrollViewer.Content).ActualHeight - scrollViewer.ActualHeight;

        if (newOffset > maxOffset)
        {
            scrollViewer.ScrollToVerticalOffset(maxOffset - 1);
        }
        else
        {
            scrollViewer.ScrollToVerticalOffset(newOffset);
        }

        SpyItemScroll = true;
    }
}
