/*
 * Extends the base graph accessor services with an extensible group repository for the Prism
 * selection tool. Create builds an instance from the global service locator; an explicitly passed
 * graph replaces the locator's ISolutionGraph, and every other dependency is still resolved from
 * the locator.
 */
using System;
using Cyravex.Base.Locale;
using Cyravex.Base.SelectionTool.Settings;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Plugin;
using Cyravex.ServiceLocation;
using Type = System.Type;

namespace Cyravex.Base.Prism.SelectionTool.Plugin.SolutionGraph
{
    public class PrismGraphAccessorServices : GraphAccessorServices, IPrismGraphAccessorServices
    {
        public PrismGraphAccessorServices(IProductService productService, ISolutionGraph solutionGraph, ILocaleAppComponent localeAppComponent, IAppSettings appSettings, IDeviceFactoryService factoryService, IExtensibleGroupRepository extensibleGroupRepository) : base(productService, solutionGraph, localeAppComponent, appSettings, factoryService)
        {
            ExtensibleGroupRepository = extensibleGroupRepository;
        }

        public IExtensibleGroupRepository ExtensibleGroupRepository { get; }

        /// <summary>
        /// If graph is null, the ISolutionGraph registered in ServiceLocator.Current is used.
        /// ServiceLocator.Current must be set up before this is called, since all six dependencies
        /// except a supplied graph are resolved through it.
        /// </summary>
        internal static IGraphAccessorServices Create(ISolutionGraph graph = null)
        {
            return new PrismGraphAccessorServices(
                ServiceLocator.Current.GetInstance<IProductService>(),
                graph ?? ServiceLocator.Current.GetInstance<ISolutionGraph>(),
                ServiceLocator.Current.GetInstance<ILocaleAppComponent>(),
                ServiceLocator.Current.GetInstance<IAppSettings>(),
                ServiceLocator.Current.GetInstance<IDeviceFactoryService>(),
                ServiceLocator.Current.GetInstance<IExtensibleGroupRepository>());
        }
    }
}
