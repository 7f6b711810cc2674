/*
 * Creates the two program modules of the constant-load device type and registers them with the
 * ConstantLoadDeviceType instance. Configure later supplies the resolver and the name service.
 * GetDeviceType and GetProgramModules return these same objects, so Configure must run before the
 * modules need the resolver.
 */
using Shared.Common.Infrastructure.Commons.InstanceProvider;
using Shared.Common.DomainModel.Commons.GuardClauses;
using Desktop.Load.PlugIn.Types;
using Desktop.Plugin.Modules.ConstantLoad;
using Cyravex.Plugin;

namespace Desktop.Plugin.SizerCore
{
    /// <summary>
    /// Wires all program modules of the "Lastdefinition" -> "Dauerlaständerung" device tab.
    /// </summary>
    public class ConstantLoadModuleProvider : IDeviceModuleProvider
    {
        private readonly ConstantLoadDeviceType _deviceType;
        private readonly ConstantLoadModule _module;
        private readonly ConstantLoadPropertiesModule _propertiesModule;

        public ConstantLoadModuleProvider()
        {
            _module = new ConstantLoadModule();
            _propertiesModule = new ConstantLoadPropertiesModule();

            _deviceType = ConstantLoadDeviceType.GetInstance();
            // SetModules receives the modules in the same order that GetProgramModules yields
            // them, with the main module first.
            _deviceType.SetModules(_module, _propertiesModule);
        }

        public void Configure(IInstanceProvider resolver, IBackendServiceContainer backendServiceContainer, IPlatformServiceContainer platformServiceContainer)
        {
            Precondition.IsNotNull(resolver, nameof(resolver));
            Precondition.IsNotNull(backendServiceContainer, nameof(backendServiceContainer));
            Precondition.IsNotNull(platformServiceContainer, nameof(platformServiceContainer));

            _module.Resolver = resolver;

            _deviceType.Resolver = resolver;
            // Only the device type gets the name service; the modules receive just the resolver.
            _deviceType.NameService = backendServiceContainer.NameService;

            _propertiesModule.Resolver = resolver;
        }

        public PluginDeviceType GetDeviceType()
        {
            return _deviceType;
        }

        /// <summary>
        /// Each enumeration yields the two instances created in the constructor; nothing new is
        /// created here.
        /// </summary>
        public IEnumerable<PluginModule> GetProgramModules()
        {
            yield return _module;
            yield return _propertiesModule;
        }
    }
}
