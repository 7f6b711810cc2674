/*
 * Wires the spindle-with-load-points device type to its configuration and properties modules and
 * injects their services. The constructor registers both modules on the device type returned by
 * GetInstance. Configure gives the device type the resolver and name service, and gives both
 * modules the resolver. GetDeviceType and GetProgramModules expose these same instances.
 */
using System.Collections.Generic;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Desktop.Load.PlugIn.Types;
using Desktop.Plugin.Modules.SpindleWithLoadPoints;
using Cyravex.Plugin;
using Shared.Common.DomainModel.Commons.GuardClauses;
using Shared.Common.Infrastructure.Commons.InstanceProvider;

namespace Desktop.Plugin.SizerCore.ModuleProviders
{
    /// <summary>
    ///     Provides a module for <see cref="SpindleWithLoadPointsDeviceType" />
    /// </summary>
    public class SpindleWithLoadPointsModuleProvider : IDeviceModuleProvider
    {
        private readonly SpindleWithLoadPointsDeviceType _deviceType;
        private readonly SpindleWithLoadPointsPropertiesModule _propertiesModule;
        private readonly SpindleWithLoadPointsConfigurationModule _configurationModule;

        /// <summary>
        /// ctor
        /// </summary>
        public SpindleWithLoadPointsModuleProvider()
        {
            _propertiesModule = new SpindleWithLoadPointsPropertiesModule();
            _configurationModule = new SpindleWithLoadPointsConfigurationModule();

            _deviceType = SpindleWithLoadPointsDeviceType.GetInstance();

            // Configuration is registered before properties, the same order GetProgramModules
            // yields.
            _deviceType.SetModules(_configurationModule, _propertiesModule);
        }

        /// <inheritdoc />
        public void Configure(IInstanceProvider resolver, IBackendServiceContainer backendServiceContainer, IPlatformServiceContainer platformServiceContainer)
        {
            Precondition.IsNotNull(resolver, nameof(resolver));
            Precondition.IsNotNull(backendServiceContainer, nameof(backendServiceContainer));
            Precondition.IsNotNull(platformServiceContainer, nameof(platformServiceContainer));

            // No navigation or globalization service is set anywhere in this provider.
            _deviceType.Resolver = resolver;
            _deviceType.NameService = backendServiceContainer.NameService;

            _propertiesModule.Resolver = resolver;

            // Only the configuration module receives a popup service.
            _configurationModule.Resolver = resolver;
            _configurationModule.PopupService = resolver.Resolve<ISizerPluginPopUpService>();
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
        }
    }
}
