/*
 * Builds the motor module device type's four program modules and injects their services. Three
 * modules are registered through SetModules, and the consumption properties module separately
 * through SetSpecialModules. GetProgramModules still yields all four. Configure passes the
 * resolver to the device type and every module, and adds navigation, popup and globalization
 * services to the dimensioning and configuration modules.
 */
using System.Collections.Generic;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Desktop.Converter.PlugIn.Types.MotorModule;
using Desktop.Plugin.Modules.MotorModule;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.UI.Frontend;
using Cyravex.Plugin;
using Shared.Common.DomainModel.Commons.GuardClauses;
using Shared.Common.Infrastructure.Commons.InstanceProvider;

namespace Desktop.Plugin.SizerCore.ModuleProviders
{
    /// <summary>
    ///     Provides a module for <see cref="MotorModuleDeviceType" />
    /// </summary>
    public class MotorModuleProvider : IDeviceModuleProvider
    {
        private readonly MotorModuleDeviceType _deviceType;
        private readonly MotorModulePropertiesModule _propertiesModule;
        private readonly MotorModuleDimensioningModule _dimensioningModule;
        private readonly MotorModuleConfigurationModule _configurationModule;
        private readonly MotorModuleConsumptionPropertiesModule _consumptionPropertiesModule;

        /// <summary>
        /// ctor
        /// </summary>
        public MotorModuleProvider()
        {
            _propertiesModule = new MotorModulePropertiesModule();
            _dimensioningModule = new MotorModuleDimensioningModule();
            _configurationModule = new MotorModuleConfigurationModule();
            _consumptionPropertiesModule = new MotorModuleConsumptionPropertiesModule();

            _deviceType = MotorModuleDeviceType.GetInstance();

            // The registration order here (properties, dimensioning, configuration) matches the
            // first three modules yielded by GetProgramModules.
            _deviceType.SetModules(_propertiesModule, _dimensioningModule, _configurationModule);
            // The consumption module is registered apart from the other three but on the same
            // device type instance.
            _deviceType.SetSpecialModules(_consumptionPropertiesModule);
        }

        /// <inheritdoc />
        public void Configure(IInstanceProvider resolver, IBackendServiceContainer backendServiceContainer, IPlatformServiceContainer platformServiceContainer)
        {
            // Each argument is checked with Precondition.IsNotNull before Configure reads services
            // from it.
            Precondition.IsNotNull(resolver, nameof(resolver));
            Precondition.IsNotNull(backendServiceContainer, nameof(backendServiceContainer));
            Precondition.IsNotNull(platformServiceContainer, nameof(platformServiceContainer));

            _deviceType.NameService = backendServiceContainer.NameService;
            _deviceType.Resolver = resolver;

            _propertiesModule.Resolver = resolver;
            _dimensioningModule.NavigationService = resolver.Resolve<ISizerNavigationService>();
            _dimensioningModule.Resolver = resolver;
            _dimensioningModule.PopupService = resolver.Resolve<ISizerPluginPopUpService>();
            _dimensioningModule.Globalization = resolver.Resolve<ISizerDesktopGlobalization>();

            // The configuration module gets the same three resolved services as the dimensioning
            // module, each obtained through its own Resolve call. The consumption module below
            // receives only the resolver.
            _configurationModule.NavigationService = resolver.Resolve<ISizerNavigationService>();
            _configurationModule.Resolver = resolver;
            _configurationModule.PopupService = resolver.Resolve<ISizerPluginPopUpService>();
            _configurationModule.Globalization = resolver.Resolve<ISizerDesktopGlobalization>();

            _consumptionPropertiesModule.Resolver = resolver;
        }

        /// <inheritdoc />
        public PluginDeviceType GetDeviceType()
        {
            return _deviceType;
        }

        /// <inheritdoc />
        public IEnumerable<PluginModule> GetProgramModules()
        {
            yield return _propertiesModule;
            yield return _dimensioningModule;
            yield return _configurationModule;
            // The specially registered consumption module is yielded last, after the three
            // normally registered ones.
            yield return _consumptionPropertiesModule;
        }


    }
}
