/*
 * Offers the same attached commands as CtrlKeyBehavior but binds the mouse ones to the press
 * rather than the release. Every click command runs on PreviewMouseLeftButtonDown, and the key
 * commands on PreviewKeyDown and PreviewKeyUp, always through Preview events. Change callbacks add
 * a static handler directly when a command goes from null to set and remove it when it returns to
 * null. Handlers read the current command and parameter from the element when the event fires. The
 * bool flag adds a handler on that same press event that marks a Ctrl-only press as handled.
 */
using System.Windows;
using System.Windows.Input;

namespace Cyravex.Windows.Behaviors;

public class CtrlKeyBehaviorMouseDown
{
    #region Events

    /// <summary>
    /// Owned by this class, so these attached properties are separate from CtrlKeyBehavior's
    /// despite matching names, and one element can carry both.
    /// </summary>
    public static readonly DependencyProperty CtrlAndClickCommandProperty = DependencyProperty.RegisterAttached(
        "CtrlAndClickCommand", typeof(ICommand), typeof(CtrlKeyBehaviorMouseDown),
        new PropertyMetadata(CtrlAndClickCommandFired));

    /// <summary>
    /// Shared by the Ctrl-click, no-key-click and Shift-click handlers; the key handlers pass an
    /// empty array instead.
    /// </summary>
    public static readonly DependencyProperty CtrlAndClickCommandParameterProperty = DependencyProperty.RegisterAttached(
        "CtrlAndClickCommandParameter", typeof(object), typeof(CtrlKeyBehaviorMouseDown),
        new PropertyMetadata(null));

    public static readonly DependencyProperty CtrlDownCommandProperty = DependencyProperty.RegisterAttached(
        "CtrlDownCommand", typeof(ICommand), typeof(CtrlKeyBehaviorMouseDown), new PropertyMetadata(CtrlDownCommandFired));

    public static readonly DependencyProperty CtrlUpCommandProperty = DependencyProperty.RegisterAttached(
        "CtrlUpCommand", typeof(ICommand), typeof(CtrlKeyBehaviorMouseDown), new PropertyMetadata(CtrlUpCommandFired));

    public static readonly DependencyProperty NoKeyAndClickCommandProperty = DependencyProperty.RegisterAttached(
        "NoKeyAndClickCommand", typeof(ICommand), typeof(CtrlKeyBehaviorMouseDown), new PropertyMetadata(NoKeyAndClickCommandFired));

    /// <summary>
    /// Unset reads as false, so the (bool) cast in GetCtrlAndClickProperty never meets null.
    /// </summary>
    public static readonly DependencyProperty CtrlAndClickProperty = DependencyProperty.RegisterAttached(
        "CtrlAndClickProperty", typeof(bool), typeof(CtrlKeyBehaviorMouseDown), new PropertyMetadata(CtrlAndSelectFired));

    public static readonly DependencyProperty ShiftAndClickCommandProperty = DependencyProperty.RegisterAttached(
        "ShiftAndClickCommand", typeof(ICommand), typeof(CtrlKeyBehaviorMouseDown), new PropertyMetadata(ShiftAndClickCommandFired));

    #endregion

