/*
 * Rack editor host that adds two zoom behaviours to its template. The first is a fit-to-screen
 * command created in the constructor. The second forwards Ctrl plus the mouse wheel to the first
 * ZoomControl found among its visual descendants. Each behaviour does nothing until the template
 * has produced the scroll viewer or zoom control it looks for.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Desktop.Common.UI.Extensions;
using Microsoft.Practices.Prism.Commands;

namespace Desktop.DCLink.UI.Frontend.Controls;

public class MultiAxisRackEditorControl : Control
{
    public static readonly DependencyProperty ZoomLevelProperty =
        DependencyProperty.Register(nameof(ZoomLevel), typeof(double), typeof(MultiAxisRackEditorControl),
            new PropertyMetadata(1.0));

    public static readonly DependencyProperty FitToScreenCommandProperty =
        DependencyProperty.Register(nameof(FitToScreenCommand), typeof(ICommand),
            typeof(MultiAxisRackEditorControl));

    public double ZoomLevel
    {
        get { return (double)GetValue(ZoomLevelProperty); }
        set { SetValue(ZoomLevelProperty, value); }
    }

    public ICommand FitToScreenCommand
    {
        get { return (ICommand)GetValue(FitToScreenCommandProperty); }
        set { SetValue(FitToScreenCommandProperty, value); }
    }

    public MultiAxisRackEditorControl()
    {
        FitToScreenCommand = new DelegateCommand(OnFitToScreen);
        PreviewMouseWheel += OnPreviewMouseWheel;
    }

    private void OnFitToScreen()
    {
        var scrollViewer = this.FindVisualChildren<ScrollViewer>()
            .FirstOrDefault(x => x.Name == "PART_ContentScrollViewer");
        if (scrollViewer == null)
        {
            return;
        }

        // Taking the smaller ratio keeps both directions in view. A viewport of 800 by 600 over an
        // extent of 1600 by 900 gives ratios of 0.5 and 0.667, so a ZoomLevel of 1.0 becomes 0.5.
        // The factor is relative to the current extent, so it multiplies ZoomLevel instead of
        // replacing it.
        var zoom = System.Math.Min(
            scrollViewer.ActualWidth / scrollViewer.ExtentWidth,
            scrollViewer.ActualHeight / scrollViewer.ExtentHeight);

        ZoomLevel *= zoom;
    }

    /// <summary>
    /// Acts only when Ctrl is the sole modifier. Marking the tunneling preview event as handled,
    /// even for a zero delta, keeps inner scroll viewers from also scrolling on the same wheel
    /// turn.
    /// </summary>
    private void OnPreviewMouseWheel(object sender, MouseWheelEventArgs e)
    {
        if (Keyboard.Modifiers != ModifierKeys.Control)
        {
            return;
        }

        var zoomControl = this.FindVisualChildren<Desktop.Common.UI.Controls.ZoomControl>().FirstOrDefault();
        if (zoomControl == null)
        {
            return;
        }

        if (e.Delta > 0)
        {
            zoomControl.IncreaseZoomLevelCommand.Execute(null);
        }
        else if (e.Delta < 0)
        {
            zoomControl.DecreaseZoomLevelCommand.Execute(null);
        }

        e.Handled = true;
    }
}
