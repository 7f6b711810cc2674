/*
 * A templated WPF control with one bindable Caption string, which defaults to an empty string
 * rather than null; the static constructor registers that property and keys the default style to
 * this type.
 */
using System.Windows;
using System.Windows.Controls;

namespace Desktop.CE.UI.Frontend.Controls;

public class PerformanceModuleControl : Control
{
    static PerformanceModuleControl()
    {
        CaptionProperty = DependencyProperty.Register(
            "Caption",
            typeof(string),
            typeof(PerformanceModuleControl),
            new PropertyMetadata(string.Empty));

        DefaultStyleKeyProperty.OverrideMetadata(typeof(PerformanceModuleControl),
            new FrameworkPropertyMetadata(typeof(PerformanceModuleControl)));
    }

    /// <summary>
    /// Dependency property of Caption.
    /// </summary>
    public static readonly DependencyProperty CaptionProperty;

    /// <summary>
    /// Caption of the control.
    /// </summary>
    public string Caption
    {
        get { return (string)GetValue(CaptionProperty); }
        set { SetValue(CaptionProperty, value); }
    }
}
