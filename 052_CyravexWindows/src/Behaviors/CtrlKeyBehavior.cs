/*
 * Attaches ICommands to any UIElement and runs them on mouse clicks or key presses according to
 * which modifier keys are held. Each command property's change callback subscribes a shared static
 * handler when the value goes from null to set, and removes it when it goes back to null. Handlers
 * read the current command and parameter from the element at event time. UseNonPreviewEvents
 * chooses tunneling Preview events or the bubbling ones, and its callback re-subscribes every
 * handler already attached. A separate bool flag swallows Ctrl+left-button-down without running
 * any command.
 */
using System.Windows;
using System.Windows.Input;

namespace Cyravex.Windows.Behaviors;

public class CtrlKeyBehavior
{
    /// <summary>
    /// The callback reacts only to null transitions, so replacing one command with another keeps
    /// the existing subscription. OnCtrlAndClick picks up the new command on the next click.
    /// </summary>
    public static readonly DependencyProperty CtrlAndClickCommandProperty = DependencyProperty.RegisterAttached(
        "CtrlAndClickCommand", typeof (ICommand), typeof (CtrlKeyBehavior),
        new PropertyMetadata(CtrlAndClickCommandFired));

    /// <summary>
    /// Shared by the Ctrl-click, no-key-click and Shift-click handlers. The key-down and key-up
    /// handlers ignore it and pass an empty array instead.
    /// </summary>
    public static readonly DependencyProperty CtrlAndClickCommandParameterProperty = DependencyProperty.RegisterAttached(
        "CtrlAndClickCommandParameter", typeof (object), typeof (CtrlKeyBehavior),
        new PropertyMetadata(null));

    public static readonly DependencyProperty CtrlDownCommandProperty = DependencyProperty.RegisterAttached(
        "CtrlDownCommand", typeof (ICommand), typeof (CtrlKeyBehavior), new PropertyMetadata(CtrlDownCommandFired));

    public static readonly DependencyProperty CtrlUpCommandProperty = DependencyProperty.RegisterAttached(
        "CtrlUpCommand", typeof (ICommand), typeof (CtrlKeyBehavior), new PropertyMetadata(CtrlUpCommandFired));

    public static readonly DependencyProperty NoKeyAndClickCommandProperty = DependencyProperty.RegisterAttached(
        "NoKeyAndClickCommand", typeof(ICommand), typeof(CtrlKeyBehavior), new PropertyMetadata(NoKeyAndClickCommandFired));

    /// <summary>
    /// Unset reads as default(bool) false, so the (bool) cast in GetCtrlAndClickProperty never
    /// meets null.
    /// </summary>
    public static readonly DependencyProperty CtrlAndClickProperty = DependencyProperty.RegisterAttached(
        "CtrlAndClickProperty", typeof (bool), typeof (CtrlKeyBehavior), new PropertyMetadata(CtrlAndSelectFired));

    public static readonly DependencyProperty ShiftAndClickCommandProperty = DependencyProperty.RegisterAttached(
        "ShiftAndClickCommand", typeof (ICommand), typeof (CtrlKeyBehavior),
        new PropertyMetadata(ShiftAndClickCommandFired));

    /// <summary>
    /// False unless set, so by default every subscription goes to a Preview event.
    /// </summary>
    public static readonly DependencyProperty UseNonPreviewEventsProperty = DependencyProperty.RegisterAttached(
        "UseNonPreviewEvents", typeof (bool), typeof (CtrlKeyBehavior), new PropertyMetadata(UseNonPreviewEventsFired));


    /// <summary>
    /// Runs on every change, to true or to false. Its value is only read when a handler is
    /// subscribed, so each feature whose command is set, or whose flag is true, is subscribed again
    /// to move it to the event kind now chosen. Features with nothing set stay unsubscribed.
    /// </summary>
    private static void UseNonPreviewEventsFired(DependencyObject target, DependencyPropertyChangedEventArgs e)
    {
        if (target is not UIElement control) return;

        if (GetCtrlAndClickCommand(control) is not null) SubscribeCtrlAndClick(control);

        if (GetCtrlDownCommand(control) is not null) SubscribeCtrlDown(control);

        if (GetCtrlUpCommand(control) is not null) SubscribeCtrlUp(control);

        if (GetNoKeyAndClickCommand(control) is not null) SubscribeNoKeyAndClick(control);

        if (GetCtrlAndClickProperty(control)) SubscribeCtrlAndClickProperty(control);

        if (GetShiftAndClickCommand(control) is not null) SubscribeShiftAndClick(control);
    }


