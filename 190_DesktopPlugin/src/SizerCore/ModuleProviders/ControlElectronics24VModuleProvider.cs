/*
 * Provides the 24 V control electronics device type with a single configurator module. The
 * constructor creates the module and registers it as a special module rather than through
 * SetModules. Configure then hands out the resolver and name service, and GetProgramModules yields
 * the configurator as the one program module.
 */
using Cyravex.Plugin;

using Desktop.CE.PlugIn.Types.ControlElectronics24V;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Desktop.Plugin.Modules.ControlElectronics24V;
using Shared.Common.Infrastructure.Commons.InstanceProvider;
using System;
using System.Collections.Generic;

namespace Desktop.Plugin.SizerCore.ModuleProviders
{
    public sealed class ControlElectronics24VModuleProvider : IDeviceModuleProvider
    {
        private readonly Ce24VDeviceType _deviceType;
        private readonly ControlElectronics24VConfiguratorModule _configuratorModule;

        public ControlElectronics24VModuleProvider()
        {
            _configuratorModule = new ControlElectronics24VConfiguratorModule();

            _deviceType = Ce24VDeviceType.GetInstance();
            // The configurator is passed as a one-element ProgramModule array to
            // SetSpecialModules, and no regular modules are set on this device type.
            _deviceType.SetSpecialModules(new ProgramModule[]
            {
                _configuratorModule,
            });
        }

        public void Configure(IInstanceProvider resolver, IBackendServiceContainer backendServiceContainer, IPlatformServiceContainer platformServiceContainer)
        {
            // ArgumentNullException.ThrowIfNull throws with the argument's name, so all three
            // containers must be non-null even though only the resolver and backend container are
            // read below.
            ArgumentNullException.ThrowIfNull(resolver);
            ArgumentNullException.ThrowIfNull(backendServiceContainer);
            ArgumentNullException.ThrowIfNull(platformServiceContainer);

            _deviceType.NameService = backendServiceContainer.NameService;
            _deviceType.Resolver = resolver;

            // Program Modules
            _configuratorModule.Resolver = resolver;
        }

        public PluginDeviceType GetDeviceType()
        {
            return _deviceType;
        }

        /// <summary>
        /// Yields exactly one module, the same configurator instance registered in the constructor.
        /// </summary>
        public IEnumerable<PluginModule> GetProgramModules()
        {
            yield return _configuratorModule;
        }
    }
}
