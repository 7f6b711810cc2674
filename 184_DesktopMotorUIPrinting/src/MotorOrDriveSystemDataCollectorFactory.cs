/*
 * Builds the data collector that gathers motor or drive-system report data for one device.
 * CreateDataCollector first checks that the device has an axis and the axis has a motor. If
 * UseNewDataCollector holds for that axis, it hands the work to the injected selector. Otherwise
 * it wraps a BaseDataCollector in a general-labels decorator and tries the drive-system path,
 * falling back to the motor path, which picks a collector from the geared, servo and
 * adapter-gearbox flags. Every service is stored at construction and passed unchanged into each
 * collector it builds, and FromResolver fills all of them from an instance provider.
 */
using Desktop.Common.UI.Printing.CollectorStrategies;
using Desktop.Common.UI.Printing.DataCollectors;
using Desktop.Common.UI.Printing.DataCollectors.Interfaces;
using Desktop.Common.UI.Printing.Helpers;
using Desktop.Motor.Infrastructure.Adapter.Interfaces;
using Desktop.Motor.Infrastructure.Factories.ServiceInputFactories;
using Desktop.Motor.UI.Backend.Helpers.interfaces;
using Desktop.Motor.UI.Printing.DataCollector;
using Desktop.Motor.UI.Printing.DataCollector.AdapterGeared.ServoMotor.AdapterSimoGear;
using Desktop.Motor.UI.Printing.DataCollector.DriveSystemData;
using Desktop.Motor.UI.Printing.DataCollector.Interfaces;
using Desktop.Motor.UI.Printing.FeatureToggle;
using Cyravex.Plugin;
using Siemens.Sizer.Logging.Interfaces;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.General.SS_GetConfiguration;
using Shared.Common.ApplicationServices.General.SS_GetImageId;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.GuardClauses;
using Shared.Common.Infrastructure.Globalization;
using Shared.Converter.ApplicationServices.FrequencyConverter.SS_GetFreqConvData4OrderList;
using Shared.Converter.DomainServices.Interfaces.Database;
using Shared.Motor.ApplicationServices.SS_GetAdapterGearedMotorDetails;
using Shared.Motor.ApplicationServices.SS_GetDriveSystemDataForOrderList;
using Shared.Motor.ApplicationServices.SS_GetDriveSystemDetails;
using Shared.Motor.ApplicationServices.SS_GetGearedMotorDetails;
using Shared.Motor.ApplicationServices.SS_GetMotorDetails;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainServices.Interfaces;
using Shared.Motor.DomainServices.Interfaces.Database;
using Shared.Motor.Infrastructure.Adapter.Interfaces;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Shared.Common.Infrastructure.Commons.InstanceProvider;
using System;

namespace Desktop.Motor.UI.Printing
{
    /// <summary>
    /// Holds no per-device state, so one instance can serve many CreateDataCollector calls; each
    /// call reads the axis and motor again from the project adapter.
    /// </summary>
    public class MotorOrDriveSystemDataCollectorFactory : IMotorOrDriveSystemDataCollectorFactory
    {
        #region Private Fields

