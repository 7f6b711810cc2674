/*
 * Connects the main/sub group type to its single properties module and supplies both with
 * services. The constructor registers the module on the group type returned by GetInstance.
 * Configure sets popup, statistic, project tree, name and navigation services on the group type,
 * and the resolver on the module. GetGroupType and GetProgramModules return these instances.
 */
using System.Collections.Generic;
using Desktop.Common.Infrastructure.Statistics;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Desktop.Axis.PlugIn.Types.LoadDistribution.MainSubGroup;
using Desktop.Plugin.Modules.MainSub;
using Cyravex.Plugin;
using Shared.Common.DomainModel.Commons.GuardClauses;
using Shared.Common.Infrastructure.Commons.InstanceProvider;

namespace Desktop.Plugin.SizerCore.ModuleProviders
{
    internal class MainSubModuleProvider : IModuleProvider
    {
        private readonly MainSubGroupType _groupType;
        private readonly MainSubPropertiesModule _propertiesModule;

        public MainSubModuleProvider()
        {
            _propertiesModule = new MainSubPropertiesModule();

           // SetModules below attaches the module to the instance this GetInstance call returns.
           _groupType = MainSubGroupType.GetInstance();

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

        public MainSubGroupType GetGroupType()
        {
            return _groupType;
        }

        public IEnumerable<PluginModule> GetProgramModules()
        {
            yield return _propertiesModule;
        }
    }
}