    /// <summary>
    /// Exact match, so Ctrl+Shift presses pass through. Once the press is handled, later handlers
    /// that do not ask for handled events are skipped for it.
    /// </summary>
    private static void control_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
        if (Keyboard.Modifiers == ModifierKeys.Control) e.Handled = true;
    }

    private static void CtrlAndClickCommandFired
        (DependencyObject target, DependencyPropertyChangedEventArgs e)
    {
        if (target is not UIElement control) return;

        // Added only on null-to-set and removed only on set-to-null, so the handler is attached at
        // most once per element. Swapping one command for another keeps that subscription.
        if (e.NewValue is not null && e.OldValue is null)
            control.PreviewMouseLeftButtonDown += OnCtrlAndClick;

        if (e.NewValue is null && e.OldValue is not null)
            control.PreviewMouseLeftButtonDown -= OnCtrlAndClick;
    }

    /// <summary>
    /// Setting the flag to true subscribes the handler once; setting it to false unsubscribes it,
    /// so Ctrl presses reach the element again.
    /// </summary>
    public static void CtrlAndSelectFired
        (DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is not UIElement control) return;

        // All click handlers share this event and run in the order they were added. Removing and
        // re-adding places the blocker after any click handler already attached, so an
        // OnCtrlAndClick attached earlier still runs before the press is marked handled.
        control.PreviewMouseLeftButtonDown -= control_PreviewMouseLeftButtonDown;
        if (e.NewValue is true) control.PreviewMouseLeftButtonDown += control_PreviewMouseLeftButtonDown;
    }

    private static void CtrlDownCommandFired
        (DependencyObject target, DependencyPropertyChangedEventArgs e)
    {
        if (target is not UIElement control) return;

        // Same null-transition rule as the click commands, applied to key-down.
        if (e.NewValue is not null && e.OldValue is null)
            control.PreviewKeyDown += OnCtrlDown;

        if (e.NewValue is null && e.OldValue is not null)
            control.PreviewKeyDown -= OnCtrlDown;
    }

    private static void CtrlUpCommandFired
        (DependencyObject target, DependencyPropertyChangedEventArgs e)
    {
        if (target is not UIElement control) return;

        // Key-up subscription follows the same add-once, remove-on-null rule.
        if (e.NewValue is not null && e.OldValue is null)
            control.PreviewKeyUp += OnCtrlUp;

        if (e.NewValue is null && e.OldValue is not null)
            control.PreviewKeyUp -= OnCtrlUp;
    }

    private static void NoKeyAndClickCommandFired
        (DependencyObject target, DependencyPropertyChangedEventArgs e)
    {
        if (target is not UIElement control) return;
        // Runs on the press, before any mouse-up, for clicks held with neither Ctrl alone nor
        // Shift alone.
        if (e.NewValue is not null && e.OldValue is null) control.PreviewMouseLeftButtonDown += OnNoKeyAndClick;
        if (e.NewValue is null && e.OldValue is not null) control.PreviewMouseLeftButtonDown -= OnNoKeyAndClick;
    }

    public static ICommand GetCtrlAndClickCommand(DependencyObject obj)
    {
        return (ICommand) obj.GetValue(CtrlAndClickCommandProperty);
    }

    public static object GetCtrlAndClickCommandParameter(DependencyObject obj)
    {
        return obj.GetValue(CtrlAndClickCommandParameterProperty);
    }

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
    /// Runs on button-down, so the command fires when the button is pressed, not when it is
    /// released.
    /// </summary>
    private static void OnCtrlAndClick(object sender, MouseButtonEventArgs e)
    {
        if (Keyboard.Modifiers != ModifierKeys.Control) return;

        if (sender is not UIElement control) return;

        var command = (ICommand) control.GetValue(CtrlAndClickCommandProperty);
        var param = control.GetValue(CtrlAndClickCommandParameterProperty);

        if (command is not null && command.CanExecute(param)) command.Execute(param);
    }

    private static void OnCtrlDown(object sender, KeyEventArgs e)
    {
        // Exactly Ctrl or exactly Shift; with both held Modifiers is Control|Shift and nothing
        // runs. The pressed key is not checked.
        if (Keyboard.Modifiers != ModifierKeys.Control && Keyboard.Modifiers != ModifierKeys.Shift) return;

        if (sender is not UIElement control) return;

        var command = (ICommand) control.GetValue(CtrlDownCommandProperty);
        // Fresh empty array each time; the parameter property is not used for key commands.
        var param = new object[] { };

        if (command is not null && command.CanExecute(param)) command.Execute(param);
    }

    private static void OnCtrlUp(object sender, KeyEventArgs e)
    {
        // Runs for any modifier state except Ctrl alone or Shift alone, on any key-up.
        if (Keyboard.Modifiers == ModifierKeys.Control || Keyboard.Modifiers == ModifierKeys.Shift) return;

        if (sender is not UIElement control) return;

        var command = (ICommand) control.GetValue(CtrlUpCommandProperty);
        var param = new object[] { };

        if (command is not null && command.CanExecute(param)) command.Execute(param);
    }

    private static void OnNoKeyAndClick(object sender, MouseButtonEventArgs e)
    {
        // Alt+click or Ctrl+Shift+click also count as a click with no key here.
        if (Keyboard.Modifiers == ModifierKeys.Control || Keyboard.Modifiers == ModifierKeys.Shift) return;

        if (sender is not UIElement control) return;

        var command = (ICommand) control.GetValue(NoKeyAndClickCommandProperty);
        // Reuses the Ctrl-click parameter, since this command has no parameter of its own.
        var param = control.GetValue(CtrlAndClickCommandParameterProperty);

        if (command is not null && command.CanExecute(param)) command.Execute(param);
    }

    private static void OnShiftAndClick(object sender, MouseButtonEventArgs e)
    {
        if (Keyboard.Modifiers != ModifierKeys.Shift) return;

        if (sender is not UIElement control) return;

        var command = (ICommand) control.GetValue(ShiftAndClickCommandProperty);
        var param = control.GetValue(CtrlAndClickCommandParameterProperty);

        if (command is not null && command.CanExecute(param)) command.Execute(param);
    }

    /// <summary>
    /// Setters go through SetValue, so each triggers its property's change callback.
    /// </summary>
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

    private static void ShiftAndClickCommandFired
        (DependencyObject target, DependencyPropertyChangedEventArgs e)
    {
        if (target is not UIElement control) return;

        // Shift-click also fires on the press, and only for Shift alone.
        if (e.NewValue is not null && e.OldValue is null)
            control.PreviewMouseLeftButtonDown += OnShiftAndClick;

        if (e.NewValue is null && e.OldValue is not null)
            control.PreviewMouseLeftButtonDown -= OnShiftAndClick;
    }
}