        private readonly IServiceBase<GetMotorDetailsInput, GetMotorDetailsResult> _getMotorDetails;
        private readonly IServiceBase<GetGearedMotorDetailsInput, GetGearedMotorDetailsResult> _getGearedMotorDetails;
        private readonly IServiceBase<GetAdapterGearedMotorDetailsInput, GetAdapterGearedMotorDetailsResult> _getAdapterGearedMotorDetails;
        private readonly IServiceBase<GetDriveSystemDetailsInput, GetDriveSystemDetailsResult> _getDriveSystemDetails;
        private readonly IServiceBase<GetDriveSystemDataForOrderListInput, GetDriveSystemDataForOrderListResult> _getDriveSystemDataForOrderList;
        private readonly ISS_GetFreqConvData4OrderList _getFreqConvData4OrderList;
        private readonly IServiceBase<GetConfigurationInput, GetConfigurationResult> _getConfiguration;
        private readonly IReadOnlyProject _projectAdapter;
        private readonly IFormatHelper _formatHelper;
        private readonly ISS_GetImageId _getImageId;
        /// <summary>
        /// Takes a content factory and a resolution and returns the rendered bytes; it is forwarded
        /// to the base collector and to every collector part that renders images.
        /// </summary>
        private readonly Func<Func<Object>, double, byte[]> _renderToByteArrayFunc;
        private readonly IStatusCalculationService _statusCalculationService;
        private readonly ISizerGlobalization _sizerGlobalization;
        private readonly ISizerLogging _sizerLogging;
        private readonly IConverterDataProviderForDriveSystemFactory _converterDataProviderForDriveSystemFactory;
        /// <summary>
        /// Forwarded only to the three older motor collectors (adapter-geared, geared and
        /// non-geared); the composed and drive-system collectors do not receive it.
        /// </summary>
        private readonly bool _isArticleTextLoggingEnabled;
        private readonly IDBAdapterForFreqConv _dbAdapterForFreqConv;
        /// <summary>
        /// Consulted only when UseNewDataCollector is true for the device's axis.
        /// </summary>
        private readonly IPrintDataCollectorSelectorForNewDataCollector PrintDataCollectorSelectorForNewDataCollector;
        private readonly INonGearedArticleDescription _nonGearedArticleDescription;
        private readonly IGearedArticleDescription _GearedArticleDescription;
        private readonly IAdapterAndGearBoxArticleDescription _adapterAndGearBoxArticleDescription;
        private readonly IConfigurationResultsProviderFactory _configResultsProviderFactory;
        private readonly ILoadDataProviderForRotaryMotorsFactory _loadDataProviderFactory;
        private readonly IConfigInputBuilderFactory _configInputBuilderFactory;
        private readonly IAuxiliaryInterfacesFactory _auxiliaryInterfacesFactory;



        #endregion

        #region Private Properties

        /// <summary>
        /// Used only by the drive-system parts built in DriveSystemData.
        /// </summary>
        private IDriveSystemBrakingResistorFactory BrakingResistorFactory { get; }

        /// <summary>
        /// Used only by DriveSystemCatalogData.
        /// </summary>
        private ICatalogDataRowBuilder Builder { get; }

        /// <summary>
        /// Used only to decide whether the selected motor base type is treated as servo in
        /// SelectMotorSystemDataCollector.
        /// </summary>
        private IDBAdapterForMotors DbAdapterForMotors { get; }

        #endregion

