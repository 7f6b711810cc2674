/*
 * Wires the rotary motor device type to its configuration, properties and dimensioning modules and
 * injects their services. The constructor registers the modules on the device type returned by
 * GetInstance. Configure passes the resolver, popup, globalization and navigation services and the
 * backend feature service to the modules. GetDeviceType and GetProgramModules expose the same
 * instances.
 */
using System.Collections.Generic;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Desktop.Motor.PlugIn.Types;
using Desktop.Plugin.Modules.RotaryMotor;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.UI.Frontend;
using Cyravex.Plugin;
using Shared.Common.DomainModel.Commons.GuardClauses;
using Shared.Common.Infrastructure.Commons.InstanceProvider;

namespace Desktop.Plugin.SizerCore.ModuleProviders
{
    /// <summary>
    ///     Provides a module for <see cref="RotaryMotorDeviceType" />
    /// </summary>
    public class RotaryMotorModuleProvider : IDeviceModuleProvider
    {
        private readonly RotaryMotorDeviceType _deviceType;
        private readonly RotaryMotorConfigurationModule _configurationModule;
        private readonly RotaryMotorPropertiesModule _propertiesModule;
        private readonly RotaryMotorDimensioningModule _dimensioningModule;

        /// <summary>
        /// ctor
        /// </summary>
        public RotaryMotorModuleProvider()
        {
            _configurationModule = new RotaryMotorConfigurationModule();
            _propertiesModule = new RotaryMotorPropertiesModule();
            _dimensioningModule = new RotaryMotorDimensioningModule();

            _deviceType = RotaryMotorDeviceType.GetInstance();

            // Registration order (configuration, properties, dimensioning) matches the order in
            // which GetProgramModules yields the modules.
            _deviceType.SetModules(_configurationModule, _propertiesModule, _dimensioningModule);
        }

        /// <inheritdoc />
        public void Configure(IInstanceProvider resolver, IBackendServiceContainer backendServiceContainer, IPlatformServiceContainer platformServiceContainer)
        {
            // All three arguments are checked with Precondition.IsNotNull before any is used.
            Precondition.IsNotNull(resolver, nameof(resolver));
            Precondition.IsNotNull(backendServiceContainer, nameof(backendServiceContainer));
            Precondition.IsNotNull(platformServiceContainer, nameof(platformServiceContainer));

            _configurationModule.PopupService = resolver.Resolve<ISizerPluginPopUpService>();
            _configurationModule.Globalization = resolver.Resolve<ISizerDesktopGlobalization>();
            _configurationModule.Resolver = resolver;
            // Both the configuration and dimensioning modules receive the backend feature service,
            // through properties named FeatureService and FeaturesService respectively.
            _configurationModule.FeatureService = backendServiceContainer.Features;

            _deviceType.NameService = backendServiceContainer.NameService;
            _deviceType.Resolver = resolver;

            // The properties module needs only the resolver; it gets no popup, navigation or
            // globalization service.
            _propertiesModule.Resolver = resolver;

            _dimensioningModule.PopupService = resolver.Resolve<ISizerPluginPopUpService>();
            _dimensioningModule.Resolver = resolver;
            _dimensioningModule.NavigationService = resolver.Resolve<ISizerNavigationService>();
            _dimensioningModule.Globalization = resolver.Resolve<ISizerDesktopGlobalization>();
            _dimensioningModule.FeaturesService = backendServiceContainer.Features;
        }

        /// <inheritdoc />
        public PluginDeviceType GetDeviceType()
        {
            return _deviceType;
        }

        /// <inheritdoc />
        public IEnumerable<PluginModule> GetProgramModules()
        {
            yield return _configurationModule;
            yield return _propertiesModule;
            yield return _dimensioningModule;
        }
    }
}
