/*
 * Builds the five program modules of the axis group, hands them to the AxisGroupType instance in
 * the constructor, and injects services into both later through Configure. The constructor only
 * creates objects. The resolver, popup, navigation, statistic, storage, graph and globalization
 * services arrive only when Configure is called, so Configure must run before the group type or
 * the modules rely on them. GetGroupType and GetProgramModules expose the instances the
 * constructor created, so the group type and the module list share one set of module objects.
 */
using Desktop.Axis.PlugIn.Types.AxisGroup;
using Shared.Common.Infrastructure.Commons.InstanceProvider;
using Shared.Common.DomainModel.Commons.GuardClauses;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.Infrastructure.Statistics;
using Desktop.Common.PlugIn.Types.ProjectTree;
using Desktop.Common.UI.Frontend;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Desktop.Plugin.Modules.Axis;
using Cyravex.Plugin;

namespace Desktop.Plugin.SizerCore
{
    /// <summary>
    /// Wires all program modules for the "Achsen" tab.
    /// </summary>
    public class AxisModuleProvider : IModuleProvider
    {
        private readonly AxisGroupType _groupType;
        private readonly AxisPropertiesModule _propertiesModule;
        private readonly AxisMotionControlModule _motionControlModule;
        private readonly AxisPortfolioSelectionModule _portfolioSelectionModule;
        private readonly LoadDistributionModule _loadDistributionModule;
        /// <summary>
        /// This is a private get-only property rather than a field, but like the fields it is set
        /// only in the constructor. It is the only module here that also receives the graph and the
        /// globalization service.
        /// </summary>
        private AxisCableConnectionModule AxisCableConnectionModule { get; }

        public AxisModuleProvider()
        {
            _propertiesModule = new AxisPropertiesModule();
            _motionControlModule = new AxisMotionControlModule();
            _portfolioSelectionModule = new AxisPortfolioSelectionModule();
            _loadDistributionModule = new LoadDistributionModule();
            AxisCableConnectionModule = new AxisCableConnectionModule();

            _groupType = AxisGroupType.GetInstance();
            // The order passed to SetModules differs from the order GetProgramModules yields. Here
            // load distribution comes before motion control; there the cable connection module
            // comes before load distribution.
            _groupType.SetModules(_propertiesModule, _portfolioSelectionModule, _loadDistributionModule, _motionControlModule, AxisCableConnectionModule);
        }

        public void Configure(IInstanceProvider resolver, IBackendServiceContainer backendServiceContainer, IPlatformServiceContainer platformServiceContainer)
        {
            Precondition.IsNotNull(resolver, nameof(resolver));
            Precondition.IsNotNull(backendServiceContainer, nameof(backendServiceContainer));
            Precondition.IsNotNull(platformServiceContainer, nameof(platformServiceContainer));

            // This service is resolved once into a local, whereas the popup service below is
            // resolved three separate times.
            IStatisticService statisticService = resolver.Resolve<IStatisticService>();

            ((ExtensibleGroupTypeBase)_groupType).ProjectTree = backendServiceContainer.ProjectTree;
            _groupType.NameService = backendServiceContainer.NameService;
            _groupType.Resolver = resolver;
            _groupType.PopupService = resolver.Resolve<ISizerPluginPopUpService>();
            _groupType.NavigationService = platformServiceContainer.NavigationService;
            _groupType.StatisticService = statisticService;
            _groupType.StorageService = backendServiceContainer.SessionStorage;

            _propertiesModule.Resolver = resolver;
            _motionControlModule.Resolver = resolver;
            _portfolioSelectionModule.Resolver = resolver;
            _portfolioSelectionModule.PopupService = resolver.Resolve<ISizerPluginPopUpService>();
            AxisCableConnectionModule.Resolver = resolver;
            AxisCableConnectionModule.NavigationService = resolver.Resolve<ISizerNavigationService>();
            AxisCableConnectionModule.PopupService = resolver.Resolve<ISizerPluginPopUpService>();
            AxisCableConnectionModule.Graph = backendServiceContainer.Graph;
            AxisCableConnectionModule.Globalization = resolver.Resolve<ISizerDesktopGlobalization>();
            _loadDistributionModule.Resolver = resolver;
        }

        public AxisGroupType GetGroupType()
        {
            return _groupType;
        }

        /// <summary>
        /// The fields are read each time the sequence is enumerated, and each enumeration yields
        /// the same five instances in this fixed order.
        /// </summary>
        public IEnumerable<PluginModule> GetProgramModules()
        {
            yield return _propertiesModule;
            yield return _motionControlModule;
            yield return _portfolioSelectionModule;
            yield return AxisCableConnectionModule;
            yield return _loadDistributionModule;
        }
    }
}
