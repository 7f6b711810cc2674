/*
 * Defines a WPF button with three dependency properties: size, icon and icon position. Each one
 * has a plain CLR wrapper, so it can be set in markup, styles and bindings alike.
 */
using System.Windows;

namespace Cyravex.Base.Ui.Controls;

/// <summary>
/// Button of the Base.Ui style: a size, and an optional icon in front of or behind its content.
/// </summary>
public class Button : System.Windows.Controls.Button
{
    /// <summary>
    /// A button that sets nothing is Large, has no icon, and would place an icon in front,
    /// following the three metadata defaults.
    /// </summary>
    public static readonly DependencyProperty ButtonSizeProperty =
        DependencyProperty.Register(nameof(ButtonSize), typeof(ButtonSize), typeof(Button), new PropertyMetadata(ButtonSize.Large));

    public static readonly DependencyProperty IconProperty =
        DependencyProperty.Register(nameof(Icon), typeof(IconResource), typeof(Button), new PropertyMetadata(null));

    public static readonly DependencyProperty IconPositionProperty =
        DependencyProperty.Register(nameof(IconPosition), typeof(ButtonIconPosition), typeof(Button), new PropertyMetadata(ButtonIconPosition.Front));

    public ButtonSize ButtonSize
    {
        // The wrappers only call GetValue and SetValue, because WPF bindings and styles write the
        // dependency property directly and never run wrapper code.
        get => (ButtonSize)GetValue(ButtonSizeProperty);
        set => SetValue(ButtonSizeProperty, value);
    }

    public IconResource Icon
    {
        get => (IconResource)GetValue(IconProperty);
        set => SetValue(IconProperty, value);
    }

    public ButtonIconPosition IconPosition
    {
        get => (ButtonIconPosition)GetValue(IconPositionProperty);
        set => SetValue(IconPositionProperty, value);
    }
}
