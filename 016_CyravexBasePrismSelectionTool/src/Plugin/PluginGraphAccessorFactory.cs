/*
 * Creates graph accessors and graph views for plugins on top of the application's graph services.
 * Each method resolves IGraphAccessorFactory, and usually the registered IGraphAccessorServices,
 * from the service locator on every call, so no instance is cached. One overload builds the
 * services around a given solution graph instead. ExtractIdentifiable maps an accessor back to the
 * model object it wraps.
 */
using Cyravex.Base.Prism.SelectionTool.Plugin.SolutionGraph;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Plugin;
using Cyravex.ServiceLocation;

namespace Cyravex.Base.Prism.SelectionTool.Plugin
{
	public class PluginGraphAccessorFactory : IPluginGraphAccessorFactory
    {
        public IReadOnlyAccessor CreateAccessor(Identifiable identifiable)
        {
            var factory = ServiceLocator.Current.GetInstance<IGraphAccessorFactory>();
            var prismGraphAccessorServices = ServiceLocator.Current.GetInstance<IGraphAccessorServices>();

            return factory.ReadOnly(prismGraphAccessorServices, identifiable);
        }

        /// <summary>
        /// Returns null when the created accessor is not a TAccessor instead of throwing.
        /// </summary>
        public TAccessor CreateAccessor<TAccessor>(Identifiable identifiable) where TAccessor : class, IReadOnlyAccessor
        {
            return CreateAccessor(identifiable) as TAccessor;
        }

        public IAccessor CreateWritableAccessor(Identifiable identifiable)
        {
            var graphAccessorFactory = ServiceLocator.Current.GetInstance<IGraphAccessorFactory>();
            var prismGraphAccessorServices = ServiceLocator.Current.GetInstance<IGraphAccessorServices>();

            return graphAccessorFactory.Writable(prismGraphAccessorServices, identifiable);
        }

        public IReadOnlyGraph CreateReadOnlyGraph()
        {
            var factory = ServiceLocator.Current.GetInstance<IGraphAccessorFactory>();
            var prismGraphAccessorServices = ServiceLocator.Current.GetInstance<IGraphAccessorServices>();

            return factory.CreateReadAccessor(prismGraphAccessorServices);
        }

        /// <summary>
        /// Uses services built around the supplied graph instead of the registered ones, so the
        /// view reads that graph.
        /// </summary>
        public IReadOnlyGraph CreateReadOnlyGraph(ISolutionGraph graph)
        {
            var factory = ServiceLocator.Current.GetInstance<IGraphAccessorFactory>();
            var prismGraphAccessorServices = PrismGraphAccessorServices.Create(graph);

            return factory.CreateReadAccessor(prismGraphAccessorServices);
        }

        /// <summary>
        /// Checks run in order: a device accessor gives its device, an extensible group gives its
        /// group, and a plain group gives its project. An accessor implementing more than one
        /// interface is matched by the first check, and an unknown accessor gives null.
        /// </summary>
        public Identifiable ExtractIdentifiable(IReadOnlyAccessor accessor)
        {
            if (accessor is ReadOnlyDeviceAccessor)
            {
                return (accessor as ReadOnlyDeviceAccessor).Device;
            }
            if (accessor is IReadOnlyExtensibleGroupImplementation)
            {
                return (accessor as IReadOnlyExtensibleGroupImplementation).ExtensibleGroup;
            }
            if (accessor is IReadOnlyGroupImplementation)
            {
                return (accessor as IReadOnlyGroupImplementation).Project;
            }
            return null;
        }

        public IGraph CreateGraph()
        {
            var factory = ServiceLocator.Current.GetInstance<IGraphAccessorFactory>();
            var prismGraphAccessorServices = ServiceLocator.Current.GetInstance<IGraphAccessorServices>();

            return factory.CreateWriteAccessor(prismGraphAccessorServices);
        }
    }
}
