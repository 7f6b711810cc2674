/*
 * Turns one configuration item into the view model that displays it.
 */
namespace Cyravex.Base.Prism.SelectionTool.BaseModules.PopupConfigurator
{
    using ViewModels;

    public interface IConfigurationItemViewModelFactory
    {
        ConfigurationItemViewModel CreateFor(IConfigurationItem item);
    }
}
