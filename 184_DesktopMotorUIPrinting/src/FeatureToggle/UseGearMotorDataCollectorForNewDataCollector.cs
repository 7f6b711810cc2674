/*
 * Creates the gear motor data collector used for printing when the new-data-collector path is
 * selected. The constructor only stores the injected services and factories. Initialize supplies
 * the status calculation service and the render-to-bytes function afterwards.
 * CreateDataCollectorToUseForNewDataCollector passes all of these into a new
 * GearMotorDataCollector. Initialize must therefore run before any collector is created; otherwise
 * those two arguments are passed as null.
 */
using Desktop.Common.UI.Printing.DataCollectors.Interfaces;
using Desktop.Common.UI.Printing.Helpers;
using Desktop.Motor.UI.Backend.Helpers.interfaces;
using Desktop.Motor.UI.Printing.DataCollector;
using Desktop.Motor.Infrastructure.Adapter.Interfaces;
using Cyravex.Plugin;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.General.SS_GetConfiguration;
using Shared.Common.ApplicationServices.General.SS_GetImageId;
using Shared.Common.Infrastructure.Globalization;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using Shared.Motor.ApplicationServices.SS_GetGearedMotorDetails;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.Logging.Interfaces;
using System;

using IConfigurationResultsProviderFactory = Shared.Motor.Infrastructure.Interfaces.Factories.IConfigurationResultsProviderFactory;
using IConfigInputBuilderFactory = Shared.Motor.Infrastructure.Interfaces.Factories.IConfigInputBuilderFactory;
namespace Desktop.Motor.UI.Printing.FeatureToggle
{
    public class UseGearMotorDataCollectorForNewDataCollector : IPrintDataCollectorSelectorForNewDataCollector
    {
        private readonly IServiceBase<GetGearedMotorDetailsInput, GetGearedMotorDetailsResult> _getGearedMotorDetails;
        private readonly IGearedArticleDescription _gearedArticleDescription;
        private readonly IServiceBase<GetConfigurationInput, GetConfigurationResult> _getConfiguration;
        private readonly IReadOnlyProject _projectAdapter;
        private readonly IFormatHelper _formatHelper;
        private readonly ISS_GetImageId _getImageId;
        /// <summary>
        /// Not readonly and not set by the constructor, because it is only assigned in Initialize;
        /// it stays null until then.
        /// </summary>
        private Func<Func<object>, double, byte[]> _renderToByteArrayFunc;
        /// <summary>
        /// Like the render function, this is assigned only by Initialize and is null before that
        /// call.
        /// </summary>
        private IStatusCalculationService _statusCalculationService;
        private readonly ISizerGlobalization _sizerGlobalization;
        private readonly ISizerLogging _sizerLogging;
        private readonly IMotorData4ConverterDimensioningFactory _motorData4ConverterDimensioning;
        private readonly IConverterDataProviderForDriveSystemFactory _converterDataProviderForDriveSystemFactory;
        private readonly IConfigurationResultsProviderFactory _configResultsProviderFactory;
        private readonly ILoadDataProviderForRotaryMotorsFactory _loadDataProviderFactory;
        private readonly IConfigInputBuilderFactory _configInputBuilderFactory;
        private readonly IAuxiliaryInterfacesFactory _auxiliaryInterfacesFactory;

        /// <summary>
        /// Only stores references, with no null checks, so a null dependency surfaces later inside
        /// the created collector rather than here.
        /// </summary>
        public UseGearMotorDataCollectorForNewDataCollector(IServiceBase<GetGearedMotorDetailsInput, GetGearedMotorDetailsResult> getGearedMotorDetails,
            IServiceBase<GetConfigurationInput, GetConfigurationResult> getConfiguration,
            IReadOnlyProject project,
            IFormatHelper formatHelper,
            ISS_GetImageId getImageId,
            ISizerGlobalization sizerGlobalization,
            ISizerLogging sizerLogging,
            IMotorData4ConverterDimensioningFactory motorData4ConverterDimensioning,
            IConverterDataProviderForDriveSystemFactory converterDataProviderForDriveSystemFactory,
            IGearedArticleDescription gearedArticleDescription,
            IConfigurationResultsProviderFactory configResultsProviderFactory,
            ILoadDataProviderForRotaryMotorsFactory loadDataProviderFactory,
            IConfigInputBuilderFactory configInputBuilderFactory,
            IAuxiliaryInterfacesFactory auxiliaryInterfacesFactory
            )
        {
            _getGearedMotorDetails = getGearedMotorDetails;
            _getConfiguration = getConfiguration;
            _projectAdapter = project;
            _formatHelper = formatHelper;
            _getImageId = getImageId;
            _sizerGlobalization = sizerGlobalization;
            _sizerLogging = sizerLogging;
            _motorData4ConverterDimensioning = motorData4ConverterDimensioning;
            _converterDataProviderForDriveSystemFactory = converterDataProviderForDriveSystemFactory;
            _gearedArticleDescription = gearedArticleDescription;
            _loadDataProviderFactory = loadDataProviderFactory;
            _configInputBuilderFactory = configInputBuilderFactory;
            _auxiliaryInterfacesFactory = auxiliaryInterfacesFactory;

            // The results factory is kept in a get-only property instead of a field, and it is
            // read back when a collector is built.
            ConfigResultsProviderFactory = configResultsProviderFactory;
        }

        /// <summary>
        /// Private by default, and assigned only in the constructor.
        /// </summary>
        IConfigurationResultsProviderFactory ConfigResultsProviderFactory { get; }

        /// <summary>
        /// Each call builds a fresh collector that shares the same service instances held here. The
        /// emergency-stop flag is passed through unchanged, and the final argument is always false.
        /// </summary>
        public IBaseDataCollector CreateDataCollectorToUseForNewDataCollector(IReadOnlyAxis axisAdapter, IReadOnlyDevice device, bool withEmergencyStopCheck)
        {
            return new GearMotorDataCollector(_statusCalculationService, _projectAdapter, _getGearedMotorDetails,
                _formatHelper, _getConfiguration, _getImageId, _sizerGlobalization, _renderToByteArrayFunc, _sizerLogging,
                _converterDataProviderForDriveSystemFactory, _gearedArticleDescription, ConfigResultsProviderFactory, _loadDataProviderFactory, 
                _configInputBuilderFactory, _auxiliaryInterfacesFactory, withEmergencyStopCheck, false);
        }

        /// <summary>
        /// Can be called again to replace both values. Collectors created earlier keep the
        /// references they received when they were constructed.
        /// </summary>
        public void Initialize(IStatusCalculationService statusCalculationService, Func<Func<object>, double, byte[]> renderToByteArrayFunc)
        {
            _statusCalculationService = statusCalculationService;
            _renderToByteArrayFunc = renderToByteArrayFunc;
        }
    }
}
