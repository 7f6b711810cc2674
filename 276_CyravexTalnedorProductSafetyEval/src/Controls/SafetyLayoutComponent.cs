// Missing control of the safety-evaluation plug-in (written from the report's DetailsDeviceObject, after SafetyLayoutSplit and SafetyLayoutPlaceholder): one component box of the layout.
using System.Windows;
using System.Windows.Controls;
using Cyravex.Talnedor.Product.SafetyEvaluation.Business.Calculation;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Controls;

/// <summary>
/// A component of a layout chain: its caption, its subsystem, and a status mark that shows whether
/// it misses the required level.
/// </summary>
public class SafetyLayoutComponent : Control
{
    static SafetyLayoutComponent()
    {
        DefaultStyleKeyProperty.OverrideMetadata(typeof(SafetyLayoutComponent),
            new FrameworkPropertyMetadata(typeof(SafetyLayoutComponent)));
    }

    public static readonly DependencyProperty TextProperty =
        DependencyProperty.Register(nameof(Text), typeof(string), typeof(SafetyLayoutComponent), new PropertyMetadata(null));

    public static readonly DependencyProperty HasErrorProperty =
        DependencyProperty.Register(nameof(HasError), typeof(bool), typeof(SafetyLayoutComponent), new PropertyMetadata(false));

    public static readonly DependencyProperty ShowStatusProperty =
        DependencyProperty.Register(nameof(ShowStatus), typeof(bool), typeof(SafetyLayoutComponent), new PropertyMetadata(true));

    public static readonly DependencyProperty SubsystemTypeProperty =
        DependencyProperty.Register(nameof(SubsystemType), typeof(SubsystemType), typeof(SafetyLayoutComponent), new PropertyMetadata(SubsystemType.None));

    public string Text
    {
        get => (string)GetValue(TextProperty);
        set => SetValue(TextProperty, value);
    }

    public bool HasError
    {
        get => (bool)GetValue(HasErrorProperty);
        set => SetValue(HasErrorProperty, value);
    }

    public bool ShowStatus
    {
        get => (bool)GetValue(ShowStatusProperty);
        set => SetValue(ShowStatusProperty, value);
    }

    public SubsystemType SubsystemType
    {
        get => (SubsystemType)GetValue(SubsystemTypeProperty);
        set => SetValue(SubsystemTypeProperty, value);
    }
}
