/*
 * Exposes the control unit device type with three program modules: properties, dimensioning and
 * DRIVE-CLiQ at the control unit. The constructor creates all three and registers them on the
 * device type in one SetModules call. Configure checks its arguments, sets the name service and
 * resolver on the device type, and gives each module the resolver. GetProgramModules yields the
 * same three instances in registration order.
 */
using Cyravex.Plugin;

using Desktop.CE.PlugIn.Types.ControlUnit;
using Desktop.Plugin.Modules.ControlUnit;
using Shared.Common.DomainModel.Commons.GuardClauses;
using Shared.Common.Infrastructure.Commons.InstanceProvider;
using System.Collections.Generic;

namespace Desktop.Plugin.SizerCore.ModuleProviders
{
    public class ControlUnitModuleProvider : IDeviceModuleProvider
    {
        private readonly ControlUnitDeviceType _deviceType;
        private readonly ControlUnitPropertiesModule _propertiesModule;
        private readonly DimensioningModule _dimensioningModule;
        private readonly DriveCliqAtCuModule _driveCliqModule;

        public ControlUnitModuleProvider()
        {
            _propertiesModule = new ControlUnitPropertiesModule();
            _dimensioningModule = new DimensioningModule();
            _driveCliqModule = new DriveCliqAtCuModule();

            _deviceType = ControlUnitDeviceType.GetInstance();
            // The three modules are passed in the same order GetProgramModules yields them, so
            // both views list the modules alike.
            _deviceType.SetModules(_propertiesModule, _dimensioningModule, _driveCliqModule);
        }

        public void Configure(IInstanceProvider resolver, IBackendServiceContainer backendServiceContainer, IPlatformServiceContainer platformServiceContainer)
        {
            Precondition.IsNotNull(resolver, nameof(resolver));
            Precondition.IsNotNull(backendServiceContainer, nameof(backendServiceContainer));
            Precondition.IsNotNull(platformServiceContainer, nameof(platformServiceContainer));

            // Only the name service is taken from the backend container; the platform container is
            // checked but not read.
            _deviceType.NameService = backendServiceContainer.NameService;
            _deviceType.Resolver = resolver;

            // Program Modules
            _propertiesModule.Resolver = resolver;
            _dimensioningModule.Resolver = resolver;
            _driveCliqModule.Resolver = resolver;
        }

        public PluginDeviceType GetDeviceType()
        {
            return _deviceType;
        }

        /// <summary>
        /// Lazily yields properties, dimensioning and DRIVE-CLiQ in that order on every
        /// enumeration.
        /// </summary>
        public IEnumerable<PluginModule> GetProgramModules()
        {
            yield return _propertiesModule;
            yield return _dimensioningModule;
            yield return _driveCliqModule;
        }
    }
}