    private static void SubscribeCtrlAndClick(UIElement control)
    {
        // Removing from both events first leaves exactly one subscription, on the chosen event,
        // even when this runs again after UseNonPreviewEvents flips.
        UnsubscribeCtrlAndClick(control);

        if (GetUseNonPreviewEvents(control))
            control.MouseLeftButtonUp += OnCtrlAndClick;
        else
            control.PreviewMouseLeftButtonUp += OnCtrlAndClick;
    }

    private static void UnsubscribeCtrlAndClick(UIElement control)
    {
        // Both are removed because the handler may sit on either event, depending on
        // UseNonPreviewEvents when it was attached. Removing a handler that is absent does
        // nothing.
        control.MouseLeftButtonUp -= OnCtrlAndClick;
        control.PreviewMouseLeftButtonUp -= OnCtrlAndClick;
    }


    private static void SubscribeCtrlDown(UIElement control)
    {
        UnsubscribeCtrlDown(control);

        if (GetUseNonPreviewEvents(control))
            control.KeyDown += OnCtrlDown;
        else
            control.PreviewKeyDown += OnCtrlDown;
    }

    private static void UnsubscribeCtrlDown(UIElement control)
    {
        control.KeyDown -= OnCtrlDown;
        control.PreviewKeyDown -= OnCtrlDown;
    }


    private static void SubscribeCtrlUp(UIElement control)
    {
        UnsubscribeCtrlUp(control);

        if (GetUseNonPreviewEvents(control))
            control.KeyUp += OnCtrlUp;
        else
            control.PreviewKeyUp += OnCtrlUp;
    }

    private static void UnsubscribeCtrlUp(UIElement control)
    {
        control.KeyUp -= OnCtrlUp;
        control.PreviewKeyUp -= OnCtrlUp;
    }


    private static void SubscribeNoKeyAndClick(UIElement control)
    {
        UnsubscribeNoKeyAndClick(control);

        if (GetUseNonPreviewEvents(control))
            control.MouseLeftButtonUp += OnNoKeyAndClick;
        else
            control.PreviewMouseLeftButtonUp += OnNoKeyAndClick;
    }

    private static void UnsubscribeNoKeyAndClick(UIElement control)
    {
        control.MouseLeftButtonUp -= OnNoKeyAndClick;
        control.PreviewMouseLeftButtonUp -= OnNoKeyAndClick;
    }


    private static void SubscribeCtrlAndClickProperty(UIElement control)
    {
        UnsubscribeSubscribeCtrlAndClickProperty(control);

        // The blocker goes on button-down while the click commands go on button-up. Marking the
        // press handled therefore does not stop OnCtrlAndClick from running on release.
        if (GetUseNonPreviewEvents(control))
            control.MouseLeftButtonDown += control_PreviewMouseLeftButtonDown;
        else
            control.PreviewMouseLeftButtonDown += control_PreviewMouseLeftButtonDown;
    }

    private static void UnsubscribeSubscribeCtrlAndClickProperty(UIElement control)
    {
        control.MouseLeftButtonDown -= control_PreviewMouseLeftButtonDown;
        control.PreviewMouseLeftButtonDown -= control_PreviewMouseLeftButtonDown;
    }


    private static void SubscribeShiftAndClick(UIElement control)
    {
        UnsubscribeShiftAndClick(control);
        if (GetUseNonPreviewEvents(control))
            control.MouseLeftButtonUp += OnShiftAndClick;
        else
            control.PreviewMouseLeftButtonUp += OnShiftAndClick;
    }

    private static void UnsubscribeShiftAndClick(UIElement control)
    {
        control.MouseLeftButtonUp -= OnShiftAndClick;
        control.PreviewMouseLeftButtonUp -= OnShiftAndClick;
    }



    private static void CtrlAndClickCommandFired(
        DependencyObject target, DependencyPropertyChangedEventArgs e)
    {
        if (target is not UIElement control)
            return;

        // Set-to-set and null-to-null changes match neither test and leave subscriptions as they
        // are.
        if (e.NewValue is not null && e.OldValue is null) SubscribeCtrlAndClick(control);
        if (e.NewValue is null && e.OldValue is not null) UnsubscribeCtrlAndClick(control);
    }

