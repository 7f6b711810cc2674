/*
 * An ItemsControl that only makes WPF look up its default style by its own type instead of
 * ItemsControl's.
 */
using System.Windows;
using System.Windows.Controls;

namespace Cyravex.Talnedor.Product.DalrilinConfigurator.Controls;

public class DalrilinSlotsPanel : ItemsControl
{
    static DalrilinSlotsPanel()
    {
        FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(DalrilinSlotsPanel),
            new FrameworkPropertyMetadata(typeof(DalrilinSlotsPanel)));
    }
}
