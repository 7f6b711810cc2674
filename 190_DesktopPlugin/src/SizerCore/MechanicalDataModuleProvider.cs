/*
 * Builds the mechanical data device type from a properties module and a configuration module, and
 * supplies the resolver and services they need once the host calls Configure. The device type
 * receives both modules at construction. Because of that, the objects returned by GetDeviceType
 * and GetProgramModules are the same instances that Configure fills in.
 */
using System.Collections.Generic;
using Desktop.Load.PlugIn.Types;
using Desktop.Plugin.Modules.Mechanics;
using Cyravex.Plugin;
using Shared.Common.DomainModel.Commons.GuardClauses;
using Shared.Common.Infrastructure.Commons.InstanceProvider;

namespace Desktop.Plugin.SizerCore
{
    public class MechanicalDataModuleProvider : IDeviceModuleProvider
    {
        private readonly MechanicalDataDeviceType _deviceType;

        private readonly MechanicalDataPropertiesModule _propertiesModule;
        private readonly MechanicalDataConfigurationModule _configurationModule;

        public MechanicalDataModuleProvider()
        {
            _propertiesModule = new MechanicalDataPropertiesModule();
            _configurationModule = new MechanicalDataConfigurationModule();
            _deviceType = new MechanicalDataDeviceType(_propertiesModule, _configurationModule);
        }

        public void Configure(IInstanceProvider resolver, IBackendServiceContainer backendServiceContainer, IPlatformServiceContainer platformServiceContainer)
        {
            Precondition.IsNotNull(resolver, nameof(resolver));
            Precondition.IsNotNull(backendServiceContainer, nameof(backendServiceContainer));
            Precondition.IsNotNull(platformServiceContainer, nameof(platformServiceContainer));

            _deviceType.Resolver = resolver;
            _deviceType.NameService = backendServiceContainer.NameService;

            _propertiesModule.Resolver = resolver;
            _configurationModule.Resolver = resolver;
            // The pop-up service is resolved once, during Configure, and kept on the configuration
            // module, so later use goes through that stored instance rather than a new lookup.
            _configurationModule.PopupService = resolver.Resolve<Desktop.Common.UI.Controls.SizerPluginPopUpService.ISizerPluginPopUpService>();
        }

        public PluginDeviceType GetDeviceType()
        {
            return _deviceType;
        }

        /// <summary>
        /// Yields properties first, then configuration; each enumeration returns those same two
        /// instances.
        /// </summary>
        public IEnumerable<PluginModule> GetProgramModules()
        {
            yield return _propertiesModule;
            yield return _configurationModule;
        }
    }
}
