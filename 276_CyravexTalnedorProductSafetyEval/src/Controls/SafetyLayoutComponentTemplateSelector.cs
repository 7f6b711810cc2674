/*
 * Picks the data template for a layout item by its runtime type. Components, blocks and
 * placeholders each get the matching template property, tested in that order.
 */
using System.Windows;
using System.Windows.Controls;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Modules.Edit.ViewModels;
using Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Modules.Edit.ViewModels.SafetyLayoutModels;

namespace Cyravex.Talnedor.Product.SafetyEvaluation.Plugin.Controls;

public class SafetyLayoutComponentTemplateSelector : DataTemplateSelector
{
    public DataTemplate ComponentTemplate { get; set; }

    public DataTemplate PlaceholderTemplate { get; set; }

    public DataTemplate SplitTemplate { get; set; }

    public override DataTemplate SelectTemplate(object item, DependencyObject container)
    {
        if (item is Component component)
        {
            return ComponentTemplate;
        }

        if (item is Block split)
        {
            return SplitTemplate;
        }

        if (item is Placeholder placeholder)
        {
            return PlaceholderTemplate;
        }

        // Any other item goes to the base selector, which returns null, so WPF shows the item in
        // its default way.
        return base.SelectTemplate(item, container);
    }
}
