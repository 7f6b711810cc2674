/*
 * Turns module names into the ids of the modules that should be shown for an item. Each name is
 * resolved to a view model by the navigation manager, names without one are dropped, and modules
 * that hide themselves for the item are filtered out.
 */
using Cyravex.Base.Prism.SelectionTool.Services;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Base.Prism.SelectionTool;
using Cyravex.Base.Windows.Prism;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Windows.Prism;

namespace Cyravex.SelectionTool.Program.Navigation.Helpers
{
    internal static class ProgramModuleHelper
    {
        public static IEnumerable<string> FilterHideableProgramModules(INavigationManager navigationManager, Identifiable identifiable, IEnumerable<string> modules)
        {
            // Each view model that remains is cast to ModuleViewModelBase, so any other view model
            // type throws here.
            return modules.Select(navigationManager.GetViewModelForModule)
                .Where(v => v != null)
                .Where(module => IsVisible(identifiable, module)).Select(v => ((ModuleViewModelBase)v).ModuleNameId);
        }

        private static bool IsVisible(Identifiable identifiable, ViewModelBase module)
        {
            // Modules that do not implement IHideableModule are always shown.
            var hideableModule = module as IHideableModule;
            if (hideableModule == null)
            {
                return true;
            }

            return hideableModule.IsModuleVisible(identifiable);
        }
    }
}
