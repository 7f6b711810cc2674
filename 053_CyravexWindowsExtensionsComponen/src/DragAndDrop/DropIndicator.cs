using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Cyravex.Windows.Extensions.ComponentOne.DragAndDrop;

/// <summary>
/// Provides a control that supports positioning.
/// </summary>
public class DropIndicator : Control
{
    /// <summary>
    /// Identifies the <see cref="IndicatorEnd"/> dependency property.
    /// </summary>
    public static readonly DependencyProperty IndicatorEndProperty =
        DependencyProperty.Register(
            nameof(IndicatorEnd),
            typeof(Geometry),
            typeof(DropIndicator),
            new PropertyMetadata(null));

    /// <summary>
    /// Identifies the <see cref="Position"/> dependency property.
    /// </summary>
    public static readonly DependencyProperty PositionProperty =
        DependencyProperty.Register(
            nameof(Position),
            typeof(DropIndicatorPositions),
            typeof(DropIndicator),
            new PropertyMetadata(DropIndicatorPositions.None));

    /// <summary>
    /// Registers the default style key of the control.
    /// </summary>
    static DropIndicator()
    {
        // Points WPF at a theme style keyed by this type, without which the control has no
        // template.
        DefaultStyleKeyProperty.OverrideMetadata(typeof(DropIndicator), new FrameworkPropertyMetadata(typeof(DropIndicator)));
    }

    /// <summary>
    /// Gets or sets the <see cref="IndicatorEnd"/> property.
    /// </summary>
    public Geometry? IndicatorEnd
    {
        get => (Geometry?) GetValue(IndicatorEndProperty);
        set => SetValue(IndicatorEndProperty, value);
    }

    /// <summary>
    /// Gets or sets the <see cref="Position"/> property.
    /// </summary>
    public DropIndicatorPositions Position
    {
        get => (DropIndicatorPositions) GetValue(PositionProperty);
        set => SetValue(PositionProperty, value);
    }
}