        #region Construction
        /// <summary>
        /// Stores every dependency as given, with no null checks, so a missing service shows up
        /// only when a path that uses it runs; article-text logging is off unless the caller passes
        /// true.
        /// </summary>
        public MotorOrDriveSystemDataCollectorFactory(IServiceBase<GetMotorDetailsInput, GetMotorDetailsResult> getMotorDetails, IServiceBase<GetGearedMotorDetailsInput, GetGearedMotorDetailsResult> getGearedMotorDetails, IServiceBase<GetAdapterGearedMotorDetailsInput, GetAdapterGearedMotorDetailsResult> getAdapterGearedMotorDetails, IServiceBase<GetDriveSystemDetailsInput, GetDriveSystemDetailsResult> getDriveSystemDetails, IServiceBase<GetDriveSystemDataForOrderListInput, GetDriveSystemDataForOrderListResult> getDriveSystemDataForOrderList, ISS_GetFreqConvData4OrderList getFreqConvData4OrderList, IServiceBase<GetConfigurationInput, GetConfigurationResult> getConfiguration, IReadOnlyProject project, IFormatHelper formatHelper, ISS_GetImageId getImageId, Func<Func<Object>, double, byte[]> renderToByteArrayFunc, IStatusCalculationService statusCalculationService, ISizerGlobalization sizerGlobalization, ISizerLogging sizerLogging,IConverterDataProviderForDriveSystemFactory converterDataProviderForDriveSystemFactory, IDriveSystemBrakingResistorFactory brakingResistorFactory, IDBAdapterForMotors dbAdapterForMotors, IDBAdapterForFreqConv dbAdapterForFreqConv, IPrintDataCollectorSelectorForNewDataCollector printDataCollectorSelectorForNewDataCollector, ICatalogDataRowBuilder builder, INonGearedArticleDescription nonGearedArticleDescription, IGearedArticleDescription gearedArticleDescription, IAdapterAndGearBoxArticleDescription adapterAndGearBoxArticleDescription, IConfigurationResultsProviderFactory configResultsProviderFactory, ILoadDataProviderForRotaryMotorsFactory loadDataProviderFactory, IConfigInputBuilderFactory configInputBuilderFactory, IAuxiliaryInterfacesFactory auxiliaryInterfacesFactory, bool isArticleTextLoggingEnabled = false)
        {
            _getMotorDetails = getMotorDetails;
            _getGearedMotorDetails = getGearedMotorDetails;
            _getAdapterGearedMotorDetails = getAdapterGearedMotorDetails;
            _getDriveSystemDetails = getDriveSystemDetails;
            _getDriveSystemDataForOrderList = getDriveSystemDataForOrderList;
            _getFreqConvData4OrderList = getFreqConvData4OrderList;
            _getConfiguration = getConfiguration;
            _projectAdapter = project;
            _formatHelper = formatHelper;
            _getImageId = getImageId;
            _renderToByteArrayFunc = renderToByteArrayFunc; 
            _statusCalculationService = statusCalculationService;
            _sizerGlobalization = sizerGlobalization;
            _sizerLogging = sizerLogging;
            _converterDataProviderForDriveSystemFactory = converterDataProviderForDriveSystemFactory;
            BrakingResistorFactory = brakingResistorFactory;
            DbAdapterForMotors = dbAdapterForMotors;
            _dbAdapterForFreqConv = dbAdapterForFreqConv;
            PrintDataCollectorSelectorForNewDataCollector = printDataCollectorSelectorForNewDataCollector;
            _isArticleTextLoggingEnabled = isArticleTextLoggingEnabled;
            Builder = builder;
            _nonGearedArticleDescription = nonGearedArticleDescription;
            _GearedArticleDescription = gearedArticleDescription;
            _adapterAndGearBoxArticleDescription = adapterAndGearBoxArticleDescription;
            _configResultsProviderFactory = configResultsProviderFactory;
            _loadDataProviderFactory = loadDataProviderFactory;
            _configInputBuilderFactory=configInputBuilderFactory;
            _auxiliaryInterfacesFactory = auxiliaryInterfacesFactory;
        }


        /// <summary>
        /// Builds the factory from the services of the container that the print provider hands to the motor and
        /// drive-system report providers; the render function is the printing format helper's.
        /// </summary>
        public static MotorOrDriveSystemDataCollectorFactory FromResolver(IInstanceProvider resolver, IStatusCalculationService statusCalculationService, bool isArticleTextLoggingEnabled)
        {
            // This helper comes from a different IFormatHelper interface than the one passed as
            // formatHelper below. It is resolved once and captured by the render lambda, so every
            // render call from the built collectors goes through it.
            var renderHelper = resolver.Resolve<Desktop.Common.Infrastructure.Commons.Printing.Helpers.IFormatHelper>();
            return new MotorOrDriveSystemDataCollectorFactory(
                resolver.Resolve<IServiceBase<GetMotorDetailsInput, GetMotorDetailsResult>>(),
                resolver.Resolve<IServiceBase<GetGearedMotorDetailsInput, GetGearedMotorDetailsResult>>(),
                resolver.Resolve<IServiceBase<GetAdapterGearedMotorDetailsInput, GetAdapterGearedMotorDetailsResult>>(),
                resolver.Resolve<IServiceBase<GetDriveSystemDetailsInput, GetDriveSystemDetailsResult>>(),
                resolver.Resolve<IServiceBase<GetDriveSystemDataForOrderListInput, GetDriveSystemDataForOrderListResult>>(),
                resolver.Resolve<ISS_GetFreqConvData4OrderList>(),
                resolver.Resolve<IServiceBase<GetConfigurationInput, GetConfigurationResult>>(),
                resolver.Resolve<IReadOnlyProject>(),
                resolver.Resolve<IFormatHelper>(),
                resolver.Resolve<ISS_GetImageId>(),
                (content, resolution) => renderHelper.RenderToByteArray(content, resolution),
                statusCalculationService,
                resolver.Resolve<ISizerGlobalization>(),
                resolver.Resolve<ISizerLogging>(),
                resolver.Resolve<IConverterDataProviderForDriveSystemFactory>(),
                resolver.Resolve<IDriveSystemBrakingResistorFactory>(),
                resolver.Resolve<IDBAdapterForMotors>(),
                resolver.Resolve<IDBAdapterForFreqConv>(),
                resolver.Resolve<IPrintDataCollectorSelectorForNewDataCollector>(),
                resolver.Resolve<ICatalogDataRowBuilder>(),
                resolver.Resolve<INonGearedArticleDescription>(),
                resolver.Resolve<IGearedArticleDescription>(),
                resolver.Resolve<IAdapterAndGearBoxArticleDescription>(),
                resolver.Resolve<IConfigurationResultsProviderFactory>(),
                resolver.Resolve<ILoadDataProviderForRotaryMotorsFactory>(),
                resolver.Resolve<IConfigInputBuilderFactory>(),
                resolver.Resolve<IAuxiliaryInterfacesFactory>(),
                isArticleTextLoggingEnabled);
        }

