/*
 * Lookless control with two bindable values for its template: IsHorizontal, which defaults to
 * true, and ArrowText, which defaults to an empty string. The static constructor makes WPF apply
 * the default style keyed by this type, so all of its visuals come from that style.
 */
using System.Windows;
using System.Windows.Controls;

namespace Desktop.DCLink.UI.Frontend.Controls;

public class ArrowHeadControl : Control
{
    public static readonly DependencyProperty IsHorizontalProperty =
        DependencyProperty.Register(nameof(IsHorizontal), typeof(bool), typeof(ArrowHeadControl),
            new PropertyMetadata(true));

    public static readonly DependencyProperty ArrowTextProperty =
        DependencyProperty.Register(nameof(ArrowText), typeof(string), typeof(ArrowHeadControl),
            new PropertyMetadata(string.Empty));

    static ArrowHeadControl()
    {
        DefaultStyleKeyProperty.OverrideMetadata(typeof(ArrowHeadControl),
            new FrameworkPropertyMetadata(typeof(ArrowHeadControl)));
    }

    public bool IsHorizontal
    {
        get { return (bool)GetValue(IsHorizontalProperty); }
        set { SetValue(IsHorizontalProperty, value); }
    }

    public string ArrowText
    {
        get { return (string)GetValue(ArrowTextProperty); }
        set { SetValue(ArrowTextProperty, value); }
    }
}
