/*
 * Bundles the services that project navigation needs. The constructor hands the plugin-related
 * dependencies (repositories, graph accessor factory, item converter, tree notifier and status
 * calculation) to the PluginServices base. It keeps the navigation, locale, text, product,
 * violation, persistence and state-machine services as read-only properties. These are assigned
 * only in the constructor, so the set of services stays fixed for the object's lifetime.
 */
using Cyravex.Base.AppComponents.Rules;
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.Plugin;
using Cyravex.Base.Prism.SelectionTool.Plugin.ProjectView;
using Cyravex.Base.SelectionTool.Services;
using Cyravex.Base.Text;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Business.SelectionTool.ProjectTree;
using Cyravex.Plugin;
using Cyravex.SelectionTool.Program.Navigation.Persistence;

namespace Cyravex.SelectionTool.Program.Navigation.SolutionNavigation.Model;

public class ProjectNavigationServices : PluginServices, IProjectNavigationServices
{
	public ProjectNavigationServices(IPluginRepository pluginRepository,
		IExtensibleGroupRepository extensibleGroupRepository,
		IPluginGraphAccessorFactory pluginGraphAccessorFactory,
		IProjectTreeItemConverter projectTreeItemConverter,
		INavigationViewModelFactory navigationViewModelFactory,
		ILocaleAppComponent localeAppComponent,
		ITextAppComponent textAppComponent,
		IProductService productService,
		IViolationReceiver violationReceiver,
		INavigationObjectFactory navigationObjectFactory,
		IProjectTreeNotifier projectTreeNotifier,
		IStatusCalculationService statusCalculation,
		IProjectNavigationPersistence projectNavigationPersistence,
		IStateMachineClientApplication stateMachineClientApplication)
		: base(pluginRepository, extensibleGroupRepository, pluginGraphAccessorFactory,
			projectTreeItemConverter, projectTreeNotifier, statusCalculation)
	{
		// Each argument is stored as given, so a null passed here is kept and only shows up when a
		// consumer reads that property.
		NavigationViewModelFactory = navigationViewModelFactory;
		LocaleAppComponent = localeAppComponent;
		TextAppComponent = textAppComponent;
		ProductService = productService;
		ViolationReceiver = violationReceiver;
		NavigationObjectFactory = navigationObjectFactory;
		ProjectNavigationPersistence = projectNavigationPersistence;
		StateMachineClientApplication = stateMachineClientApplication;
	}

	/// <summary>
	/// The properties are getter-only, so consumers can read a service but cannot replace it after
	/// construction.
	/// </summary>
	public INavigationViewModelFactory NavigationViewModelFactory { get; }
	public IProjectNavigationPersistence ProjectNavigationPersistence { get; }
	public IStateMachineClientApplication StateMachineClientApplication { get; }
	public ILocaleAppComponent LocaleAppComponent { get; }
	public ITextAppComponent TextAppComponent { get; }
	public IProductService ProductService { get; }
	public IViolationReceiver ViolationReceiver { get; }
	public INavigationObjectFactory NavigationObjectFactory { get; }
}