        #endregion

        #region Public Methods
        /// <summary>
        /// Returns the collector together with a logging flag. On the new-collector path the flag
        /// is always true; otherwise it is the motor's
        /// IsMotorOrDriveSystemSelectedAndAvailableInDatabase result, computed before any collector
        /// is chosen.
        /// </summary>
        public (IBaseDataCollector dataCollector, bool loggingEnabled) CreateDataCollector(IReadOnlyDevice device)
        {
            IBaseDataCollector systemDataCollector = null;
            // Must run first: the axis and motor it returns feed every later step, and
            // Precondition.IsNotNull checks device, project, axis and motor in that order.
            var (axisAdapter,motorAdapter) = CheckPrecondition(device);
            var loggingEnabled=motorAdapter.IsMotorOrDriveSystemSelectedAndAvailableInDatabase();
            var serviceInput = new ServiceInputReaderFromAdapter(axisAdapter,motorAdapter);
            // A null BrakeRequired falls back to the enum default, so only an explicit Yes counts
            // as requiring a brake.
            var hasBrakeRequired = serviceInput.ReadDimensioningSpecifications().BrakeRequired.GetValueOrDefault() == BrakeRequired.Yes;

            // The new-collector path returns here, so the decorator and base collector below are
            // built only for the older paths.
            if (UseNewDataCollector(axisAdapter))
            {
                return (PrintDataCollectorSelectorForNewDataCollector.CreateDataCollectorToUseForNewDataCollector(axisAdapter, device, hasBrakeRequired), true);
            }

            // The decorated base collector is shared by the composed collectors below; the older
            // standalone motor collectors do not take it and build their own pieces from the
            // services.
            var baseDataCollector = new MotorOrDriveSystemGeneralLabelsDecorator(_formatHelper,
                                        new BaseDataCollector(_statusCalculationService,
                                        _formatHelper,
                                        _renderToByteArrayFunc,
                                        _sizerLogging), axisAdapter?.GetMotor());

            // systemDataCollector is still null here. The drive-system selector hands that null
            // back for an axis that is not a drive-system axis, so the ?? falls through to the
            // motor selector. A drive-system axis therefore never reaches the motor checks.
            systemDataCollector = SelectDriveSystemSystemDataCollector(device, axisAdapter, systemDataCollector, baseDataCollector) ?? SelectMotorSystemDataCollector(device, systemDataCollector, motorAdapter, _projectAdapter, axisAdapter, baseDataCollector);

            return (systemDataCollector, loggingEnabled);
        }

        /// <summary>
        /// Returns the axis found for the device's id and that axis's motor, both checked with
        /// Precondition.IsNotNull.
        /// </summary>
        private (IReadOnlyAxis, IReadOnlyMotor) CheckPrecondition(IReadOnlyDevice device)
        {
            Precondition.IsNotNull(device, nameof(device));
            Precondition.IsNotNull(_projectAdapter, nameof(_projectAdapter));
            var axisAdapter = _projectAdapter.GetAxisByDevice(device?.Id);
            Precondition.IsNotNull(axisAdapter, nameof(axisAdapter));
            var motorAdapter = axisAdapter.GetMotor();
            Precondition.IsNotNull(motorAdapter, nameof(motorAdapter));
            return (axisAdapter, motorAdapter);
        }

