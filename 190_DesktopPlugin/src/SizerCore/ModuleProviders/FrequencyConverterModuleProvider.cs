/*
 * Wires the frequency converter device type to its four program modules and hands them the
 * services they need. The constructor creates the configuration, properties, dimensioning and
 * auxiliary current consumption modules and registers them on the device type returned by
 * GetInstance. Configure then passes the resolver and backend services to the device type and the
 * modules. GetDeviceType and GetProgramModules expose these same instances.
 */
using System.Collections.Generic;
using Desktop.Common.UI.Controls.SizerPluginPopUpService;
using Desktop.Converter.PlugIn.Types.FrequencyConverter;
using Desktop.Plugin.Modules.FrequencyConverter;
using Desktop.Common.Infrastructure.Globalization;
using Desktop.Common.UI.Frontend;
using Cyravex.Plugin;
using Shared.Common.DomainModel.Commons.GuardClauses;
using Shared.Common.Infrastructure.Commons.InstanceProvider;

namespace Desktop.Plugin.SizerCore.ModuleProviders
{
    /// <summary>
    ///     Provides a module for <see cref="FrequencyConverterDeviceType" />
    /// </summary>
    public class FrequencyConverterModuleProvider : IDeviceModuleProvider
    {
        private readonly FrequencyConverterDeviceType _deviceType;
        private readonly FrequencyConverterConfigurationModule _configurationModule;
        private readonly FrequencyConverterPropertiesModule _propertiesModule;
        private readonly FrequencyConverterDimensioningModule _dimensioningModule;
        private readonly FrequencyConverterAuxiliaryCurrentConsumptionModule _currentConsumptionModule;

        /// <summary>
        /// ctor
        /// </summary>
        public FrequencyConverterModuleProvider()
        {
            _configurationModule = new FrequencyConverterConfigurationModule();
            _propertiesModule = new FrequencyConverterPropertiesModule();
            _dimensioningModule = new FrequencyConverterDimensioningModule();
            _currentConsumptionModule = new FrequencyConverterAuxiliaryCurrentConsumptionModule();

            // The device type is obtained from GetInstance rather than created here, so SetModules
            // below attaches the modules to whatever instance that call returns.
            _deviceType = FrequencyConverterDeviceType.GetInstance();

            // Modules are registered in the same order in which GetProgramModules yields them.
            _deviceType.SetModules(_configurationModule, _propertiesModule, _dimensioningModule, _currentConsumptionModule);
        }

        /// <inheritdoc />
        public void Configure(IInstanceProvider resolver, IBackendServiceContainer backendServiceContainer, IPlatformServiceContainer platformServiceContainer)
        {
            // All three arguments are checked with Precondition.IsNotNull before any service is
            // read from them.
            Precondition.IsNotNull(resolver, nameof(resolver));
            Precondition.IsNotNull(backendServiceContainer, nameof(backendServiceContainer));
            Precondition.IsNotNull(platformServiceContainer, nameof(platformServiceContainer));
            // The configuration and dimensioning modules each resolve the popup and navigation
            // services through their own Resolve calls rather than sharing one lookup.
            _configurationModule.PopupService = resolver.Resolve<ISizerPluginPopUpService>();
            _configurationModule.NavigationService = resolver.Resolve<ISizerNavigationService>();
            _configurationModule.Resolver = resolver;

            _deviceType.NameService = backendServiceContainer.NameService;
            _deviceType.Resolver = resolver;

            _propertiesModule.Resolver = resolver;
            _propertiesModule.Globalization = resolver.Resolve<ISizerDesktopGlobalization>();
            // The current consumption module receives only the resolver; only the dimensioning
            // module also gets the backend feature service.
            _currentConsumptionModule.Resolver = resolver;
            _dimensioningModule.PopupService = resolver.Resolve<ISizerPluginPopUpService>();
            _dimensioningModule.Resolver = resolver;
            _dimensioningModule.NavigationService = resolver.Resolve<ISizerNavigationService>();
            _dimensioningModule.FeaturesService = backendServiceContainer.Features;
        }

        /// <inheritdoc />
        public PluginDeviceType GetDeviceType()
        {
            return _deviceType;
        }

        /// <inheritdoc />
        public IEnumerable<PluginModule> GetProgramModules()
        {
            // Yields the module instances built in the constructor, which are the same objects
            // Configure populates.
            yield return _configurationModule;
            yield return _propertiesModule;
            yield return _dimensioningModule;
            yield return _currentConsumptionModule;
        }


    }
}
