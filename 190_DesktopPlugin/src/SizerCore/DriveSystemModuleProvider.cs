/*
 * Creates the properties, dimensioning and configuration modules of the drive-system device type,
 * registers them with the DriveSystemDeviceType instance, and injects services in Configure. The
 * dimensioning module receives the most services: the resolver, navigation, popup, globalization
 * and the feature service from the backend container. The device type and the module list share
 * these instances, so Configure must run before either uses them.
 */
using Shared.Common.Infrastructure.Commons.InstanceProvider;
using Shared.Common.DomainModel.Commons.GuardClauses;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.UI.Frontend;
using Desktop.Motor.PlugIn.Types;
using Desktop.Plugin.Modules.DriveSystem;
using Cyravex.Plugin;

namespace Desktop.Plugin.SizerCore
{
    /// <summary>
    /// Wires all program modules of the "Antriebssystem" device tab.
    /// </summary>
    public class DriveSystemModuleProvider : IDeviceModuleProvider
    {
        private readonly DriveSystemDeviceType _deviceType;
        private readonly DriveSystemDimensioningModule _dimensioningModule;
        private readonly DriveSystemPropertiesModule _propertiesModule;
        private readonly DriveSystemConfigurationModule _configurationModule;

        public DriveSystemModuleProvider()
        {
            _propertiesModule = new DriveSystemPropertiesModule();
            _dimensioningModule = new DriveSystemDimensioningModule();
            _configurationModule = new DriveSystemConfigurationModule();

            _deviceType = DriveSystemDeviceType.GetInstance();
            // SetModules receives properties, dimensioning, configuration, while GetProgramModules
            // yields configuration first; the two orders differ.
            _deviceType.SetModules(_propertiesModule, _dimensioningModule, _configurationModule);
        }

        public void Configure(IInstanceProvider resolver, IBackendServiceContainer backendServiceContainer, IPlatformServiceContainer platformServiceContainer)
        {
            Precondition.IsNotNull(resolver, nameof(resolver));
            Precondition.IsNotNull(backendServiceContainer, nameof(backendServiceContainer));
            Precondition.IsNotNull(platformServiceContainer, nameof(platformServiceContainer));

            // The device type receives the name service and the resolver but none of the UI
            // services.
            _deviceType.NameService = backendServiceContainer.NameService;
            _deviceType.Resolver = resolver;

            _propertiesModule.Resolver = resolver;

            _dimensioningModule.Resolver = resolver;
            // Navigation is resolved from the resolver as ISizerNavigationService, whereas the
            // group-type providers take it from the platform container.
            _dimensioningModule.NavigationService = resolver.Resolve<ISizerNavigationService>();
            _dimensioningModule.PopupService = resolver.Resolve<Desktop.Common.UI.Controls.SizerPluginPopUpService.ISizerPluginPopUpService>();
            _dimensioningModule.Globalization = resolver.Resolve<ISizerDesktopGlobalization>();
            // The feature service comes from the backend container rather than from the resolver.
            _dimensioningModule.FeaturesService = backendServiceContainer.Features;

            _configurationModule.Resolver = resolver;
            _configurationModule.PopupService = resolver.Resolve<Desktop.Common.UI.Controls.SizerPluginPopUpService.ISizerPluginPopUpService>();
            _configurationModule.Globalization = resolver.Resolve<ISizerDesktopGlobalization>();
        }

        public PluginDeviceType GetDeviceType()
        {
            return _deviceType;
        }

        public IEnumerable<PluginModule> GetProgramModules()
        {
            yield return _configurationModule;
            yield return _propertiesModule;
            yield return _dimensioningModule;
        }
    }
}