        /// <summary>
        /// Picks the motor collector from three flags. Geared and servo gives a composed collector
        /// whose parts depend on the adapter-gearbox flag. Geared adapter without servo gives
        /// AdapterGearedMotorDataCollector. Any other geared motor gives GearMotorDataCollector. A
        /// non-geared motor gives MotorDataCollector. The incoming systemDataCollector is only ever
        /// replaced or bypassed, never used.
        /// </summary>
        private IBaseDataCollector SelectMotorSystemDataCollector(IReadOnlyDevice device, IBaseDataCollector systemDataCollector,
            IReadOnlyMotor motorAdapter, IReadOnlyProject projectAdapter, IReadOnlyAxis axisAdapter, IBaseDataCollector baseDataCollector)
        {
            var isGeared = motorAdapter?.IsGearedMotor() == true;
            // Recomputes the same brake flag as CreateDataCollector, with the same rule that only
            // an explicit Yes counts; it is passed only to the three standalone collectors.
            var brakeRequired = new ServiceInputReaderFromAdapter(axisAdapter, motorAdapter).ReadDimensioningSpecifications().BrakeRequired.GetValueOrDefault() == BrakeRequired.Yes;
            // The servo flag comes from the motor database for the selected base type id; a null
            // id is passed through as is, and only an explicit true result counts.
            var isServo = motorAdapter!=null && DbAdapterForMotors.GetMotorIsTreatedAsServo(motorAdapter.GetSelectedBaseTypeDataId()?.MotorBaseTypeId) == true;
            // Read from the portfolio's gearbox settings, not from the motor, so it can be true
            // for a non-geared motor; it matters only in combination with isGeared.
            var isAdapterMotor =axisAdapter.GetPortfolioSettings().GetGearBoxForPortfolio().MotorTypeIsAdapterGearBoxMotor;
            if (isGeared && isServo)
            {
                // The adapter branch fetches details through the adapter-geared service and
                // describes articles with both the non-geared and the adapter/gearbox
                // descriptions. The other branch uses the SimoGear-namespace parts with the geared
                // service and the geared description. In both branches the
                // mains-motor-at-converter slot gets an empty catalog part.
                if (isAdapterMotor) 
                    systemDataCollector = new MotorOrDriveSystemDataCollector(baseDataCollector, new GearedMotorReportHeadData(_configResultsProviderFactory, _nonGearedArticleDescription,
                            _adapterAndGearBoxArticleDescription, _sizerGlobalization, _renderToByteArrayFunc, device, _getImageId, _getAdapterGearedMotorDetails, _loadDataProviderFactory, _formatHelper, _sizerLogging, axisAdapter,_configInputBuilderFactory,_auxiliaryInterfacesFactory), new GearedMotorCatalogData(_configResultsProviderFactory, _getAdapterGearedMotorDetails, _loadDataProviderFactory, _formatHelper , _sizerLogging, axisAdapter,_configInputBuilderFactory, _auxiliaryInterfacesFactory), 
                        new GearedMotorConfigurationData(_configResultsProviderFactory, _getConfiguration, projectAdapter,_getAdapterGearedMotorDetails,_loadDataProviderFactory,_formatHelper,_sizerLogging,axisAdapter,_configInputBuilderFactory, _auxiliaryInterfacesFactory), 

                        new GearedMotorDimensioningData(_configResultsProviderFactory, _getAdapterGearedMotorDetails,_loadDataProviderFactory,_formatHelper,_sizerLogging,axisAdapter,_renderToByteArrayFunc,_configInputBuilderFactory,_auxiliaryInterfacesFactory),new EmptyMainsMotorAtConverterCatalogData());


                else
                    systemDataCollector = new MotorOrDriveSystemDataCollector(baseDataCollector, new Desktop.Motor.UI.Printing.DataCollector.GearedData.SynchronMotor.SimoGear.GearedMotorReportHeadData(_GearedArticleDescription,
                        _sizerGlobalization, _renderToByteArrayFunc, device, _getImageId, _getGearedMotorDetails, _configResultsProviderFactory, _loadDataProviderFactory, _formatHelper, _sizerLogging, axisAdapter,_configInputBuilderFactory,_auxiliaryInterfacesFactory), new Desktop.Motor.UI.Printing.DataCollector.GearedData.SynchronMotor.SimoGear.GearedMotorCatalogData(_getGearedMotorDetails,_configResultsProviderFactory,_loadDataProviderFactory,_formatHelper,_sizerLogging,axisAdapter,_configInputBuilderFactory, _auxiliaryInterfacesFactory), new Desktop.Motor.UI.Printing.DataCollector.GearedData.SynchronMotor.SimoGear.GearedMotorConfigurationData(_getConfiguration, projectAdapter,_getGearedMotorDetails,_configResultsProviderFactory,_loadDataProviderFactory,_formatHelper,_sizerLogging,axisAdapter,_configInputBuilderFactory, _auxiliaryInterfacesFactory), new Desktop.Motor.UI.Printing.DataCollector.GearedData.SynchronMotor.SimoGear.GearedMotorDimensioningData(_getGearedMotorDetails,_configResultsProviderFactory,_loadDataProviderFactory,_formatHelper,_sizerLogging,axisAdapter,_renderToByteArrayFunc,_configInputBuilderFactory,_auxiliaryInterfacesFactory),new EmptyMainsMotorAtConverterCatalogData());
            }
            else
            {
                // Checked before the plain geared case because every adapter-geared motor also
                // satisfies isGeared; swapping the two checks would send it to
                // GearMotorDataCollector.
                if (isGeared && isAdapterMotor)
                {
                    return new AdapterGearedMotorDataCollector(_statusCalculationService, _projectAdapter, _getAdapterGearedMotorDetails, _formatHelper, _getConfiguration, _getImageId, _sizerGlobalization, _renderToByteArrayFunc, _sizerLogging, _converterDataProviderForDriveSystemFactory, _adapterAndGearBoxArticleDescription, _nonGearedArticleDescription, _configResultsProviderFactory,_loadDataProviderFactory,_configInputBuilderFactory,_auxiliaryInterfacesFactory,brakeRequired, isArticleTextLoggingEnabled: _isArticleTextLoggingEnabled);
                }

                if (isGeared)
                {
                    return new GearMotorDataCollector(_statusCalculationService, _projectAdapter, _getGearedMotorDetails, _formatHelper, _getConfiguration, _getImageId, _sizerGlobalization, _renderToByteArrayFunc, _sizerLogging, _converterDataProviderForDriveSystemFactory, _GearedArticleDescription, _configResultsProviderFactory,_loadDataProviderFactory,_configInputBuilderFactory,_auxiliaryInterfacesFactory,brakeRequired, isArticleTextLoggingEnabled: _isArticleTextLoggingEnabled);
                }
                else
                    systemDataCollector = new MotorDataCollector(_statusCalculationService, _projectAdapter, _getMotorDetails, _formatHelper, _getConfiguration, _getImageId, _sizerGlobalization, _renderToByteArrayFunc, _sizerLogging, _converterDataProviderForDriveSystemFactory, _nonGearedArticleDescription, _configResultsProviderFactory, _loadDataProviderFactory, _configInputBuilderFactory, _auxiliaryInterfacesFactory, brakeRequired, isArticleTextLoggingEnabled: _isArticleTextLoggingEnabled);
            }

            return systemDataCollector;
        }

