/*
 * Creates the load-cycle import module and its properties module, registers both with the
 * LoadCycleImportDeviceType instance, and gives the resolver to all three in Configure. Unlike the
 * other load device providers, it passes no name service to the device type.
 */
using Shared.Common.Infrastructure.Commons.InstanceProvider;
using Shared.Common.DomainModel.Commons.GuardClauses;
using Desktop.Load.PlugIn.Types;
using Desktop.Plugin.Modules.LoadCycleImport;
using Cyravex.Plugin;

namespace Desktop.Plugin.SizerCore
{
    /// <summary>
    /// Wires all program modules of the "Lastzyklusimport" device tab.
    /// </summary>
    public class LoadCycleImportModuleProvider : IDeviceModuleProvider
    {
        private readonly LoadCycleImportDeviceType _deviceType;
        private readonly LoadCycleImportModule _module;
        private readonly LoadCycleImportPropertiesModule _propertiesModule;

        public LoadCycleImportModuleProvider()
        {
            _module = new LoadCycleImportModule();
            _propertiesModule = new LoadCycleImportPropertiesModule();

            _deviceType = LoadCycleImportDeviceType.GetInstance();
            // SetModules and GetProgramModules use the same order: the import module, then the
            // properties module.
            _deviceType.SetModules(_module, _propertiesModule);
        }

        public void Configure(IInstanceProvider resolver, IBackendServiceContainer backendServiceContainer, IPlatformServiceContainer platformServiceContainer)
        {
            // The backend and platform containers are checked, but none of their services is used
            // below.
            Precondition.IsNotNull(resolver, nameof(resolver));
            Precondition.IsNotNull(backendServiceContainer, nameof(backendServiceContainer));
            Precondition.IsNotNull(platformServiceContainer, nameof(platformServiceContainer));

            _module.Resolver = resolver;

            _deviceType.Resolver = resolver;

            _propertiesModule.Resolver = resolver;
        }

        public PluginDeviceType GetDeviceType()
        {
            return _deviceType;
        }

        public IEnumerable<PluginModule> GetProgramModules()
        {
            yield return _module;
            yield return _propertiesModule;
        }
    }
}
