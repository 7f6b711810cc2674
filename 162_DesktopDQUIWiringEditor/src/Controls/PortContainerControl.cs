/*
 * Declares a templated container control whose ports source, header tooltip and header minimum
 * height are dependency properties for its style to bind. It inherits from the wiring editor base
 * the bounds that are recomputed whenever the editor reports endpoint changes.
 */
using System.Collections;
using System.Windows;

namespace Desktop.DQ.UI.WiringEditor.Controls;

public class PortContainerControl : WiringEditorControlBase
{
    public static readonly DependencyProperty PortsSourceProperty;
    public static readonly DependencyProperty HeaderTooltipProperty;
    public static readonly DependencyProperty HeaderMinHeightProperty;

    public ICollection PortsSource
    {
        get => (ICollection) GetValue(PortsSourceProperty);
        set => SetValue(PortsSourceProperty, value);
    }
    public string HeaderTooltip
    {
        get => (string) GetValue(HeaderTooltipProperty);
        set => SetValue(HeaderTooltipProperty, value);
    }
    public double HeaderMinHeight
    {
        get => (double) GetValue(HeaderMinHeightProperty);
        set => SetValue(HeaderMinHeightProperty, value);
    }

    static PortContainerControl()
    {
        // No metadata is passed, so PortsSource and HeaderTooltip start as null and
        // HeaderMinHeight as 0 until a style or binding sets them.
        PortsSourceProperty      = DependencyProperty.Register(nameof(PortsSource), typeof(ICollection), typeof(PortContainerControl));
        HeaderTooltipProperty    = DependencyProperty.Register(nameof(HeaderTooltip), typeof(string), typeof(PortContainerControl));
        HeaderMinHeightProperty  = DependencyProperty.Register(nameof(HeaderMinHeight), typeof(double), typeof(PortContainerControl));
        DefaultStyleKeyProperty.OverrideMetadata(typeof(PortContainerControl), new FrameworkPropertyMetadata(typeof(PortContainerControl)));
    }
}