        /// <summary>
        /// Returns the incoming systemDataCollector unchanged when the axis is not a drive-system
        /// axis; the caller relies on that value being null for its ?? fallback.
        /// </summary>
        private IBaseDataCollector SelectDriveSystemSystemDataCollector(IReadOnlyDevice device, IReadOnlyAxis axisAdapter,
          IBaseDataCollector systemDataCollector, IBaseDataCollector baseDataCollector)
        {
            if (axisAdapter.IsAxis4DriveSystem())
            {
                var (reportHeadData, catalogData, dimensioningData, configurationData) = DriveSystemData(axisAdapter, device);
                // The collector takes configuration before dimensioning, which is the reverse of
                // the order DriveSystemData returns them; the tuple is deconstructed by position,
                // so keep both orders in step when changing either one.
                systemDataCollector = new MotorOrDriveSystemDataCollector(baseDataCollector, reportHeadData, catalogData, configurationData, dimensioningData, new EmptyMainsMotorAtConverterCatalogData());
            }

            return systemDataCollector;
        }
        /// <summary>
        /// Builds the four drive-system report parts, all bound to the same axis and the same
        /// shared services; only the report head also receives the order-list, frequency-converter
        /// database, image-id and globalization services.
        /// </summary>
        private (IReportHeadData reportHeadData, ICatalogData catalogData, IDimensioningData dimensioningData, IConfigurationData configurationData) DriveSystemData(IReadOnlyAxis axisAdapter, IReadOnlyDevice device)
        {
            var catalogData = new DriveSystemCatalogData(_getDriveSystemDetails, _converterDataProviderForDriveSystemFactory, BrakingResistorFactory, _configResultsProviderFactory, _loadDataProviderFactory, Builder, _formatHelper, _sizerLogging, axisAdapter ,_configInputBuilderFactory, _auxiliaryInterfacesFactory);
            var dimensioningData = new DriveSystemDimensioningData(_getDriveSystemDetails, _converterDataProviderForDriveSystemFactory, BrakingResistorFactory, _configResultsProviderFactory, _loadDataProviderFactory, _auxiliaryInterfacesFactory.AxisDataForMotorFactory, _renderToByteArrayFunc, _formatHelper, _sizerLogging, axisAdapter, device, _configInputBuilderFactory);
            var configurationData = new DriveSystemConfigurationData(_getDriveSystemDetails, BrakingResistorFactory, _converterDataProviderForDriveSystemFactory, _configResultsProviderFactory, _loadDataProviderFactory, _auxiliaryInterfacesFactory.AxisDataForMotorFactory, _formatHelper, _sizerLogging, axisAdapter, _getConfiguration, _configInputBuilderFactory);
            return (new DriveSystemReportHeadData(_getDriveSystemDetails,
                        _converterDataProviderForDriveSystemFactory, BrakingResistorFactory,
                        _configResultsProviderFactory, _loadDataProviderFactory, _auxiliaryInterfacesFactory.AxisDataForMotorFactory, _formatHelper, _sizerLogging, axisAdapter, _renderToByteArrayFunc, device,
                        _getDriveSystemDataForOrderList, _getFreqConvData4OrderList, _dbAdapterForFreqConv, _getImageId, _sizerGlobalization, _configInputBuilderFactory),
                        catalogData,
                        dimensioningData,
                        configurationData);
        }

