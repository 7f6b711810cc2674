/*
 * Exposes the alien motor device type and its two program modules, properties and dimensioning, to
 * the plugin host. The constructor creates both modules and registers them on the device type, so
 * the device type knows its modules before any service exists. Configure must run afterwards: only
 * then do the device type and modules receive the resolver, name service, popup, navigation,
 * globalization and features services. GetDeviceType and GetProgramModules hand back the same
 * instances created in the constructor.
 */
using Cyravex.Plugin;

using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Desktop.Common.UI.Frontend;
using Desktop.Motor.PlugIn.Types.Alien;
using Desktop.Plugin.Modules.AlienMotor;
using Shared.Common.DomainModel.Commons.GuardClauses;
using Shared.Common.Infrastructure.Commons.InstanceProvider;
using System;
using System.Collections.Generic;

namespace Desktop.Plugin.SizerCore.ModuleProviders
{
    public class AlienMotorModuleProvider : IDeviceModuleProvider
    { 
        // Device Type
        private readonly AlienMotorDeviceType _deviceType;

        // Program Modules
        private readonly AlienMotorPropertiesModule _propertiesModule;
        private readonly AlienMotorDimensioningModule _dimensioningModule;

        /// <summary>
        /// Modules are created first because SetModules needs both instances; the order passed
        /// matches the order GetProgramModules yields them.
        /// </summary>
        public AlienMotorModuleProvider()
        {
            _propertiesModule = new AlienMotorPropertiesModule();
            _dimensioningModule = new AlienMotorDimensioningModule();
            _deviceType = AlienMotorDeviceType.GetInstance();
            _deviceType.SetModules(_propertiesModule, _dimensioningModule);
        }

        /// <summary>
        /// Each argument is checked with Precondition.IsNotNull before any service is assigned, so
        /// a null argument stops before the device type or modules are touched.
        /// </summary>
        public void Configure(IInstanceProvider resolver, IBackendServiceContainer backendServiceContainer, IPlatformServiceContainer platformServiceContainer)
        {
            Precondition.IsNotNull(resolver, nameof(resolver));
            Precondition.IsNotNull(backendServiceContainer, nameof(backendServiceContainer));
            Precondition.IsNotNull(platformServiceContainer, nameof(platformServiceContainer));
            _deviceType.NameService = backendServiceContainer.NameService;
            _deviceType.Resolver = resolver;

            // Program Modules
            _propertiesModule.Resolver = resolver;
            // The popup, navigation and globalization services are pulled from the resolver, while
            // the features service comes from the backend container; only the dimensioning module
            // gets these extra services.
            _dimensioningModule.PopupService =  resolver.Resolve<ISizerPluginPopUpService>();
            _dimensioningModule.Resolver = resolver;
            _dimensioningModule.NavigationService = resolver.Resolve<ISizerNavigationService>();
            _dimensioningModule.Globalization = resolver.Resolve<ISizerDesktopGlobalization>();
            _dimensioningModule.FeaturesService = backendServiceContainer.Features;
        }

        public PluginDeviceType GetDeviceType()
        {
            return _deviceType;
        }

        /// <summary>
        /// This is an iterator, so each enumeration yields the two module fields in order:
        /// properties, then dimensioning.
        /// </summary>
        public IEnumerable<PluginModule> GetProgramModules()
        {
            yield return _propertiesModule;
            yield return _dimensioningModule;
        }
    }
}
