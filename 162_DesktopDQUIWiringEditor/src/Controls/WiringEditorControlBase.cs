/*
 * Gives wiring editor controls their bounds in unzoomed editor coordinates. On load a control
 * finds its WiringEditor ancestor and subscribes to EndpointControlsChanged. Each notification
 * recomputes Left, Top, Right and Bottom, and derived controls extend this by overriding
 * OnPositionChanged. On unload the subscription is dropped.
 */
using System.Windows;
using System.Windows.Controls;
using Desktop.Common.UI.Extensions;

namespace Desktop.DQ.UI.WiringEditor.Controls;

public abstract class WiringEditorControlBase : HeaderedContentControl
{
    public double Left { get; private set; }
    public double Top { get; private set; }
    public double Right { get; private set; }
    public double Bottom { get; private set; }

    private WiringEditor _wiringEditor;

    protected WiringEditorControlBase()
    {
        Loaded += OnLoaded;
        Unloaded += OnUnloaded;
    }

    private void OnLoaded(object sender, RoutedEventArgs e)
    {
        WiringEditor wiringEditor = this.FindVisualParent<WiringEditor>();
        if (wiringEditor is not null)
        {
            // Removing before adding keeps a single subscription when Loaded fires more than once.
            wiringEditor.EndpointControlsChanged -= OnPositionChanged;
            wiringEditor.EndpointControlsChanged += OnPositionChanged;
            _wiringEditor = wiringEditor;
        }
    }

    private void OnUnloaded(object sender, RoutedEventArgs e)
    {
        WiringEditor wiringEditor = _wiringEditor;
        if (wiringEditor is not null)
        {
            wiringEditor.EndpointControlsChanged -= OnPositionChanged;
            _wiringEditor = null;
        }

        // Both handlers stay attached, so a reloaded control subscribes again.
    }

    protected virtual void OnPositionChanged(object sender, RoutedEventArgs e)
    {
        Point point = TranslateTopLeftPoint(this, (WiringEditor)sender);
        Left = point.X;
        Top = point.Y;
        // Right and Bottom add ActualWidth and ActualHeight as they are, while Left and Top have
        // been divided by ZoomLevel.
        Right = point.X + ActualWidth;
        Bottom = point.Y + ActualHeight;
    }
    protected static Point TranslateTopLeftPoint(UIElement element, WiringEditor wiringEditor)
    {
        // The horizontal scroll offset, divided by ZoomLevel, is added in the element's own
        // coordinates while Y stays 0; with offset 200 and zoom 2 the local point is (100, 0).
        double x = wiringEditor.PART_ScrollViewer.ContentHorizontalOffset / wiringEditor.ZoomLevel;
        double y = 0;
        return TranslatePoint(element, new Point(x, y), wiringEditor);
    }
    protected static Point TranslateCenterPoint(FrameworkElement element, WiringEditor wiringEditor)
    {
        double x = element.ActualWidth / 2  + wiringEditor.PART_ScrollViewer.ContentHorizontalOffset / wiringEditor.ZoomLevel;
        double y = element.ActualHeight / 2;
        return TranslatePoint(element, new Point(x, y), wiringEditor);
    }

    private static Point TranslatePoint(UIElement element, Point point, WiringEditor wiringEditor)
    {
        Point translatedPoint = element.TranslatePoint(point, wiringEditor.PART_ScrollViewer);
        // Scales the viewer-relative point back by ZoomLevel, so a translated (400, 60) at zoom 2
        // becomes (200, 30); ZoomLevel must not be zero.
        translatedPoint.X /= wiringEditor.ZoomLevel;
        translatedPoint.Y /= wiringEditor.ZoomLevel;
        return translatedPoint;
    }
}
