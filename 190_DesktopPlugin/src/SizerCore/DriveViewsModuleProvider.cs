/*
 * Sets up the drive overview tab: a DriveViewsModule that groups sub modules, plus the cable
 * overview and DRIVE-CLiQ topology modules, which are also listed as program modules on their own.
 * The constructor builds a provisional DriveViewsModule that holds only the drive overview.
 * Configure replaces it with one that holds all three sub modules and then injects services.
 * Because GetProgramModules reads the field when enumerated, a sequence enumerated before
 * Configure contains the provisional module.
 */
using Desktop.Plugin.Modules.Axis;
using Desktop.Plugin.Modules.Cable;
using Cyravex.Plugin;
using Shared.Common.Infrastructure.Commons.InstanceProvider;
using Shared.Common.DomainModel.Commons.GuardClauses;

namespace Desktop.Plugin.SizerCore
{
    /// <summary>
    /// Wires the "Antriebsübersicht" tab. It consists of a <see cref="DriveViewsModule"/> with the
    /// drive overview, cable overview and DRIVE-CLiQ topology sub modules.
    /// </summary>
    public class DriveViewsModuleProvider : IModuleProvider
    {
        /// <summary>
        /// This field is not readonly because Configure assigns a new instance to it.
        /// </summary>
        private DriveViewsModule _driveViewsModule;
        private readonly SizerDriveOverviewModule _driveOverviewModule;
        private readonly DriveCliqTopologyModule _driveCliqTopologyModule;
        private CableRedesignOverviewModule CableRedesignOverviewModule { get; }

        public DriveViewsModuleProvider()
        {
            _driveOverviewModule = new SizerDriveOverviewModule();
            _driveCliqTopologyModule = new DriveCliqTopologyModule();
            // This instance carries only the drive overview sub module and is discarded once
            // Configure runs.
            _driveViewsModule = new DriveViewsModule(new List<PluginSubModule> { _driveOverviewModule });
            CableRedesignOverviewModule = new CableRedesignOverviewModule();
        }

        public void Configure(IInstanceProvider resolver, IBackendServiceContainer backendServiceContainer, IPlatformServiceContainer platformServiceContainer)
        {
            Precondition.IsNotNull(resolver, nameof(resolver));
            Precondition.IsNotNull(backendServiceContainer, nameof(backendServiceContainer));
            Precondition.IsNotNull(platformServiceContainer, nameof(platformServiceContainer));

            // Rebuilt here so that the cable and topology modules created in the constructor join
            // the sub-module list. The navigation service and the resolver below are set on this
            // new instance, not on the one from the constructor.
            _driveViewsModule = new DriveViewsModule(new List<PluginSubModule>{ _driveOverviewModule, CableRedesignOverviewModule, _driveCliqTopologyModule });
            _driveOverviewModule.Resolver = resolver;
            _driveOverviewModule.PluginPopupService = resolver?.Resolve<Desktop.Common.UI.Controls.SizerPluginPopUpService.ISizerPluginPopUpService>();
            _driveOverviewModule.Globalization = resolver?.Resolve<Desktop.Common.Infrastructure.Globalization.ISizerDesktopGlobalization>();
            _driveCliqTopologyModule.Resolver = resolver;

            _driveViewsModule.NavigationService = resolver?.Resolve<Desktop.Common.UI.Frontend.ISizerNavigationService>();
            _driveViewsModule.Resolver = resolver;

            CableRedesignOverviewModule.Resolver = resolver;
            CableRedesignOverviewModule.NavigationService = resolver?.Resolve<Desktop.Common.UI.Frontend.ISizerNavigationService>();
            CableRedesignOverviewModule.PopupService =
                resolver?.Resolve<Desktop.Common.UI.Controls.SizerPluginPopUpService.ISizerPluginPopUpService>();
            CableRedesignOverviewModule.Globalization = resolver?.Resolve<Desktop.Common.Infrastructure.Globalization.ISizerDesktopGlobalization>();
            // The cable overview module is the only one here that receives the graph.
            CableRedesignOverviewModule.Graph = backendServiceContainer.Graph;
        }

        public IEnumerable<PluginModule> GetProgramModules()
        {
            yield return _driveViewsModule;
            yield return CableRedesignOverviewModule;
            yield return _driveCliqTopologyModule;
        }
    }
}
