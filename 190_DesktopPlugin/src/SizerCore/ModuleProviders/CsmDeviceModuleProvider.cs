/*
 * Exposes the CSM device type with properties, limits and configurator modules. The constructor
 * registers properties and limits as regular modules and the configurator as a special module.
 * Configure checks all three arguments and hands only the resolver to the device type and every
 * module. GetProgramModules still yields all three, so the host sees the configurator as a program
 * module too.
 */
using Cyravex.Plugin;

using Desktop.DCLink.PlugIn.Types.CsmDevice;
using Desktop.Plugin.Modules.Csm;
using Shared.Common.Infrastructure.Commons.InstanceProvider;
using System;
using System.Collections.Generic;

namespace Desktop.Plugin.SizerCore.ModuleProviders
{
    public sealed class CsmDeviceModuleProvider : IDeviceModuleProvider
    {
        private readonly CsmDeviceType _deviceType;
        private readonly CsmPropertiesModule _propertiesModule;
        private readonly CsmLimitsModule _limitsModule;
        private readonly CsmConfiguratorModule _configuratorModule;

        public CsmDeviceModuleProvider()
        {
            _propertiesModule = new CsmPropertiesModule();
            _limitsModule = new CsmLimitsModule();
            _configuratorModule = new CsmConfiguratorModule();

            _deviceType = CsmDeviceType.GetInstance();
            // Properties and limits form the regular module set; the configurator is kept apart by
            // registering it through SetSpecialModules.
            _deviceType.SetModules(_propertiesModule, _limitsModule);
            _deviceType.SetSpecialModules(_configuratorModule);
        }

        public void Configure(IInstanceProvider resolver, IBackendServiceContainer backendServiceContainer, IPlatformServiceContainer platformServiceContainer)
        {
            ArgumentNullException.ThrowIfNull(resolver);
            ArgumentNullException.ThrowIfNull(backendServiceContainer);
            ArgumentNullException.ThrowIfNull(platformServiceContainer);

            // The device type gets only the resolver here; no name service is assigned in this
            // provider.
            _deviceType.Resolver = resolver;

            // Program Modules
            _propertiesModule.Resolver = resolver;
            _limitsModule.Resolver = resolver;
            _configuratorModule.Resolver = resolver;
        }

        public PluginDeviceType GetDeviceType()
        {
            return _deviceType;
        }

        /// <summary>
        /// Yields properties, limits and configurator in that order, including the special module.
        /// </summary>
        public IEnumerable<PluginModule> GetProgramModules()
        {
            yield return _propertiesModule;
            yield return _limitsModule;
            yield return _configuratorModule;
        }
    }
}
