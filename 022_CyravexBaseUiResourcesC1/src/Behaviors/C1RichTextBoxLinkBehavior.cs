/*
 * Attached boolean property that, when set true on a C1RichTextBox, handles its RequestNavigate
 * event so a clicked hyperlink's absolute URI is opened through ProcessHelper.StartProcess.
 */
using C1.WPF.RichTextBox;
using System.Windows;

namespace Cyravex.Base.UiResources.C1.Behaviors;

public class C1RichTextBoxLinkBehavior
{
    public static readonly DependencyProperty OpenLinkInBrowserProperty = DependencyProperty.RegisterAttached(
        "OpenLinkInBrowser", typeof(bool), typeof(C1RichTextBoxLinkBehavior),
        new PropertyMetadata((d, e) => OnLinkClickedFired(d, e)));

    public static bool GetOpenLinkInBrowser(DependencyObject dependencyObject)
    {
        return (bool)dependencyObject.GetValue(OpenLinkInBrowserProperty);
    }

    private static void OnLinkClicked(object? sender, RequestNavigateEventArgs e)
    {
        if (sender is not C1RichTextBox)
        {
            return;
        }

        ProcessHelper.StartProcess(e.Hyperlink.NavigateUri.AbsoluteUri);
    }

    private static void OnLinkClickedFired(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is not C1RichTextBox c1RichTextBox)
        {
            return;
        }

        // Detaching first keeps the handler from being added twice when the value is set true
        // repeatedly, and leaves it detached when the new value is false.
        c1RichTextBox.RequestNavigate -= OnLinkClicked;
        if (e.NewValue is true)
        {
            c1RichTextBox.RequestNavigate += OnLinkClicked;
        }
    }

    public static void SetOpenLinkInBrowser(DependencyObject obj, bool value)
    {
        obj.SetValue(OpenLinkInBrowserProperty, value);
    }
}
