/*
 * Passes every navigation request, whether by target, by target and module, or by submodule,
 * unchanged to the assignable NavigationService. Until that property is set, every call throws
 * NullReferenceException.
 */
using Desktop.Common.UI.Frontend;

namespace Desktop.Plugin
{
    public class SizerNavigationService : INavigationService, ISizerNavigationService
    {
        public Cyravex.Plugin.INavigationService NavigationService { get; set; }
        public void Navigate(string targetId, string moduleId)
        {
            NavigationService.Navigate(targetId, moduleId);
        }

        public void Navigate(string targetId)
        {
            NavigationService.Navigate(targetId);
        }

        public void Navigate(Cyravex.Plugin.PluginSubModule module)
        {
            NavigationService.Navigate(module);
        }
    }
}
