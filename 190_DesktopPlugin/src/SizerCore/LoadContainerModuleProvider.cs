/*
 * Creates the single properties module of the load-container group and attaches it to the
 * LoadContainerGroupType instance. Configure injects the project tree, name service, resolver,
 * popup, navigation, statistic service and read-only graph into the group type, while the
 * properties module receives only the resolver. GetGroupType and GetProgramModules return the
 * constructor's instances.
 */
using Shared.Common.Infrastructure.Commons.InstanceProvider;
using Shared.Common.DomainModel.Commons.GuardClauses;
using Desktop.Common.Infrastructure.Statistics;
using Desktop.Common.PlugIn.Types.ProjectTree;
using Desktop.Load.PlugIn.Types.LoadContainerGroup;
using Desktop.Plugin.Modules.Axis;
using Cyravex.Plugin;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;

namespace Desktop.Plugin.SizerCore
{
    /// <summary>
    /// Wires all program modules for the "Lasten" tab.
    /// </summary>
    public class LoadContainerModuleProvider : IModuleProvider
    {
        private readonly LoadContainerGroupType _groupType;
        private readonly LoadContainerPropertiesModule _propertiesModule;

        public LoadContainerModuleProvider()
        {
            _propertiesModule = new LoadContainerPropertiesModule();
            _groupType = LoadContainerGroupType.GetInstance();
            _groupType.SetModules(_propertiesModule);
        }

        public void Configure(IInstanceProvider resolver, IBackendServiceContainer backendServiceContainer, IPlatformServiceContainer platformServiceContainer)
        {
            Precondition.IsNotNull(resolver, nameof(resolver));
            Precondition.IsNotNull(backendServiceContainer, nameof(backendServiceContainer));
            Precondition.IsNotNull(platformServiceContainer, nameof(platformServiceContainer));

            // This service is resolved once into a local and then assigned to the group type
            // below.
            IStatisticService statisticService = resolver.Resolve<IStatisticService>();

            ((ExtensibleGroupTypeBase)_groupType).ProjectTree = backendServiceContainer.ProjectTree;
            _groupType.NameService = backendServiceContainer.NameService;
            _groupType.Resolver = resolver;
            _groupType.PopupService = resolver.Resolve<ISizerPluginPopUpService>();
            // Navigation is taken from the platform container, not resolved.
            _groupType.NavigationService = platformServiceContainer.NavigationService;
            _groupType.StatisticService = statisticService;
            // The backend graph is assigned to a property named ReadOnlyGraph here, while the axis
            // and cable modules receive the same graph through a Graph property.
            _groupType.ReadOnlyGraph = backendServiceContainer.Graph;

            _propertiesModule.Resolver = resolver;
        }

        public LoadContainerGroupType GetGroupType()
        {
            return _groupType;
        }

        public IEnumerable<PluginModule> GetProgramModules()
        {
            yield return _propertiesModule;
        }
    }
}
