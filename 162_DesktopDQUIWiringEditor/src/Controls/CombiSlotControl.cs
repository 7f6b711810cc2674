/*
 * A headered content control that carries a CombiSlotType value; its static constructor makes it
 * take its look from the default style keyed to its own type.
 */
using Shared.Common.DomainModel.Commons.Enums;
using System.Windows;

namespace Desktop.DQ.UI.WiringEditor.Controls;

internal sealed class CombiSlotControl : System.Windows.Controls.HeaderedContentControl
{
    public static readonly DependencyProperty CombiSlotTypeProperty =
        DependencyProperty.Register(nameof(CombiSlotType), typeof(CombiSlotType), typeof(CombiSlotControl));

    public CombiSlotType CombiSlotType
    {
        get => (CombiSlotType)GetValue(CombiSlotTypeProperty);
        set => SetValue(CombiSlotTypeProperty, value);
    }

    static CombiSlotControl()
    {
        FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(CombiSlotControl),
            new FrameworkPropertyMetadata(typeof(CombiSlotControl)));
    }
}
