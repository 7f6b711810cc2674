/*
 * Represents one port as a templated control whose state flags, speed and interactivity status are
 * dependency properties a style can react to. When its template is applied it publishes its
 * DataContext as the collection item of the attached behavior. On each position notification from
 * the editor it first refreshes its inherited bounds, then records the center of its port button
 * in unzoomed editor coordinates. When the mouse leaves, statuses other than Selected revert to
 * Default, while Selected is kept until set otherwise.
 */
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Desktop.Common.UI.AttachedBehaviors;
using Desktop.DQ.UI.WiringEditor.Enums;
using Shared.Common.DomainModel.Commons.DriveCliq;
using Shared.Common.DomainModel.Commons.Enums;

namespace Desktop.DQ.UI.WiringEditor.Controls;

[DebuggerDisplay("Port: {" + nameof(Port) + "}")]
public sealed class PortControl : WiringEditorControlBase
{
    public static readonly DependencyProperty PortProperty;
    public static readonly DependencyProperty IsUsedProperty;
    public static readonly DependencyProperty IsReservedProperty;
    public static readonly DependencyProperty IsPredefinedProperty;
    public static readonly DependencyProperty IsPlaceholderProperty;
    public static readonly DependencyProperty InteractivityStatusProperty;
    public static readonly DependencyProperty SpeedProperty;

    public Speed Speed
    {
        get => (Speed) GetValue(SpeedProperty);
        set => SetValue(SpeedProperty, value);
    }
    public Port Port
    {
        get => (Port) GetValue(PortProperty);
        set => SetValue(PortProperty, value);
    }
    public bool IsUsed
    {
        get => (bool) GetValue(IsUsedProperty);
        set => SetValue(IsUsedProperty, value);
    }
    public bool IsReserved
    {
        get => (bool) GetValue(IsReservedProperty);
        set => SetValue(IsReservedProperty, value);
    }
    public bool IsPredefined
    {
        get => (bool) GetValue(IsPredefinedProperty);
        set => SetValue(IsPredefinedProperty, value);
    }
    public bool IsPlaceholder
    {
        get => (bool) GetValue(IsPlaceholderProperty);
        set => SetValue(IsPlaceholderProperty, value);
    }
    public PortInteractivityStatus InteractivityStatus
    {
        get => (PortInteractivityStatus) GetValue(InteractivityStatusProperty);
        set => SetValue(InteractivityStatusProperty, value);
    }
    public int Index => (int) GetValue(CollectionItemBehavior.IndexProperty);
    /// <summary>
    /// Updated only in OnPositionChanged; it keeps its previous value, initially (0,0), when the
    /// template has no button named PART_PortButton.
    /// </summary>
    public Point Center { get; private set; }

    static PortControl()
    {
        PortProperty               = DependencyProperty.Register(nameof(Port), typeof(Port), typeof(PortControl));
        IsUsedProperty             = DependencyProperty.Register(nameof(IsUsed), typeof(bool), typeof(PortControl));
        IsReservedProperty         = DependencyProperty.Register(nameof(IsReserved), typeof(bool), typeof(PortControl));
        IsPredefinedProperty       = DependencyProperty.Register(nameof(IsPredefined), typeof(bool), typeof(PortControl));
        IsPlaceholderProperty      = DependencyProperty.Register(nameof(IsPlaceholder), typeof(bool), typeof(PortControl));
        // InteractivityStatus starts as Default and Speed as None, while the boolean flags start
        // false.
        InteractivityStatusProperty= DependencyProperty.Register(nameof(InteractivityStatus), typeof(PortInteractivityStatus), typeof(PortControl), new PropertyMetadata(PortInteractivityStatus.Default));
        SpeedProperty              = DependencyProperty.Register(nameof(Speed), typeof(Speed), typeof(PortControl), new PropertyMetadata(Speed.None));
        DefaultStyleKeyProperty.OverrideMetadata(typeof(PortControl), new FrameworkPropertyMetadata(typeof(PortControl)));
    }

    public override void OnApplyTemplate()
    {
        base.OnApplyTemplate();

        // Sets the attached item on every template application, so the behavior sees the current
        // DataContext again when the template is reapplied.
        SetValue(CollectionItemBehavior.ItemProperty, DataContext);
    }
    protected override void OnPositionChanged(object sender, RoutedEventArgs e)
    {
        // The base call runs first so Left, Top, Right and Bottom are current before the center is
        // computed; sender must be the WiringEditor because it is cast to it.
        base.OnPositionChanged(sender, e);

        if (GetTemplateChild("PART_PortButton") is Button button)
        {
            Center = TranslateCenterPoint(button, (WiringEditor) sender);
        }
    }

    /// <summary>
    ///     Performs interactive visualization task
    /// </summary>
    public void SetInteractivityStatus(PortInteractivityStatus status)
    {
        // Equivalent to assigning InteractivityStatus, so bindings and triggers on the property
        // see the change immediately.
        SetValue(InteractivityStatusProperty, status);
    }
    /// <summary>
    ///     Resets the interactive visual style to the default style,
    ///     when this port control does not have a selected status
    /// </summary>
    protected override void OnMouseLeave(MouseEventArgs e)
    {
        // A selected port keeps its status after the pointer leaves; any other status is reset to
        // Default before the base handler runs.
        if (InteractivityStatus != PortInteractivityStatus.Selected)
        {
            SetInteractivityStatus(PortInteractivityStatus.Default);
        }

        base.OnMouseLeave(e);
    }
}