    private static void CtrlDownCommandFired(
        DependencyObject target, DependencyPropertyChangedEventArgs e)
    {
        if (target is not UIElement control) return;

        if (e.NewValue is not null && e.OldValue is null) SubscribeCtrlDown(control);
        if (e.NewValue is null && e.OldValue is not null) UnsubscribeCtrlDown(control);
    }

    private static void CtrlUpCommandFired(
        DependencyObject target, DependencyPropertyChangedEventArgs e)
    {
        if (target is not UIElement control) return;

        if (e.NewValue is not null && e.OldValue is null) SubscribeCtrlUp(control);
        if (e.NewValue is null && e.OldValue is not null) UnsubscribeCtrlUp(control);
    }

    private static void NoKeyAndClickCommandFired(
        DependencyObject target, DependencyPropertyChangedEventArgs e)
    {
        if (target is not UIElement control) return;

        if (e.NewValue is not null && e.OldValue is null) SubscribeNoKeyAndClick(control);
        if (e.NewValue is null && e.OldValue is not null) UnsubscribeNoKeyAndClick(control);
    }

    /// <summary>
    /// Runs on every change of the flag. Setting it to true subscribes the handler; setting it to
    /// false unsubscribes it, so Ctrl presses reach the element again.
    /// </summary>
    public static void CtrlAndSelectFired(
        DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is not UIElement control) return;

