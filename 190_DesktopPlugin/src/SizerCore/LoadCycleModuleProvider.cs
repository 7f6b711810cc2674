/*
 * Exposes the load cycle device type and its two program modules to the plugin host. The
 * constructor creates both modules and wires them into the device type. Configure later hands one
 * resolver to all three objects and the backend name service to the device type. The two getters
 * return those same instances on every call.
 */
using System.Collections.Generic;
using Desktop.Load.PlugIn.Types;
using Desktop.Plugin.Modules.LoadCycle;
using Cyravex.Plugin;
using Shared.Common.DomainModel.Commons.GuardClauses;
using Shared.Common.Infrastructure.Commons.InstanceProvider;

namespace Desktop.Plugin.SizerCore
{
    public class LoadCycleModuleProvider : IDeviceModuleProvider
    {
        private readonly LoadCycleDeviceType _deviceType;
        private readonly LoadCycleModule _module;
        private readonly LoadCyclePropertiesModule _propertiesModule;

        public LoadCycleModuleProvider()
        {
            _module = new LoadCycleModule();
            _propertiesModule = new LoadCyclePropertiesModule();
            // The device type comes from GetInstance instead of being constructed here, so
            // SetModules attaches this provider's modules to whatever instance that call returns.
            _deviceType = LoadCycleDeviceType.GetInstance();
            _deviceType.SetModules(_module, _propertiesModule);
        }

        public void Configure(IInstanceProvider resolver, IBackendServiceContainer backendServiceContainer, IPlatformServiceContainer platformServiceContainer)
        {
            Precondition.IsNotNull(resolver, nameof(resolver));
            Precondition.IsNotNull(backendServiceContainer, nameof(backendServiceContainer));
            Precondition.IsNotNull(platformServiceContainer, nameof(platformServiceContainer));

            _module.Resolver = resolver;
            _deviceType.Resolver = resolver;
            _deviceType.NameService = backendServiceContainer.NameService;
            _propertiesModule.Resolver = resolver;
        }

        public PluginDeviceType GetDeviceType()
        {
            return _deviceType;
        }

        public IEnumerable<PluginModule> GetProgramModules()
        {
            // The iterator is lazy and yields the main module before the properties module; every
            // enumeration returns the same two instances.
            yield return _module;
            yield return _propertiesModule;
        }
    }
}
