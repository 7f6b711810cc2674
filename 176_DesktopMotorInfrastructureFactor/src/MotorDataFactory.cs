/*
 * Builds per-axis motor data objects for several consumers: converter dimensioning, line module
 * combinations, motor print, load distribution, axis-level motor data and configuration input
 * builders. Each entry point looks the axis up in the read-only project by id and picks a builder
 * by motor kind: alien, linear or rotary. Each builder reads the selected motor, order numbers,
 * dimensioning specs and portfolio settings from the axis. It passes them, with the injected
 * database adapters and providers, into a new data object. The factory keeps no mutable state of
 * its own, so every call builds its result fresh from the current project.
 */
using System;
using System.Collections.Generic;
using Desktop.Motor.Infrastructure.Factories.ServiceInputFactories;
using Shared.Axis.DomainServices.Interfaces;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Axis.Infrastructure.Factories;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Commons.UpdateArticle;
using Shared.Common.DomainServices.Interfaces;
using Shared.Common.DomainServices.Interfaces.Database;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Common.Infrastructure.Globalization;
using Shared.Converter.DomainServices.Interfaces.Common;
using Shared.Converter.DomainServices.Interfaces.LineModule.Combi;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using Shared.Load.DomainModel;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.AlienMotor.Data;
using Shared.Motor.DomainModel.Curves;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainModel.LinearMotor;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainServices.AlienMotor;
using Shared.Motor.DomainServices.AlienMotor.MotorCalculations;
using Shared.Motor.DomainServices.EnvironmentalAdjustments;
using Shared.Motor.DomainServices.GearBoxCalculations;
using Shared.Motor.DomainServices.Interfaces;
using Shared.Motor.DomainServices.Interfaces.Database;
using Shared.Motor.DomainServices.IMotorDomainServicesImplementation;
using Shared.Motor.DomainServices.LoadCalculations;
using Shared.Motor.DomainServices.LoadCalculations.Loads4Dimensioning.LinearMotor;
using Shared.Motor.DomainServices.LoadCalculations.Loads4Dimensioning.RotaryMotor;
using Shared.Motor.DomainServices.MotorVoltage;
using Shared.Motor.DomainServices.UpdateArticles;
using Shared.Motor.Infrastructure.Adapter.Interfaces;
using Shared.Motor.Infrastructure.Adapter.Interfaces.Alien;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using IConfigInputBuilderFactory = Shared.Motor.Infrastructure.Interfaces.Factories.IConfigInputBuilderFactory;
using IConfigurationResultsProviderFactory = Shared.Motor.Infrastructure.Interfaces.Factories.IConfigurationResultsProviderFactory;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.Motor.Infrastructure.Factories
{
    /// <summary>
    /// One object serves five factory interfaces, so the same instance can stand behind each of
    /// them. Every dependency is set once in the constructor and never reassigned.
    /// </summary>
    public class MotorDataFactory : IMotorData4ConverterDimensioningFactory, IMotorDataForLineModuleFactory,
        IMotorDataProviderForAxisFactory, IMotorDataForMotorPrintFactory, IMotorDataForLoadDistributionFactory
    {
        /// <summary>
        /// The project is the source of every axis lookup. Protected, so derived factories can read
        /// axes the same way.
        /// </summary>
        protected readonly IReadOnlyProject _project;
        private readonly IDBAdapterForMotors _dbAdapterForMotors;
        private readonly IDBAdapterForLinearMotors _dbAdapterForLinearMotors;
        private readonly IDBAdapterForMotorSeries _dbAdapterForMotorSeries;

        private IDeraterFactoryProvider DeraterFactoryProvider { get; }
        private ISizerGlobalization Globalization { get; }
        private IMotorCurveDataProvider MotorCurveDataProvider { get; }
        private IRatedPointProvider RatedPointProvider { get; }
        private ISystemicDataAtGearboxProvider SystemicDataAtGearboxProvider { get; }
        private IConfigInputBuilderFactory ConfigInputBuilderFactory { get; }
        private ILoadDataProviderForLinearMotorsFactory LinearLoadDataProviderFactory { get; }
        private ILoadDataProviderForRotaryMotorsFactory RotaryLoadDataProviderFactory { get; }
        private IConverterDataProviderFactory ConverterDataProviderFactory { get; }
        private IAxisDataForMotorFactory AxisDataForMotorFactory { get; }
        private IConfigurationResultsProviderFactory ConfigResultsProviderFactory { get; }
        private IMotorVoltageDeterminator MotorVoltageDeterminator { get; }
        private IAlienMotorSafetyEncoderChecksFactory AlienMotorSafetyEncoderChecksFactory { get; }

        /// <summary>
        /// Only stores the dependencies, with no null checks. A missing dependency therefore fails
        /// only when a method that uses it runs.
        /// </summary>
        public MotorDataFactory(
            IReadOnlyProject project,
            IDBAdapterForMotors dbAdapterForMotors,
            IDBAdapterForLinearMotors dbAdapterForLinearMotors,
            IDBAdapterForMotorSeries dbAdapterForMotorSeries,
            IMotorCurveDataProvider motorCurveDataProvider,
            IDeraterFactoryProvider deraterFactoryProvider,
            IRatedPointProvider ratedPointProvider,
            ISystemicDataAtGearboxProvider systemicDataAtGearboxProvider,
            IConfigInputBuilderFactory configInputBuilderFactory,
            ILoadDataProviderForLinearMotorsFactory linearLoadDataProviderFactory,
            ILoadDataProviderForRotaryMotorsFactory rotaryLoadDataProviderFactory,
            ISizerGlobalization globalization,
            IConverterDataProviderFactory converterDataProviderFactory,
            IAxisDataForMotorFactory axisDataForMotorFactory,
            IConfigurationResultsProviderFactory configResultsProviderFactory,
            IMotorVoltageDeterminator motorVoltageDeterminator,
            IAlienMotorSafetyEncoderChecksFactory alienMotorSafetyEncoderChecksFactory)
        {
            _project = project;
            _dbAdapterForMotors = dbAdapterForMotors;
            _dbAdapterForLinearMotors = dbAdapterForLinearMotors;
            _dbAdapterForMotorSeries = dbAdapterForMotorSeries;
            MotorCurveDataProvider = motorCurveDataProvider;
            DeraterFactoryProvider = deraterFactoryProvider;
            RatedPointProvider = ratedPointProvider;
            SystemicDataAtGearboxProvider = systemicDataAtGearboxProvider;
            ConfigInputBuilderFactory = configInputBuilderFactory;
            Globalization = globalization;
            LinearLoadDataProviderFactory = linearLoadDataProviderFactory;
            RotaryLoadDataProviderFactory = rotaryLoadDataProviderFactory;
            ConverterDataProviderFactory = converterDataProviderFactory;
            AxisDataForMotorFactory = axisDataForMotorFactory;
            ConfigResultsProviderFactory = configResultsProviderFactory;
            MotorVoltageDeterminator = motorVoltageDeterminator;
            AlienMotorSafetyEncoderChecksFactory = alienMotorSafetyEncoderChecksFactory;
        }

        /// <summary>
        /// Returns null for an unknown axis id. Alien is tested before linear, so an axis that
        /// satisfies both checks is treated as alien here. Otherwise a non-linear axis falls
        /// through to rotary data.
        /// </summary>
        public IMotorData4ConverterDimensioning GetMotorData4ConverterDimensioning(
            string axisId)
        {
            var axis = _project.GetAxis(axisId);
            if (axis == null)
            {
                return null;
            }

            return axis.IsAxisWithAlienMotor()
                ? GetAlienMotorData(axis)
                : axis.IsAxis4LinearMotor()
                    ? GetLinearMotorData(axis)
                    : GetRotaryMotorData(axis);
        }

        /// <summary>
        /// Same lookup and dispatch as GetMotorData4ConverterDimensioning. The three data types are
        /// all returned through this interface, so each of them has to implement
        /// IMotorDataForLineModuleCombi.
        /// </summary>
        public IMotorDataForLineModuleCombi GetMotorDataForLineModuleCombi(string axisId)
        {
            var axis = _project.GetAxis(axisId);
            if (axis == null)
            {
                return null;
            }

            return axis.IsAxisWithAlienMotor()
                ? GetAlienMotorData(axis)
                : axis.IsAxis4LinearMotor()
                    ? GetLinearMotorData(axis)
                    : GetRotaryMotorData(axis);
        }

        /// <summary>
        /// Builds the configuration input used to create updateable articles, one shape per device
        /// type. A null or empty id, an unknown axis and DeviceType.None all yield null. Only an
        /// enum value not listed below throws.
        /// </summary>
        public ICreateUpdateableArticleInput GetConfigInputBuilder(string axisId, IEnumerable<IConfigInputFromController> userInput)
        {
            if (string.IsNullOrEmpty(axisId))
            {
                return null;
            }

            var axis = _project.GetAxis(axisId);
            if (axis == null)
            {
                return null;
            }

            // Each builder below gets the culture current at call time, so changing the UI culture
            // between calls changes what a later call produces.
            switch (axis.DeviceType())
            {
                // A drive train combines two builders: one for the motor and one for the adapter
                // gearbox.
                case DeviceType.DriveTrain:
                    return new CreateUpdateableArticleInputForDriveTrain(
                        ConfigInputBuilderFactory.CreateForMotor(axis.Id, userInput, Globalization.GetCurrentCulture()),
                        ConfigInputBuilderFactory.CreateForAdapterGearbox(axis.Id, userInput,
                            Globalization.GetCurrentCulture()));
                // A drive system pairs the motor builder with a drive system builder, which is
                // given an empty string as its second argument. When the motor reports no inverter
                // mounting, the enum's default value is used.
                case DeviceType.DriveSystem:
                    return new CreateUpdateableArticleInputForDriveSystem(
                        ConfigInputBuilderFactory.CreateForMotor(axis.Id, userInput, Globalization.GetCurrentCulture()),
                        ConfigInputBuilderFactory.CreateForDriveSystem(axis.Id, string.Empty, userInput,
                            Globalization
                                .GetCurrentCulture()),
                        axis.GetMotor().GetInverterMounting() ?? default);
                // A geared motor uses a single geared-motor builder wrapped as plain motor input.
                case DeviceType.GearedMotor:
                    return new CreateUpdateableArticleInputForMotor(
                        ConfigInputBuilderFactory.CreateForGearedMotor(axis.Id, userInput,
                            Globalization.GetCurrentCulture()));
                // A plain motor splits on linear versus rotary. Only the linear builder receives
                // the linear dimensioning specs, which are null when the axis has no motor.
                case DeviceType.Motor:
                    return axis.IsAxis4LinearMotor()
                        ? new CreateUpdateableArticleInputForMotor(ConfigInputBuilderFactory.CreateForLinearMotor(axis.Id,
                            axis?.GetMotor()?.GetLinearMotorDimSpecs(), userInput, Globalization.GetCurrentCulture()))
                        : new CreateUpdateableArticleInputForMotor(ConfigInputBuilderFactory.CreateForMotor(axis.Id,
                            userInput, Globalization.GetCurrentCulture()));
                case DeviceType.None:
                    return null;
                default:
                    // Reached only for a DeviceType value not handled above. It is reported as an
                    // out-of-range argument named readOnlyAxis.
                    throw new ArgumentOutOfRangeException("readOnlyAxis", "Axis contains an unknown deviceType.");
            }
        }

        /// <summary>
        /// Explicit interface implementation, so it is callable only through
        /// IMotorDataForMotorPrintFactory. It uses the same alien, linear, rotary dispatch order as
        /// the other data getters.
        /// </summary>
        IMotorDataForMotorPrint IMotorDataForMotorPrintFactory.GetMotorData(string axisId)
        {
            var axis = _project?.GetAxis(axisId);
            return axis.IsAxisWithAlienMotor()
                ? GetAlienMotorData(axis)
                : axis.IsAxis4LinearMotor()
                    ? GetLinearMotorData(axis)
                    : GetRotaryMotorData(axis);
        }

        /// <summary>
        /// Returns null for an unknown axis. Unlike the data getters above, linear is tested before
        /// alien here, so an axis matching both gets the linear provider.
        /// </summary>
        public IMotorDataProviderForAxis Create(string axisId)
        {
            var axis = _project.GetAxis(axisId);
            if (axis == null)
            {
                return null;
            }

            return axis.IsAxis4LinearMotor()
                ? CreateLinear(axis)
                : axis.IsAxisWithAlienMotor()
                    ? CreateAlien(axis)
                    : CreateRotary(axis);
        }

        /// <summary>
        /// Load distribution data exists only for rotary motors. Unknown axes, alien motors and
        /// linear motors all return null before any reading happens.
        /// </summary>
        public IMotorDataForLoadDistribution GetMotorDataForLoadDistribution(string axisId)
        {
            var axis = _project?.GetAxis(axisId);
            if (axis == null)
            {
                return null;
            }

            if (axis.IsAxisWithAlienMotor())
            {
                return null;
            }

            if (axis.IsAxis4LinearMotor())
            {
                return null;
            }

            var motor = axis.GetMotor();
            // The reader pulls dimensioning specifications from the axis and its motor. Here only
            // the geared specs are used.
            var serviceInputReader = new ServiceInputReaderFromAdapter(axis, motor);
            // Null when the axis has no motor or no base type is selected. It is still passed on
            // to MotorDataForLoadDistribution.
            var selectedProduct = motor?.GetSelectedBaseTypeDataId();
            var geared = serviceInputReader.ReadGearedDimensioningSpecifications();
            var selectionSettings = axis.GetPortfolioSettings().GetMotorPortfolioSelectionSettings();
            return new MotorDataForLoadDistribution(_dbAdapterForMotors, selectedProduct, selectionSettings, geared);
        }

        /// <summary>
        /// Static, because it needs none of the injected dependencies; everything comes from the
        /// alien motor on the axis. Returns null when the axis has no alien motor.
        /// </summary>
        internal static IMotorDataProviderForAxis CreateAlien(IReadOnlyAxis axis)
        {
            var alienMotor = axis.GetAlienMotor();
            if (alienMotor == null)
            {
                return null;
            }

            // True only when an article has been assigned to the alien motor.
            var isArticleSet = alienMotor?.GetArticle() != null;
            var productData = AlienServiceInputFactory.GetProductData(alienMotor);
            var seriesId = AlienMotorData.GetAlienMotorSeriesId(alienMotor.GetIsSiemens());
            // Null when the attribute is absent; the provider receives the missing power as
            // null.
            var ratedPower =
                alienMotor.GetAttributeValue(AlienMotorAttributeId.RatedPower)?.DomainValue;
            return new AlienMotorDataProviderForAxis(isArticleSet, productData, seriesId, ratedPower);
        }

        /// <summary>
        /// Returns null when the axis has no motor. The converter data provider is looked up by the
        /// same axis id, so the motor provider sees the converter chosen for this axis.
        /// </summary>
        internal IMotorDataProviderForAxis CreateLinear(IReadOnlyAxis axis)
        {
            var motor = axis.GetMotor();
            if (motor == null)
            {
                return null;
            }

            var converterDataProvider = ConverterDataProviderFactory.GetConverterDataProvider(axis.Id);
            var motorId = motor.GetSelectedLinearBaseTypeDataId();
            // Null when the motor has no order numbers for its configuration.
            var orderNumber = motor.GetOrderNumbersForConfiguration()?.PrimaryOrderNumber;
            var linearMotorSpec = motor.GetLinearMotorDimSpecs();
            var freqConvSeriesId = axis.GetSelectedFreqConvSeriesId();
            return new LinearMotorDataProviderForAxis(_dbAdapterForLinearMotors, converterDataProvider, orderNumber, linearMotorSpec,
                motorId, freqConvSeriesId);
        }

        /// <summary>
        /// Returns null when the axis has no motor. Specs and portfolio settings come from a reader
        /// over the axis and its motor, while order number, base type and connection come from the
        /// motor directly.
        /// </summary>
        internal IMotorDataProviderForAxis CreateRotary(IReadOnlyAxis axis)
        {
            var motor = axis.GetMotor();
            if (motor == null)
            {
                return null;
            }

            var serviceInputReader = new ServiceInputReaderFromAdapter(axis, axis.GetMotor());
            var converterDataProvider = ConverterDataProviderFactory.GetConverterDataProvider(axis.Id);
            var motorSpec = serviceInputReader.ReadDimensioningSpecifications();
            var portfolioSettings = serviceInputReader.ReadMotorPortfolioSettings();
            var orderNumber = motor.GetOrderNumbersForConfiguration()?.PrimaryOrderNumber;
            var motorId = motor.GetSelectedBaseTypeDataId();
            // A motor that reports no connection type is treated as delta-connected.
            var connection = motor.GetConnectionType() ?? Connection.Delta;
            // 400 V 3 AC 50 Hz is the fallback supply system, matching the rotary motor data path.
            var standardSupplySystem = axis.GetPortfolioSettings()?.GetStandardSupplySystem() ?? StandardSupplySystem.StdSupplySystem__400V_3AC_50Hz;

            // Only the base type id is passed, and it is null when no base type is selected.
            return new MotorDataProviderForAxis(_dbAdapterForMotors, converterDataProvider, orderNumber, motorSpec,
                portfolioSettings, motorId?.MotorBaseTypeId, connection, MotorVoltageDeterminator, standardSupplySystem);
        }

        /// <summary>
        /// Both optional arguments let callers override what is read from the axis. A null
        /// loadDistribution falls back to the axis's own settings. A null rampUpCalculator is
        /// passed to MotorData as null.
        /// </summary>
        internal MotorData GetRotaryMotorData(IReadOnlyAxis readOnlyAxis,
            LoadDistribution loadDistribution = null, IRampUpPowerCalculator? rampUpCalculator = null)
        {
            var selectedMotor = readOnlyAxis?.GetMotor();
            var selectedProduct = selectedMotor?.GetSelectedBaseTypeDataId();
            var orderNumber = selectedMotor?.GetOrderNumbersForConfiguration()?.PrimaryOrderNumber;
            // The caller's load distribution takes precedence; the axis settings are consulted
            // only when none is given.
            if (loadDistribution == null)
            {
                loadDistribution = readOnlyAxis?.GetLoadDistributionSettings().GetLoadDistribution();
            }
            // The load data provider is bound to this axis id and the chosen load distribution, so
            // both must refer to the same axis.
            var loadDataProvider = RotaryLoadDataProviderFactory.Create(readOnlyAxis?.Id, loadDistribution);
            var serviceInputReader =new ServiceInputReaderFromAdapter(readOnlyAxis, selectedMotor);

            var geared = serviceInputReader.ReadGearedDimensioningSpecifications();
            GearedSpecificDimSpecs gearedSpecificDimSpecs = null;

            // Geared-specific specs are passed only when the selected motor is a geared motor. For
            // any other motor they stay null even if the reader returned geared specifications.
            if (selectedMotor != null && selectedMotor.IsGearedMotor())
            {
                gearedSpecificDimSpecs = geared?.GearedSpecificDimSpecs;
            }

            var selectionSettings
                = readOnlyAxis?.GetPortfolioSettings().GetMotorPortfolioSelectionSettings();

            // 400 V 3 AC 50 Hz is the fallback when the portfolio settings give no standard supply system.
            var standardSupplySystem = readOnlyAxis?.GetPortfolioSettings().GetStandardSupplySystem() ?? StandardSupplySystem.StdSupplySystem__400V_3AC_50Hz;
            // Axis data and config consequences are created per call, so the returned MotorData
            // reflects the axis state at this moment.
            var axisDataForMotor = AxisDataForMotorFactory.GetAxisDataForMotor(readOnlyAxis?.Id);
            var configConsequenceProvider = CreateConfigConsequenceProvider(readOnlyAxis);

            return new MotorData(_dbAdapterForMotors, _dbAdapterForMotorSeries, selectedProduct, geared?.MotorDimSpecs, gearedSpecificDimSpecs,
                orderNumber, selectionSettings, standardSupplySystem, loadDataProvider, MotorCurveDataProvider,
                DeraterFactoryProvider, RatedPointProvider, SystemicDataAtGearboxProvider, axisDataForMotor, rampUpCalculator, configConsequenceProvider);
        }

        /// <summary>
        /// The loadDistribution argument goes to the load data provider unchanged, including null.
        /// There is no fallback to the axis settings as in GetRotaryMotorData.
        /// </summary>
        internal LinearMotorData GetLinearMotorData(IReadOnlyAxis readOnlyAxis, LoadDistribution loadDistribution = null)
        {
            var selectedMotor = readOnlyAxis?.GetMotor();
            var selectedProduct = selectedMotor?.GetSelectedLinearBaseTypeDataId();
            // The whole order number set is kept, and only its primary number is passed on below.
            // A missing set gives a null primary number.
            var orderNumber = selectedMotor?.GetOrderNumbersForConfiguration();
            var linearMotorSpec = selectedMotor?.GetLinearMotorDimSpecs();
            var selectionSettings =
                readOnlyAxis?.GetPortfolioSettings().GetMotorPortfolioSelectionSettings();

            var loadDataProvider = LinearLoadDataProviderFactory.Create(readOnlyAxis?.Id, loadDistribution);
            // Converter data is included for linear motors, unlike the rotary MotorData, which
            // receives axis data for the motor instead.
            var converterDataProvider = ConverterDataProviderFactory.GetConverterDataProvider(readOnlyAxis?.Id);
            var configConsequenceProvider = CreateConfigConsequenceProvider(readOnlyAxis);

            return new LinearMotorData(_dbAdapterForLinearMotors, _dbAdapterForMotorSeries, selectedProduct, orderNumber?.PrimaryOrderNumber,
                selectionSettings, linearMotorSpec, loadDataProvider, MotorCurveDataProvider, DeraterFactoryProvider, converterDataProvider, configConsequenceProvider);
        }

        /// <summary>
        /// Returns null for a null axis. Otherwise it assembles product data, feature info, safety
        /// checks and a results calculator from the axis's alien motor and portfolio settings.
        /// </summary>
        internal AlienMotorData GetAlienMotorData(IReadOnlyAxis readOnlyAxis)
        {
            if (readOnlyAxis == null)
            {
                return null;
            }

            var alienMotor = readOnlyAxis.GetAlienMotor();
            var selectionSettings = readOnlyAxis.GetPortfolioSettings().GetMotorPortfolioSelectionSettings();

            // False both when no alien motor exists and when it has no article.
            var isArticleSet = alienMotor?.GetArticle() != null;
            var activeFeatureInfo = AlienServiceInputFactory.GetActiveFeatureInfo(alienMotor);
            var alienMotorProductData = AlienServiceInputFactory.GetProductData(alienMotor);
            // The safety settings bundle the axis's selected safety functions, actual value
            // sensing and integrity level. The encoder checks are evaluated against these.
            var selectedSafetyPortfolioSettings =
                new SelectedSafetyPortfolioSettings(
                    readOnlyAxis.GetPortfolioSettings().GetSafetyFunctions(),
                    readOnlyAxis.GetPortfolioSettings().GetSafetyActualValueSensing(),
                    readOnlyAxis.GetPortfolioSettings().GetSafetyIntegrityLevel());

            // The safety checks combine the selected safety settings with the motor's active
            // features and product data. The results calculator depends on these checks.
            var alienMotorSafetyChecks = AlienMotorSafetyEncoderChecksFactory.Create(
                selectedSafetyPortfolioSettings, activeFeatureInfo, alienMotorProductData);

            // The calculator implementation is chosen by the technology of the active feature
            // info, so it depends on the features read from the alien motor.
            var calculator = AlienMotorResultsCalculatorFactory.Create(activeFeatureInfo.Technology,
                alienMotorProductData, alienMotorSafetyChecks);
            
            // The motor count comes from the axis's load distribution settings, not from the alien
            // motor itself.
            var numberOfMotors = readOnlyAxis.GetLoadDistributionSettings().GetNumberOfMotors();

            // The speed control mode is taken from the motor portfolio selection settings read at
            // the start of this method.
            return new AlienMotorData(isArticleSet, numberOfMotors, activeFeatureInfo, alienMotorProductData, 
                AlienServiceInputFactory.GetApplicationRequirements(alienMotor), selectionSettings.SpeedControlMode, calculator);
        }

        /// <summary>
        /// Chooses the configuration results provider in priority order: linear motor, then drive
        /// system, then an enabled gearbox portfolio (adapter-geared or geared), else plain motor.
        /// The as cast gives null instead of throwing when a created provider does not implement
        /// IMotorConfigConsequenceProvider.
        /// </summary>
        private IMotorConfigConsequenceProvider CreateConfigConsequenceProvider(IReadOnlyAxis axis)
        {
            if (axis.IsAxis4LinearMotor()) 
                return ConfigResultsProviderFactory.CreateForLinearMotor(axis.Id) as IMotorConfigConsequenceProvider;

            if (axis.IsAxis4DriveSystem()) 
                return ConfigResultsProviderFactory.CreateForDriveSystem(axis.Id) as IMotorConfigConsequenceProvider;

            // The gearbox choice depends on portfolio settings, not on the selected motor. A
            // disabled gearbox portfolio leads to the plain motor provider.
            var gearBoxForPortfolio = axis.GetPortfolioSettings().GetGearBoxForPortfolio();
            if (gearBoxForPortfolio.IsEnabled)
            {
                // Within an enabled gearbox portfolio, the adapter gearbox motor type takes
                // precedence over the ordinary geared motor.
                if (gearBoxForPortfolio.MotorTypeIsAdapterGearBoxMotor)
                    return ConfigResultsProviderFactory.CreateForAdapterGearedMotor(axis.Id) as IMotorConfigConsequenceProvider;

                return ConfigResultsProviderFactory.CreateForGearedMotor(axis.Id) as IMotorConfigConsequenceProvider;
            }

            return ConfigResultsProviderFactory.CreateForMotor(axis.Id) as IMotorConfigConsequenceProvider;
        }
    }
}