        if (e.NewValue is true) SubscribeCtrlAndClickProperty(control);
        else UnsubscribeSubscribeCtrlAndClickProperty(control);
    }

    private static void ShiftAndClickCommandFired(
        DependencyObject target, DependencyPropertyChangedEventArgs e)
    {
        if (target is not UIElement control) return;

        if (e.NewValue is not null && e.OldValue is null) SubscribeShiftAndClick(control);
        if (e.NewValue is null && e.OldValue is not null) UnsubscribeShiftAndClick(control);
    }

    private static void control_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
        // Equality means Ctrl alone: Ctrl+Shift gives Control|Shift and is not blocked. Once the
        // event is marked handled, later handlers on the route that do not ask for handled events
        // never see the press.
        if (Keyboard.Modifiers == ModifierKeys.Control) e.Handled = true;
    }

    private static void OnCtrlAndClick(object sender, MouseButtonEventArgs e)
    {
        // Exact match, so Ctrl+Shift+click or Ctrl+Alt+click runs nothing.
        if (Keyboard.Modifiers != ModifierKeys.Control) return;

        if (sender is not UIElement control) return;

        // Read when the event fires rather than captured at subscribe time, so rebinding the
        // command takes effect without re-subscribing.
        var command = (ICommand) control.GetValue(CtrlAndClickCommandProperty);
        var param = control.GetValue(CtrlAndClickCommandParameterProperty);

        // CanExecute gets the same parameter Execute will, and a command that refuses it is
        // skipped without notice.
        if (command is not null && command.CanExecute(param)) command.Execute(param);
    }

    private static void OnCtrlDown(object sender, KeyEventArgs e)
    {
        // Passes when exactly Ctrl or exactly Shift is held. With both held, Modifiers is
        // Control|Shift, equal to neither, and nothing runs. The pressed key itself is not
        // checked, so any key under those modifiers fires the command.
        if (Keyboard.Modifiers != ModifierKeys.Control && Keyboard.Modifiers != ModifierKeys.Shift) return;

        if (sender is not UIElement control) return;

        var command = (ICommand) control.GetValue(CtrlDownCommandProperty);
        // A fresh empty array on each key event; the parameter property is not consulted.
        var param = new object[] { };

        if (command is not null && command.CanExecute(param)) command.Execute(param);
    }

    private static void OnCtrlUp(object sender, KeyEventArgs e)
    {
        // The reverse of OnCtrlDown's test. It runs when the modifiers are anything but Ctrl alone
        // or Shift alone, for example none, or Ctrl and Shift together. Any key-up qualifies, not
        // only the release of a modifier.
        if (Keyboard.Modifiers == ModifierKeys.Control || Keyboard.Modifiers == ModifierKeys.Shift) return;

        if (sender is not UIElement control) return;

        var command = (ICommand) control.GetValue(CtrlUpCommandProperty);
        var param = new object[] { };

        if (command is not null && command.CanExecute(param)) command.Execute(param);
    }

    private static void OnNoKeyAndClick(object sender, MouseButtonEventArgs e)
    {
        // Same test as OnCtrlUp, so Alt+click or Ctrl+Shift+click also counts as a click with no
        // key here.
        if (Keyboard.Modifiers == ModifierKeys.Control || Keyboard.Modifiers == ModifierKeys.Shift) return;

        if (sender is not UIElement control) return;

        var command = (ICommand) control.GetValue(NoKeyAndClickCommandProperty);
        // Reuses the Ctrl-click parameter, since this command has no parameter property of its
        // own.
        var param = control.GetValue(CtrlAndClickCommandParameterProperty);

        if (command is not null && command.CanExecute(param)) command.Execute(param);
    }

    private static void OnShiftAndClick(object sender, MouseButtonEventArgs e)
    {
        // Shift alone only; Shift+Ctrl or Shift+Alt clicks are ignored.
        if (Keyboard.Modifiers != ModifierKeys.Shift) return;

        if (sender is not UIElement control) return;

        var command = (ICommand) control.GetValue(ShiftAndClickCommandProperty);
        var param = control.GetValue(CtrlAndClickCommandParameterProperty);

        if (command is not null && command.CanExecute(param)) command.Execute(param);
    }

    /// <summary>
    /// Getters and setters are the attached-property accessors used from XAML. Each setter goes
    /// through SetValue, which triggers the change callbacks above.
    /// </summary>
    public static ICommand GetCtrlAndClickCommand(DependencyObject obj)
    {
        return (ICommand) obj.GetValue(CtrlAndClickCommandProperty);
    }

    public static object GetCtrlAndClickCommandParameter(DependencyObject obj)
    {
        return obj.GetValue(CtrlAndClickCommandParameterProperty);
    }

    /// <summary>
    /// Its own callback unsubscribes whenever the new value is not true.
    /// </summary>
    public static bool GetCtrlAndClickProperty(DependencyObject obj)
    {
        return (bool) obj.GetValue(CtrlAndClickProperty);
    }

    public static ICommand GetCtrlDownCommand(DependencyObject obj)
    {
        return (ICommand) obj.GetValue(CtrlDownCommandProperty);
    }

    public static ICommand GetCtrlUpCommand(DependencyObject obj)
    {
        return (ICommand) obj.GetValue(CtrlUpCommandProperty);
    }

    public static ICommand GetNoKeyAndClickCommand(DependencyObject obj)
    {
        return (ICommand) obj.GetValue(NoKeyAndClickCommandProperty);
    }

    public static ICommand GetShiftAndClickCommand(DependencyObject obj)
    {
        return (ICommand) obj.GetValue(ShiftAndClickCommandProperty);
    }

    /// <summary>
    /// Subscribe helpers read this when they attach a handler, not when an event fires.
    /// </summary>
    public static bool GetUseNonPreviewEvents(DependencyObject obj)
    {
        return (bool)obj.GetValue(UseNonPreviewEventsProperty);
    }

    public static void SetCtrlAndClickCommand(DependencyObject obj, ICommand value)
    {
        obj.SetValue(CtrlAndClickCommandProperty, value);
    }

    public static void SetCtrlAndClickCommandParameter(DependencyObject obj, object value)
    {
        obj.SetValue(CtrlAndClickCommandParameterProperty, value);
    }

    public static void SetCtrlAndClickProperty(DependencyObject obj, bool value)
    {
        obj.SetValue(CtrlAndClickProperty, value);
    }

    public static void SetCtrlDownCommand(DependencyObject obj, ICommand value)
    {
        obj.SetValue(CtrlDownCommandProperty, value);
    }

    public static void SetCtrlUpCommand(DependencyObject obj, ICommand value)
    {
        obj.SetValue(CtrlUpCommandProperty, value);
    }

    public static void SetNoKeyAndClickCommand(DependencyObject obj, ICommand value)
    {
        obj.SetValue(NoKeyAndClickCommandProperty, value);
    }

    public static void SetShiftAndClickCommand(DependencyObject obj, ICommand value)
    {
        obj.SetValue(ShiftAndClickCommandProperty, value);
    }

    public static void SetUseNonPreviewEvents(DependencyObject obj, bool value)
    {
        obj.SetValue(UseNonPreviewEventsProperty, value);
    }
}
