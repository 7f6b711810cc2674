/*
 * Exposes the control electronics group type and its properties module. Unlike the device
 * providers it implements IModuleProvider and returns a concrete group type rather than a
 * PluginDeviceType. The constructor registers the properties module on the group type; Configure
 * then gives the group type a wider set of services than the device providers do: project tree,
 * name, navigation, popup, statistics and session storage. The properties module receives only the
 * resolver.
 */
using Cyravex.Plugin;

using Desktop.CE.PlugIn.Types.ControlElectronics;
using Desktop.Common.Infrastructure.Statistics;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Desktop.Plugin.Modules.ControlUnit;
using Shared.Common.DomainModel.Commons.GuardClauses;
using Shared.Common.Infrastructure.Commons.InstanceProvider;
using System.Collections.Generic;

namespace Desktop.Plugin.SizerCore.ModuleProviders
{
    /// <summary>
    /// GetGroupType returns ControlElectronicsGroupType directly, so callers reach its
    /// group-specific members without a cast.
    /// </summary>
    public class ControlElectronicsModuleProvider : IModuleProvider
    {
        private readonly ControlElectronicsGroupType _controlElectronicsGroupType;
        private readonly ControlElectronicsPropertiesModule _propertiesModule;

        public ControlElectronicsModuleProvider()
        {
            _propertiesModule = new ControlElectronicsPropertiesModule();

            _controlElectronicsGroupType = ControlElectronicsGroupType.GetInstance();
            // Registration happens in the constructor, so the group type knows its module even
            // before Configure supplies any services.
            _controlElectronicsGroupType.SetModules(_propertiesModule);
        }

        public void Configure(IInstanceProvider resolver, IBackendServiceContainer backendServiceContainer, IPlatformServiceContainer platformServiceContainer)
        {
            Precondition.IsNotNull(resolver, nameof(resolver));
            Precondition.IsNotNull(backendServiceContainer, nameof(backendServiceContainer));
            Precondition.IsNotNull(platformServiceContainer, nameof(platformServiceContainer));

            // Note: To avoid encapsulation problems, we give the GroupType the raw statistic service.
            //       If we hand over the AdapterServices, the milestone might by written too early.
            var statisticService = resolver.Resolve<IStatisticService>();

            // Navigation comes from the platform container, the popup and statistic services from
            // the resolver, and project tree, name service and session storage from the backend
            // container.
            _controlElectronicsGroupType.Resolver = resolver;
            _controlElectronicsGroupType.ProjectTree = backendServiceContainer.ProjectTree;
            _controlElectronicsGroupType.NameService = backendServiceContainer.NameService;
            _controlElectronicsGroupType.NavigationService = platformServiceContainer.NavigationService;
            _controlElectronicsGroupType.PopupService = resolver.Resolve<ISizerPluginPopUpService>();
            _controlElectronicsGroupType.StatisticService = statisticService;
            _controlElectronicsGroupType.StorageService = backendServiceContainer.SessionStorage;

            _propertiesModule.Resolver = resolver;
        }

        /// <summary>
        /// Returns the instance obtained from ControlElectronicsGroupType.GetInstance in the
        /// constructor.
        /// </summary>
        public ControlElectronicsGroupType GetGroupType()
        {
            return _controlElectronicsGroupType;
        }

        public IEnumerable<PluginModule> GetProgramModules()
        {
            yield return _propertiesModule;
        }
    }
}