        /// <summary>
        /// True for a planetary direct gearbox motor, for a linear-motor axis, or for a
        /// servo-treated motor whose portfolio says non-geared; a null axis gives false. For
        /// example, a servo-treated geared motor gives false here and goes through the composed
        /// geared-servo branch instead.
        /// </summary>
        public static bool UseNewDataCollector(IReadOnlyAxis axis)
        {
            // The servo flag here comes from the portfolio's motor solution, not from the motor
            // database used in SelectMotorSystemDataCollector, so the two checks can disagree for
            // the same axis.
            var isTreatedAsServo = axis != null && axis.GetPortfolioSettings()
                .GetMotorSolution().IsTreatedAsServo();
            return (axis?.GetPortfolioSettings().GetGearBoxForPortfolio().MotorTypeIsPlanetaryDirectGearBoxMotor == true||
                axis?.IsAxis4LinearMotor() == true||
                 (isTreatedAsServo && axis?.GetPortfolioSettings().GetGearBoxForPortfolio().MotorTypeIsNonGearedMotor == true));
        }

        /// <summary>
        /// Covers every case of UseNewDataCollector and adds a geared motor whose portfolio motor
        /// solution is treated as servo, which is the case handled by the composed collectors in
        /// SelectMotorSystemDataCollector; a null axis gives false.
        /// </summary>
        public static bool UseNewTemplate(IReadOnlyAxis axis)
        {
            var isTreatedAsServo = axis != null && axis.GetPortfolioSettings()
                .GetMotorSolution().IsTreatedAsServo();
            return (axis?.GetPortfolioSettings().GetGearBoxForPortfolio().MotorTypeIsPlanetaryDirectGearBoxMotor == true ||
                (axis?.GetMotor()?.IsGearedMotor() == true &&
                 isTreatedAsServo) ||
                axis?.IsAxis4LinearMotor() == true ||
                 (isTreatedAsServo && axis?.GetPortfolioSettings().GetGearBoxForPortfolio().MotorTypeIsNonGearedMotor == true));
        }
        #endregion
    }

}
