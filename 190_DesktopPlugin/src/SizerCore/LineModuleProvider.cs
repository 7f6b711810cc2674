/*
 * Creates four program modules for the line-module device type. Three are attached through
 * SetModules and the consumption-properties module through SetSpecialModules. Configure gives the
 * device type its name service and resolver, gives every module the resolver, and gives the popup
 * service to the dimensioning and configuration modules. GetProgramModules yields all four,
 * including the special one, in constructor order.
 */
using Shared.Common.Infrastructure.Commons.InstanceProvider;
using Shared.Common.DomainModel.Commons.GuardClauses;
using Desktop.Converter.PlugIn.Types.LineModule;
using Desktop.Plugin.Modules.LineModule;
using Cyravex.Plugin;

namespace Desktop.Plugin.SizerCore
{
    /// <summary>
    /// Wires all program modules of the "Einspeisung" (line module) device tab.
    /// </summary>
    public class LineModuleProvider : IDeviceModuleProvider
    {
        private readonly LineModuleDeviceType _deviceType;
        private readonly LineModulePropertiesModule _propertiesModule;
        private readonly LineModuleDimensioningModule _dimensioningModule;
        private readonly LineModuleConfigurationModule _configureModule;
        private readonly LineModuleConsumptionPropertiesModule _consumptionPropertiesModule;

        public LineModuleProvider()
        {
            _propertiesModule = new LineModulePropertiesModule();
            _dimensioningModule = new LineModuleDimensioningModule();
            _configureModule = new LineModuleConfigurationModule();
            _consumptionPropertiesModule = new LineModuleConsumptionPropertiesModule();

            _deviceType = LineModuleDeviceType.GetInstance();
            _deviceType.SetModules(_propertiesModule, _dimensioningModule, _configureModule);
            // The consumption-properties module is kept apart from the regular modules on the
            // device type, but GetProgramModules still yields it last alongside them.
            _deviceType.SetSpecialModules(_consumptionPropertiesModule);
        }

        public void Configure(IInstanceProvider resolver, IBackendServiceContainer backendServiceContainer, IPlatformServiceContainer platformServiceContainer)
        {
            Precondition.IsNotNull(resolver, nameof(resolver));
            Precondition.IsNotNull(backendServiceContainer, nameof(backendServiceContainer));
            Precondition.IsNotNull(platformServiceContainer, nameof(platformServiceContainer));

            // The device type gets no popup service, unlike the two modules below.
            _deviceType.NameService = backendServiceContainer.NameService;
            _deviceType.Resolver = resolver;

            _propertiesModule.Resolver = resolver;

            _dimensioningModule.Resolver = resolver;
            // The popup service is resolved separately for each module that needs it.
            _dimensioningModule.PopupService = resolver.Resolve<Desktop.Common.UI.Controls.SizerPluginPopUpService.ISizerPluginPopUpService>();
            // Only the dimensioning module receives the backend feature service.
            _dimensioningModule.FeaturesService = backendServiceContainer.Features;

            _configureModule.Resolver = resolver;
            _configureModule.PopupService = resolver.Resolve<Desktop.Common.UI.Controls.SizerPluginPopUpService.ISizerPluginPopUpService>();

            _consumptionPropertiesModule.Resolver = resolver;
        }

        public PluginDeviceType GetDeviceType()
        {
            return _deviceType;
        }

        /// <summary>
        /// Each enumeration yields the same four instances; nothing is created on enumeration.
        /// </summary>
        public IEnumerable<PluginModule> GetProgramModules()
        {
            yield return _propertiesModule;
            yield return _dimensioningModule;
            yield return _configureModule;
            yield return _consumptionPropertiesModule;
        }
    }
}
