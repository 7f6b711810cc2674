/*
 * Connects the gantry group type to its single properties module and supplies both with services.
 * The constructor registers the module on the group type returned by GetInstance. Configure gives
 * the group type popup, statistic, project tree, name and navigation services, and gives the
 * module the resolver. GetGroupType and GetProgramModules return these instances.
 */
using System.Collections.Generic;
using Desktop.Common.Infrastructure.Statistics;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Desktop.Axis.PlugIn.Types.LoadDistribution.GantryGroup;
using Desktop.Plugin.Modules.Gantry;
using Cyravex.Plugin;
using Shared.Common.DomainModel.Commons.GuardClauses;
using Shared.Common.Infrastructure.Commons.InstanceProvider;

namespace Desktop.Plugin.SizerCore.ModuleProviders
{
    internal class GantryModuleProvider : IModuleProvider
    {
        private readonly GantryGroupType _groupType;
        private readonly GantryPropertiesModule _propertiesModule;

        public GantryModuleProvider()
        {
            _propertiesModule = new GantryPropertiesModule();

            _groupType = GantryGroupType.GetInstance();

            _groupType.SetModules(_propertiesModule);
        }

        public void Configure(IInstanceProvider resolver, IBackendServiceContainer backendServiceContainer, IPlatformServiceContainer platformServiceContainer)
        {
            Precondition.IsNotNull(resolver, nameof(resolver));
            Precondition.IsNotNull(platformServiceContainer, nameof(platformServiceContainer));
            Precondition.IsNotNull(backendServiceContainer, nameof(backendServiceContainer));

            _groupType.PopupService = resolver.Resolve<ISizerPluginPopUpService>();
            _groupType.Resolver = resolver;
            _groupType.ProjectTree = backendServiceContainer.ProjectTree;
            _groupType.NameService = backendServiceContainer.NameService;
            _groupType.StatisticService = resolver.Resolve<IStatisticService>();

            // The navigation service comes from the platform container, while the popup and
            // statistic services are resolved through the resolver.
            _groupType.NavigationService = platformServiceContainer.NavigationService;

            _propertiesModule.Resolver = resolver;
        }


        public GantryGroupType GetGroupType()
        {
            return _groupType;
        }

        public IEnumerable<PluginModule> GetProgramModules()
        {
            // Only the properties module is exposed here; the group type is reached through
            // GetGroupType.
            yield return _propertiesModule;
        }
    }
}
