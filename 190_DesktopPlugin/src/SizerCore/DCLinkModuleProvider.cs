/*
 * Creates the four program modules of the DC-link group and attaches them to the DcLinkGroupType
 * instance in the constructor. Configure then injects the project tree, name service, resolver,
 * navigation and statistic services into the group type and the resolver into every module. The
 * group type and the enumerated module list share the same module objects, in the same order.
 * Configure must run before any module relies on its resolver.
 */
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.Infrastructure.Statistics;
using Desktop.Common.PlugIn.Types.ProjectTree;
using Desktop.DCLink.PlugIn.Types;
using Desktop.Plugin.Modules.DCLink;
using Cyravex.Plugin;
using Shared.Common.Infrastructure.Commons.InstanceProvider;

namespace Desktop.Plugin.SizerCore
{
    /// <summary>
    /// Wires all program modules for the "DC-Link" tab.
    /// </summary>
    public class DCLinkModuleProvider : IModuleProvider
    {
        private readonly DcLinkGroupType _groupType;
        private readonly DcLinkPropertiesModule _propertiesModule;
        private readonly DcLinkConfigurationModule _configurationModule;
        private readonly DcLinkArrangementModule _arrangementModule;
        private readonly DcLink24VModule _24VModule;

        public DCLinkModuleProvider()
        {
            _propertiesModule = new DcLinkPropertiesModule();
            _configurationModule = new DcLinkConfigurationModule();
            _arrangementModule = new DcLinkArrangementModule();
            _24VModule = new DcLink24VModule();
            _groupType = DcLinkGroupType.GetInstance();
            _groupType.SetModules(_propertiesModule, _configurationModule, _arrangementModule, _24VModule);
        }

        public void Configure(IInstanceProvider resolver, IBackendServiceContainer backendServiceContainer, IPlatformServiceContainer platformServiceContainer)
        {
            // These checks use ArgumentNullException.ThrowIfNull, which throws
            // ArgumentNullException naming the parameter. Because they run before any assignment,
            // a null argument leaves the group type and the modules unchanged.
            ArgumentNullException.ThrowIfNull(resolver, nameof(resolver));
            ArgumentNullException.ThrowIfNull(backendServiceContainer, nameof(backendServiceContainer));
            ArgumentNullException.ThrowIfNull(platformServiceContainer, nameof(platformServiceContainer));

            IStatisticService statisticService = resolver.Resolve<IStatisticService>();

            ((ExtensibleGroupTypeBase)_groupType).ProjectTree = backendServiceContainer.ProjectTree;
            _groupType.NameService = backendServiceContainer.NameService;
            _groupType.Resolver = resolver;
            // Navigation comes from the platform container, not from the resolver.
            _groupType.NavigationService = platformServiceContainer.NavigationService;
            _groupType.StatisticService = statisticService;

            _propertiesModule.Resolver = resolver;
            _configurationModule.Resolver = resolver;
            // The configuration module is the only one here that also receives the globalization
            // service.
            _configurationModule.Globalization = resolver.Resolve<ISizerDesktopGlobalization>();
            _arrangementModule.Resolver = resolver;
            _24VModule.Resolver = resolver;
        }

        public DcLinkGroupType GetGroupType()
        {
            return _groupType;
        }

        public IEnumerable<PluginModule> GetProgramModules()
        {
            yield return _propertiesModule;
            yield return _configurationModule;
            yield return _arrangementModule;
            yield return _24VModule;
        }
    }
}
