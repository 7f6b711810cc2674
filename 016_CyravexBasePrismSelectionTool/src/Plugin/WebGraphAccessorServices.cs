/*
 * Bundles the services that graph accessors need into one object that serves both the Prism and
 * the plugin graph accessor interfaces. Every property is set once in the constructor and never
 * changes.
 */
using Cyravex.Base.Locale;
using Cyravex.Base.Prism.SelectionTool.Plugin.SolutionGraph;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Business.SelectionTool.Services;

namespace Cyravex.Base.Prism.SelectionTool.Plugin
{
	internal class WebGraphAccessorServices : IPrismGraphAccessorServices, Cyravex.Plugin.IGraphAccessorServices
	{
		/// <summary>
		/// Arguments are stored as given, without null checks.
		/// </summary>
		public WebGraphAccessorServices(IAppSettings appSettings, IDeviceFactoryService deviceFactoryService, IExtensibleGroupRepository extensibleGroupRepository, ILocaleAppComponent localeAppComponent, IProductService productService, Cyravex.Business.SelectionTool.Model.ISolutionGraph solutionGraph)
		{
			AppSettings = appSettings;
			DeviceFactoryService = deviceFactoryService;
			ExtensibleGroupRepository = extensibleGroupRepository;
			LocaleAppComponent = localeAppComponent;
			ProductService = productService;
			SolutionGraph = solutionGraph;
		}

		public IAppSettings AppSettings { get; }

		public IDeviceFactoryService DeviceFactoryService { get; }

		public IExtensibleGroupRepository ExtensibleGroupRepository { get; }

		public ILocaleAppComponent LocaleAppComponent { get; }

		public IProductService ProductService { get; }

		public Cyravex.Business.SelectionTool.Model.ISolutionGraph SolutionGraph { get; }
	}
}
