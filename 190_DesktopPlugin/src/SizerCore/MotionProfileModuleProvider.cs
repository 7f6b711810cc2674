/*
 * Provides the motion profile device type and its three program modules (properties, configuration
 * and braking requirements) to the plugin host. The constructor creates the modules and passes all
 * three into the device type. Configure then gives the resolver to each module and to the device
 * type, and gives the backend name service to the device type. The getters hand back those same
 * instances.
 */
using System.Collections.Generic;
using Desktop.Load.PlugIn.Types;
using Desktop.Plugin.Modules.Mechanics;
using Cyravex.Plugin;
using Shared.Common.DomainModel.Commons.GuardClauses;
using Shared.Common.Infrastructure.Commons.InstanceProvider;

namespace Desktop.Plugin.SizerCore
{
    public class MotionProfileModuleProvider : IDeviceModuleProvider
    {
        private readonly MotionProfileDeviceType _deviceType;

        private readonly MotionProfileConfigurationModule _configurationModule;
        private readonly MotionProfilePropertiesModule _propertiesModule;
        private readonly MotionProfileBrakingRequirementsModule _brakingRequirementsModule;

        public MotionProfileModuleProvider()
        {
            _configurationModule = new MotionProfileConfigurationModule();
            _propertiesModule = new MotionProfilePropertiesModule();
            _brakingRequirementsModule = new MotionProfileBrakingRequirementsModule();
            _deviceType = new MotionProfileDeviceType(_propertiesModule, _configurationModule, _brakingRequirementsModule);
        }

        public void Configure(IInstanceProvider resolver, IBackendServiceContainer backendServiceContainer, IPlatformServiceContainer platformServiceContainer)
        {
            Precondition.IsNotNull(resolver, nameof(resolver));
            Precondition.IsNotNull(backendServiceContainer, nameof(backendServiceContainer));
            Precondition.IsNotNull(platformServiceContainer, nameof(platformServiceContainer));

            // The device type holds the module instances built in the constructor, so configuring
            // it here and configuring the modules below prepares one shared set of objects.
            _deviceType.Resolver = resolver;
            _deviceType.NameService = backendServiceContainer.NameService;

            _propertiesModule.Resolver = resolver;
            _configurationModule.Resolver = resolver;
            _brakingRequirementsModule.Resolver = resolver;
        }

        public PluginDeviceType GetDeviceType()
        {
            return _deviceType;
        }

        /// <summary>
        /// The iterator is lazy: modules are yielded on demand in the order properties,
        /// configuration, braking requirements, and enumerating again returns the same instances.
        /// </summary>
        public IEnumerable<PluginModule> GetProgramModules()
        {
            yield return _propertiesModule;
            yield return _configurationModule;
            yield return _brakingRequirementsModule;
        }
    }
}
