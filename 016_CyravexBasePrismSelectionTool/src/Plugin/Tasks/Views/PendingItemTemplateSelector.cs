/*
 * Chooses a tree node's template by its concrete view model type: calculation leaves, then
 * devices, then any other pending node such as a project group. Objects that are not pending nodes
 * fall back to the default selection.
 */
namespace Cyravex.Base.Prism.SelectionTool.Plugin.Tasks.Views;

using System.Windows;
using System.Windows.Controls;
using ViewModels;

internal class PendingItemTemplateSelector : DataTemplateSelector
{
    public override DataTemplate SelectTemplate(object item, DependencyObject container)
    {
        // The subclasses are tested before the base type, because a leaf or device would also
        // match the base check.
        if (item is PendingItemCalculationViewModel) return CalculationTemplate;

        if (item is PendingItemDeviceViewModel) return DeviceTemplate;

        return item is PendingItemBaseViewModel ? BaseTemplate : base.SelectTemplate(item, container);
    }

    public DataTemplate BaseTemplate {get; set;}
    public DataTemplate DeviceTemplate {get; set;}
    public DataTemplate CalculationTemplate {get; set;}
}
