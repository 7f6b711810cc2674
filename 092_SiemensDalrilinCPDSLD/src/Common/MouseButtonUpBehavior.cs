/*
 * Runs the ICommand attached to an element when the left mouse button is released over it, or when
 * the pointer leaves it with the left button still held. In both cases it runs only while some
 * element holds mouse capture, and the element itself is passed as the command parameter. Setting
 * the command subscribes the mouse handlers at once and again on every Loaded. Unloaded removes
 * them, so an element that is unloaded and loaded again regains them.
 */
using System.Windows;
using System.Windows.Input;

namespace Siemens.Dalrilin.CPD.SLD.Common;

internal static class MouseButtonUpBehavior
{
    public static readonly DependencyProperty MouseButtonUpCommandProperty = DependencyProperty.RegisterAttached("MouseButtonUpCommand", typeof(ICommand), typeof(MouseButtonUpBehavior), new PropertyMetadata(MouseButtonUpCommandPropertyChangedCallBack));

    public static void SetMouseButtonUpCommand(this UIElement inUiElement, ICommand inCommand)
    {
        inUiElement?.SetValue(MouseButtonUpCommandProperty, inCommand);
    }

    private static ICommand GetMouseButtonUpCommand(UIElement inUIElement)
    {
        return (ICommand)inUIElement.GetValue(MouseButtonUpCommandProperty);
    }

    private static void MouseButtonUpCommandPropertyChangedCallBack(DependencyObject inDependencyObject, DependencyPropertyChangedEventArgs inEventArgs)
    {
        if (inDependencyObject is FrameworkElement uiElement)
        {
            // Removing before adding keeps exactly one Loaded handler, even when the command is
            // set several times.
            uiElement.Loaded -= UiElement_Loaded;
            uiElement.Loaded += UiElement_Loaded;
            Subscribe(uiElement);
        }
    }

    /// <summary>
    /// Subscribe runs from both the property callback and Loaded. Remove-then-add keeps each
    /// handler from being attached twice.
    /// </summary>
    private static void Subscribe(FrameworkElement uiElement)
    {
        uiElement.Unloaded -= UiElement_Unloaded;
        uiElement.MouseLeftButtonUp -= UiElement_MouseLeftButtonUp;
        uiElement.MouseLeave -= UiElement_MouseLeave;
        uiElement.Unloaded += UiElement_Unloaded;
        uiElement.MouseLeftButtonUp += UiElement_MouseLeftButtonUp;
        uiElement.MouseLeave += UiElement_MouseLeave;
    }

    private static void UiElement_Loaded(object sender, RoutedEventArgs args)
    {
        if (sender is FrameworkElement uiElement)
        {
            Subscribe(uiElement);
        }
    }

    private static void UiElement_MouseLeftButtonUp(object sender, MouseButtonEventArgs args)
    {
        // Without an active mouse capture the release is ignored, so a plain click that captured
        // nothing does not run the command.
        if (sender is FrameworkElement uiElement && Mouse.Captured is not null)
        {
            GetMouseButtonUpCommand(uiElement)?.Execute(sender);
        }
    }

    private static void UiElement_MouseLeave(object sender, MouseEventArgs args)
    {
        // Leaving with the left button down is treated like a release, so a drag that exits the
        // element still completes the command.
        if (sender is FrameworkElement uiElement && args.LeftButton == MouseButtonState.Pressed && Mouse.Captured is not null)
        {
            GetMouseButtonUpCommand(uiElement)?.Execute(sender);
        }
    }

    private static void UiElement_Unloaded(object sender, RoutedEventArgs args)
    {
        // Loaded stays subscribed here, which is what lets Subscribe restore the mouse handlers
        // when the element loads again.
        if (sender is FrameworkElement uiElement)
        {
            uiElement.Unloaded -= UiElement_Unloaded;
            uiElement.MouseLeftButtonUp -= UiElement_MouseLeftButtonUp;
            uiElement.MouseLeave -= UiElement_MouseLeave;
        }
    }
}
