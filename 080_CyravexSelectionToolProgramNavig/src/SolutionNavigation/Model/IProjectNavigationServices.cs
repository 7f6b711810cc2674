/*
 * Groups the dependencies project navigation code reads through getters only, adding state
 * machine, localization, text, product, persistence, factory and rule-violation access to the
 * plugin services contract.
 */
using Cyravex.Base.AppComponents.Rules;
using Cyravex.Base.Locale;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Base.Text;
using Cyravex.Business.SelectionTool.ProjectTree;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Plugin;
using Cyravex.SelectionTool.Program.Navigation.Persistence;

namespace Cyravex.SelectionTool.Program.Navigation.SolutionNavigation.Model
{
    public interface IProjectNavigationServices: IPluginServices
    {
        IStateMachineClientApplication StateMachineClientApplication { get; }

        ILocaleAppComponent LocaleAppComponent { get; }
        /// <summary>
        /// Separate factories build navigation objects and their view models.
        /// </summary>
        INavigationObjectFactory NavigationObjectFactory { get; }
        INavigationViewModelFactory NavigationViewModelFactory { get; }
        IProjectNavigationPersistence ProjectNavigationPersistence { get; }
        IProductService ProductService { get; }
        ITextAppComponent TextAppComponent { get; }
        /// <summary>
        /// The receiver type comes from the rules namespace.
        /// </summary>
        IViolationReceiver ViolationReceiver { get; }
    }
}
