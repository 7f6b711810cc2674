/*
 * Collects the selected motor of one axis and passes its name, order numbers and inertia values to
 * a formatter that writes them under a given XML element. Export loads the axis by the stored
 * hierarchy item id. For a third-party motor it sends the name and order number only. Otherwise it
 * picks one branch: drive system, linear motor, non-geared, direct-geared or adapter-geared motor.
 * Each service branch builds an input from the axis, calls its details service synchronously and
 * hands three nullable dimensioning values to GetInertiaData. GetInertiaData turns those values
 * into unit-converted strings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Desktop.Motor.Infrastructure.Adapter.Interfaces;
using Desktop.Motor.Infrastructure.Factories.ServiceInputFactories;
using Shared.Axis.DomainServices;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Common.Infrastructure.Globalization;
using Shared.Common.Infrastructure.ProjectExport.Interfaces;
using Shared.Motor.ApplicationServices.Common.ApplicationServiceInputs;
using Shared.Motor.ApplicationServices.Common.ConfigurationResultsProviders;
using Shared.Motor.ApplicationServices.SS_GetAdapterGearedMotorDetails;
using Shared.Motor.ApplicationServices.SS_GetDefaultFactorsForSimpleSelection;
using Shared.Motor.ApplicationServices.SS_GetDriveSystemDetails;
using Shared.Motor.ApplicationServices.SS_GetGearedMotorDetails;
using Shared.Motor.ApplicationServices.SS_GetMotorDetails;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainServices.Interfaces;
using Shared.Motor.DomainServices.Interfaces.ExtraLowVoltage;
using Shared.Motor.DomainServices.LoadCalculations.Loads4Dimensioning.RotaryMotor;
using Shared.Motor.Infrastructure.Adapter.Interfaces;
using Shared.Motor.Infrastructure.Adapter.Interfaces.Alien;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Shared.Project.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.Significance;
using Siemens.Sizer.UnitHandling.Ids;
using System.Xml;

namespace Desktop.Motor.Infrastructure.ProjectExport
{
    /// <summary>
    /// All fields are readonly and set once in the constructor. Every Export call reads the axis
    /// again from the project through the stored id, and so do the input helpers.
    /// </summary>
    public class MotorExporter : IMotorExporter
    {
        #region fields

        private readonly IProject _adapter;
        /// <summary>
        /// Holds the axisId constructor argument. Export writes nothing when it is null, empty or
        /// whitespace, and each input helper uses it to fetch the axis again from the project.
        /// </summary>
        private readonly string _hierarchyItemId;
        /// <summary>
        /// Receives the final seven arguments in both Export paths: names and order numbers, then
        /// the three value strings and the parent element.
        /// </summary>
        private readonly IMotorExportFormatter _exportFormatter;

        private readonly IServiceBase<GetMotorDetailsInput, GetMotorDetailsResult> _getMotorDetailsService;
        private readonly IServiceBase<GetGearedMotorDetailsInput, GetGearedMotorDetailsResult> _getGearedMotorDetailsService;
        private readonly IServiceBase<GetAdapterGearedMotorDetailsInput, GetAdapterGearedMotorDetailsResult> _getAdapterGearedMotorDetailsService;
        private readonly IServiceBase<GetDriveSystemDetailsInput, GetDriveSystemDetailsResult> _getDriveSystemDetailsService;
        /// <summary>
        /// This class never calls it directly; it is handed to ServiceInputFactory when the
        /// non-geared and direct-geared inputs are built.
        /// </summary>
        private readonly IServiceBase<GetDefaultFactorsForSimpleSelectionInput, GetDefaultFactorsForSimpleSelectionResult> _getDefaultFactorsForSimpleSelectionService;
        /// <summary>
        /// Used only when building the drive-system input, where it supplies the axis data for the
        /// hand-built auxiliary interfaces.
        /// </summary>
        private readonly IAxisDataForMotorFactory _axisDataForMotorFactory;
        private readonly IConverterDataProviderForDriveSystemFactory _converterDataProviderForDriveSystemFactory;
        /// <summary>
        /// Called with a null-conditional operator, so if this factory is null, the drive-system
        /// input gets a null braking resistor dimensioning.
        /// </summary>
        private readonly IDriveSystemBrakingResistorFactory _driveSystemBrakingResistorFactory;
        /// <summary>
        /// Creates a configuration results provider per axis id. The two geared-motor paths and the
        /// non-geared path pass it to ServiceInputFactory, while the adapter-geared and
        /// drive-system paths call their own dedicated Create methods.
        /// </summary>
        private readonly IConfigurationResultsProviderFactory _configResultsProviderFactory;
        private readonly ILoadDataProviderForRotaryMotorsFactory _loadDataProviderFactory;
        private readonly IAuxiliaryInterfacesFactory _auxiliaryInterfacesFactory;
        /// <summary>
        /// Used only in GetInertiaData to turn the numeric results into display strings.
        /// </summary>
        private readonly IUnitGlobalization _unitGlobalization;

        #endregion

        #region constructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="projectAdapter">Access to the project (this class only work on the global project; importing
        /// the motor selection into a subaxis is not checked and therefore 'hierarchyItemId' must be the id of the global project).</param>
        /// <param name="axisId">Axis with the selHiIid under which most data should be saved</param>
        /// <param name="formatter">Object that does the actual generation of the xml</param>
        /// <param name="unitGlobalization">Object converting values from project unit to user unit.</param>
        public MotorExporter(
            IProject projectAdapter,
            string axisId,
            IMotorExportFormatter formatter,
            IServiceBase<GetMotorDetailsInput, GetMotorDetailsResult> getMotorDetails,
            IServiceBase<GetGearedMotorDetailsInput, GetGearedMotorDetailsResult> getGearedMotorDetails,
            IServiceBase<GetAdapterGearedMotorDetailsInput, GetAdapterGearedMotorDetailsResult> getAdapterGearedMotorDetails,
            IServiceBase<GetDriveSystemDetailsInput, GetDriveSystemDetailsResult> getDriveSystemDetails,
            IServiceBase<GetDefaultFactorsForSimpleSelectionInput, GetDefaultFactorsForSimpleSelectionResult> getDefaultFactorsForSimpleSelection,
            IAxisDataForMotorFactory axisDataForMotorFactory,
            IConverterDataProviderForDriveSystemFactory converterDataProviderForDriveSystemFactory,
            IDriveSystemBrakingResistorFactory driveSystemBrakingResistorFactory,
            IConfigurationResultsProviderFactory configResultsProviderFactory,
            ILoadDataProviderForRotaryMotorsFactory loadDataProviderFactory,
            IAuxiliaryInterfacesFactory auxiliaryInterfacesFactory,
            IUnitGlobalization unitGlobalization)
        {
            _adapter = projectAdapter;
            // The axis id is stored as the hierarchy item id without any check; an empty value is
            // only caught when Export runs.
            _hierarchyItemId = axisId;
            _exportFormatter = formatter;

            _getMotorDetailsService = getMotorDetails;
            _getGearedMotorDetailsService = getGearedMotorDetails;
            _getAdapterGearedMotorDetailsService = getAdapterGearedMotorDetails;
            _getDriveSystemDetailsService = getDriveSystemDetails;
            _getDefaultFactorsForSimpleSelectionService = getDefaultFactorsForSimpleSelection;
            _axisDataForMotorFactory = axisDataForMotorFactory;
            _converterDataProviderForDriveSystemFactory = converterDataProviderForDriveSystemFactory;
            _driveSystemBrakingResistorFactory = driveSystemBrakingResistorFactory;
            _configResultsProviderFactory = configResultsProviderFactory;
            _loadDataProviderFactory = loadDataProviderFactory;
            _auxiliaryInterfacesFactory = auxiliaryInterfacesFactory;
            _unitGlobalization = unitGlobalization;
        }

        #endregion

        #region methods

        /// <summary>
        /// Exports the results of the selected motor of the axis. The hierarchy item id from the constructor is being used to access its axis.
        /// Uses the FormatExport() of the formatter to write the generated xml.
        /// </summary>
        public void Export(XmlElement xmlParent)
        {
            // With no usable id there is nothing to look up, so the parent element is left as it
            // is.
            if (string.IsNullOrWhiteSpace(_hierarchyItemId))
            {
                return;
            }
            var axis = _adapter.GetAxis(_hierarchyItemId);

            // An id that matches no axis also ends the export without any output.
            if (axis == null)
            {
                return;
            }

            // This check runs before GetMotor. An axis with a third-party motor is therefore
            // exported even when it holds no regular motor.
            var axisHasAlienMotor = axis.IsAxisWithAlienMotor();

            if (axisHasAlienMotor)
            {
                var alienMotor = axis.GetAlienMotor();
                var alienMotorName = alienMotor.Name;
                var alienOrderNumber = alienMotor.GetOrderNumber();

                // For a third-party motor the adapter order number and all three value strings are
                // passed as empty strings. Only the name and order number are filled in.
                _exportFormatter.FormatExport(alienMotorName, alienOrderNumber, string.Empty, string.Empty, string.Empty,
                    string.Empty, xmlParent);
                return;
            }

            // With no regular motor selected, nothing is written.
            var motor = axis.GetMotor();

            if (motor == null)
            {
                return;
            }

            // These placeholder texts reach the formatter unchanged if none of the branches below
            // matches. For example, the portfolio settings or gearbox may be null, or no
            // motor-type flag may be true.
            var torqueConstant = "tbd";
            var speedConstant = "tbd";
            var totalInertia = "tbd";

            var isAxis4LinearMotor = axis.IsAxis4LinearMotor();
            // Each null-conditional chain gives a nullable bool, which is null when the portfolio
            // settings or the gearbox are missing. The HasValue plus GetValueOrDefault tests below
            // are true only for a present true flag.
            var isMotorTypeNonGearedMotor = axis.GetPortfolioSettings()?.GetGearBoxForPortfolio()?.MotorTypeIsNonGearedMotor;
            var isMotorTypeDirectGearBoxMotor = axis.GetPortfolioSettings()?.GetGearBoxForPortfolio()?.MotorTypeIsDirectGearBoxMotor;
            var isMotorTypeAdapterGearBoxMotor = axis.GetPortfolioSettings()?.GetGearBoxForPortfolio()?.MotorTypeIsAdapterGearBoxMotor;
        
            // The order of the branches sets precedence. A drive-system axis uses the drive-system
            // service even if a motor-type flag is also set. A linear-motor axis never reaches the
            // flag checks. Among the flags, non-geared wins over direct-geared, and direct-geared
            // wins over adapter-geared.
            if (axis.IsAxis4DriveSystem())
            {
                (torqueConstant, speedConstant, totalInertia) = GetInertiaDataForDriveSystem(motor);
            }
            else if (isAxis4LinearMotor)
            {
                //standard motor torque and speed constant MUST be empty in case of a linear motor
                torqueConstant = string.Empty;
                speedConstant = string.Empty;
                totalInertia = string.Empty;
            }
            else if (isMotorTypeNonGearedMotor.HasValue && isMotorTypeNonGearedMotor.GetValueOrDefault())
            {
                (torqueConstant, speedConstant, totalInertia) = GetInertiaDataForNonGearedMotor(motor);
            }
            else if (isMotorTypeDirectGearBoxMotor.HasValue && isMotorTypeDirectGearBoxMotor.GetValueOrDefault())
            {
                (torqueConstant, speedConstant, totalInertia) = GetInertiaDataForGearedMotor(motor);
            }
            else if (isMotorTypeAdapterGearBoxMotor.HasValue && isMotorTypeAdapterGearBoxMotor.GetValueOrDefault())
            {
                (torqueConstant, speedConstant, totalInertia) = GetInertiaDataForAdapterGearedMotor(motor);
            }

            // Only the first primary-product article is taken. If the container is null or holds no
            // such article, the adapter order number is an empty string. Third-party motors never
            // reach this lookup.
            var articleOfAdapter = (motor
                .GetArticlesFromAdapterGearedContainer()
                ?.FirstOrDefault(a => a.Type == ArticleType.PrimaryProduct))?.OrderNumberWithSeparators ?? string.Empty;

            // Same rule for the motor order number: first primary-product article, otherwise an empty
            // string.
            var articleOrderNumber = (motor
                .GetArticlesFromMotorContainer()
                ?.FirstOrDefault(a => a.Type == ArticleType.PrimaryProduct))?.OrderNumberWithSeparators ?? string.Empty;

            var motorName = motor.Name;

            // The formatter gets the motor name, then the motor order number, then the adapter
            // order number, then the three strings set by the chosen branch.
            _exportFormatter.FormatExport(motorName, articleOrderNumber, articleOfAdapter, torqueConstant, speedConstant, 
                totalInertia, xmlParent);
        }

        /// <summary>
        /// Non-geared path: it reads the external inertia sum, the internal inertia sum and the
        /// inertia ratio from the complete dimensioning data. If that data or its results are null,
        /// the matching value is null, and GetInertiaData turns it into an empty string.
        /// </summary>
        private (string, string, string) GetInertiaDataForNonGearedMotor(IReadOnlyMotor motor)
        {
            var input = GetInputDataForNonGearedMotorDetails(motor);
            var result = _getMotorDetailsService.RequestSync(input);

            var externalInertiaValue = result.CompleteDimensioningData?.DimensioningResults?.SumOfExternalInertia;
            var internalInertiaValue = result.CompleteDimensioningData?.SumOfInternalInertia.Value;
            var inertiaRatioValue = result.CompleteDimensioningData?.DimensioningResults?.InertiaRatio;

            return GetInertiaData(inertiaRatioValue, externalInertiaValue, internalInertiaValue);
        }

        /// <summary>
        /// The axis is fetched again by id rather than passed in. The motor's selected base type
        /// data id is the only argument to CreateGetMotorDetailsInput.
        /// </summary>
        private GetMotorDetailsInput GetInputDataForNonGearedMotorDetails(IReadOnlyMotor motor)
        {
            var serviceInputFactory = new ServiceInputFactory(_adapter.GetAxis(_hierarchyItemId), motor, true,
                true, _configResultsProviderFactory, _loadDataProviderFactory,
                _auxiliaryInterfacesFactory, _getDefaultFactorsForSimpleSelectionService);

            // The same factory setup serves the direct-geared path; only the Create method called
            // on it differs.
            var input = serviceInputFactory.CreateGetMotorDetailsInput(motor.GetSelectedBaseTypeDataId());

            return input;
        }

        /// <summary>
        /// Direct-geared path: it works like the non-geared one but goes through the geared motor
        /// details service. GearedMotorData itself is read without a null check; only the
        /// dimensioning data below it is guarded.
        /// </summary>
        private (string, string, string) GetInertiaDataForGearedMotor(IReadOnlyMotor motor)
        {
            var input = GetInputDataForGearedMotorDetails(motor);
            var result = _getGearedMotorDetailsService.RequestSync(input);

            var externalInertiaValue = result.GearedMotorData.MotorCompleteDimensioningData?.DimensioningResults?.SumOfExternalInertia;
            var internalInertiaValue = result.GearedMotorData.MotorCompleteDimensioningData?.SumOfInternalInertia.Value;
            var inertiaRatioValue = result.GearedMotorData.MotorCompleteDimensioningData?.DimensioningResults?.InertiaRatio;

            return GetInertiaData(inertiaRatioValue, externalInertiaValue, internalInertiaValue);
        }

        private GetGearedMotorDetailsInput GetInputDataForGearedMotorDetails(IReadOnlyMotor motor)
        {
            var serviceInputFactory = new ServiceInputFactory(_adapter.GetAxis(_hierarchyItemId), motor, true,
                true, _configResultsProviderFactory, _loadDataProviderFactory,
                _auxiliaryInterfacesFactory, _getDefaultFactorsForSimpleSelectionService);

            var input = serviceInputFactory.CreateGetGearedMotorDetailsInput(motor.GetSelectedBaseTypeDataId());

            return input;
        }

        /// <summary>
        /// Adapter-geared path: it reads the same three values from the motor part of
        /// GearedMotorData. The input is assembled by hand in the next method rather than through
        /// ServiceInputFactory.
        /// </summary>
        private (string, string, string) GetInertiaDataForAdapterGearedMotor(IReadOnlyMotor motor)
        {
            var input = GetInputDataForAdapterGearedMotorDetails(motor);
            var result = _getAdapterGearedMotorDetailsService.RequestSync(input);

            var externalInertiaValue = result.GearedMotorData.MotorCompleteDimensioningData?.DimensioningResults?.SumOfExternalInertia;
            var internalInertiaValue = result.GearedMotorData.MotorCompleteDimensioningData?.SumOfInternalInertia.Value;
            var inertiaRatioValue = result.GearedMotorData.MotorCompleteDimensioningData?.DimensioningResults?.InertiaRatio;

            return GetInertiaData(inertiaRatioValue, externalInertiaValue, internalInertiaValue);
        }

        /// <summary>
        /// Assembles the input by hand instead of through ServiceInputFactory, because it needs the
        /// adapter-geared configuration results provider and useConfiguration set to true.
        /// </summary>
        private GetAdapterGearedMotorDetailsInput GetInputDataForAdapterGearedMotorDetails(IReadOnlyMotor motor)
        {
            // Like the other input helpers, this re-reads the axis from the project with the
            // stored id.
            var axis = _adapter.GetAxis(_hierarchyItemId);

            var productDataId = motor.GetSelectedBaseTypeDataId();

            // The reader supplies the dimensioning specifications, the load-distribution order
            // numbers and the distribution type for this axis and motor.
            var serviceInputFromAdapterFactory = new ServiceInputReaderFromAdapter(axis, motor);

            // This input uses the standard supply system from the portfolio settings. The
            // drive-system input passes a default value instead.
            var supplySystem = axis.GetPortfolioSettings().GetStandardSupplySystem();

            // The geared specifications hold two parts, motor and geared-specific, and both go
            // into PortfolioAndDimSpecSettings below.
            var gearedDimSpecs = serviceInputFromAdapterFactory.ReadGearedDimensioningSpecifications();

            // The provider is created for this axis id with the adapter-geared variant of the
            // factory, not the generic one that ServiceInputFactory uses.
            var configurationResultsProvider = _configResultsProviderFactory.CreateForAdapterGearedMotor(axis.Id);

            var loadDataProviderForRotaryMotors = _loadDataProviderFactory.Create(axis.Id);

            var portfolioSettings = axis.GetPortfolioSettings().GetMotorPortfolioSelectionSettings();

            var permanentlyDivergentSupplyVoltage = axis.GetPortfolioSettings().GetPermanentlyDivergentSupplyVoltage().Value;

            // The supply system and the permanently divergent supply voltage together form the
            // data used to determine the motor voltages.
            var voltageDeterminationSettings = new DataToDetermineMotorVoltages(supplySystem, permanentlyDivergentSupplyVoltage);

            // The order numbers and the distribution type are the last two constructor arguments.
            // The type is passed by name, while the order numbers follow useConfiguration by
            // position.
            var orderNumbersAtDistribution4ND_4THHB = serviceInputFromAdapterFactory.LoadDistributionMotorOrderNumbers();

            var loadDistributionType = serviceInputFromAdapterFactory.GetLoadDistributionType();

            // The auxiliary interfaces come from the factory for the axis here, while the
            // drive-system input builds them by hand from separate providers.
            return new GetAdapterGearedMotorDetailsInput(
                productDataId,
                new LoadRelatedData(loadDataProviderForRotaryMotors), 
                new PortfolioAndDimSpecSettings(portfolioSettings, gearedDimSpecs.MotorDimSpecs, 
                    gearedDimSpecs.GearedSpecificDimSpecs, voltageDeterminationSettings), 
                _auxiliaryInterfacesFactory.Create(axis), 
                configurationResultsProvider, useConfiguration: true, orderNumbersAtDistribution4ND_4THHB, 
                loadDistributionType: loadDistributionType);
        }

        /// <summary>
        /// Drive-system path: it reads the same three values from the motor part of
        /// GearedMotorOrDriveSystemData. That container is read without a null check, and only the
        /// dimensioning data below it is guarded.
        /// </summary>
        private (string, string, string) GetInertiaDataForDriveSystem(IReadOnlyMotor motor)
        {
            var input = GetInputDataForDriveSystemDetails(motor);
            var result = _getDriveSystemDetailsService.RequestSync(input);

            var externalInertiaValue = result.GearedMotorOrDriveSystemData.MotorCompleteDimensioningData?.DimensioningResults?.SumOfExternalInertia;
            var internalInertiaValue = result.GearedMotorOrDriveSystemData.MotorCompleteDimensioningData?.SumOfInternalInertia.Value;
            var inertiaRatioValue = result.GearedMotorOrDriveSystemData.MotorCompleteDimensioningData?.DimensioningResults?.InertiaRatio;

            return GetInertiaData(inertiaRatioValue, externalInertiaValue, internalInertiaValue);
        }

        private GetDriveSystemDetailsInput GetInputDataForDriveSystemDetails(IReadOnlyMotor motor)
        {
            var axis = _adapter.GetAxis(_hierarchyItemId);

            // The null-conditional gives a null product data id for a null motor. Export only
            // reaches this path with a motor it has already checked.
            var productDataId = motor?.GetSelectedBaseTypeDataId();

            // The provider comes from the drive-system variant of the configuration results
            // factory for this axis.
            var configResultsProvider = _configResultsProviderFactory.CreateForDriveSystem(axis.Id);

            var serviceInputFromAdapterFactory = new ServiceInputReaderFromAdapter(axis, motor);

            var gearedDimSpecs = serviceInputFromAdapterFactory.ReadGearedDimensioningSpecifications();

            var permanentlyDivergentSupplyVoltage = axis.GetPortfolioSettings().GetPermanentlyDivergentSupplyVoltage().Value;

            var axisDataForMotors = _axisDataForMotorFactory.GetAxisDataForMotor(axis.Id);

            // Portfolio settings are read through the adapter reader here. The adapter-geared
            // input takes them from the axis portfolio settings instead.
            var portfolioSettings = serviceInputFromAdapterFactory.ReadMotorPortfolioSettings();

            var loadDataProviderForRotaryMotors = _loadDataProviderFactory.Create(axis.Id);

            // If the braking resistor factory is null, this value and the matching input argument
            // are null.
            var driveSystemBrakingResistorDimensioning = _driveSystemBrakingResistorFactory?.CreateDriveSystemBrakingResistorDimensioning();

            var converterDataProvider = _converterDataProviderForDriveSystemFactory.CreateConverterDataProvider(axis.Id);

            // A new AxisValidationChecks instance is created on every call and serves as the
            // motor–converter combination check.
            ICheckMotorConverterCombination checkMotorConverterCombination = new AxisValidationChecks();

            // A default StandardSupplySystem is passed instead of the axis's own supply system, so
            // only the divergent supply voltage comes from the axis.
            var voltageDeterminationSettings = new DataToDetermineMotorVoltages(default(StandardSupplySystem), permanentlyDivergentSupplyVoltage);

            var orderNumbersAtDistribution4ND_4THHB = serviceInputFromAdapterFactory.LoadDistributionMotorOrderNumbers();

            var loadDistributionType = serviceInputFromAdapterFactory.GetLoadDistributionType();

            // The arguments are positional after useConfiguration. The braking resistor, order
            // numbers and distribution type must stay in the order the input's constructor
            // expects.
            var input = new GetDriveSystemDetailsInput(
                productDataId,
                new LoadRelatedData(loadDataProviderForRotaryMotors), 
                new PortfolioAndDimSpecSettings(portfolioSettings, gearedDimSpecs.MotorDimSpecs, 
                    gearedDimSpecs.GearedSpecificDimSpecs, voltageDeterminationSettings), 
                new AuxiliaryInterfaces(converterDataProvider, checkMotorConverterCombination, axisDataForMotors, null), 
                configResultsProvider, useConfiguration: true, driveSystemBrakingResistorDimensioning, 
                orderNumbersAtDistribution4ND_4THHB, loadDistributionType);
            return input;
        }

        /// <summary>
        /// Each present value is wrapped in an SZDouble with 3 as the second argument and
        /// converted. Only the text part (Item1) of the returned tuple is kept. A null value leaves
        /// an empty string in its slot. The return order differs from the parameter order. For
        /// example, a call with (null, 0.012, 0.0004) returns the kgm² text of 0.012, then the kgm²
        /// text of 0.0004, then an empty string.
        /// </summary>
        private (string externalInertia, string internalInertia, string inertiaRatio) GetInertiaData(double? inertiaRatioValue, double? loadInertiaValue, double? motorInertiaValue)
        {
            var inertiaRatio = string.Empty;
            var loadInertia = string.Empty;
            var motorInertia = string.Empty;

            if (inertiaRatioValue.HasValue)
            {
                // The ratio is converted to whichever unit the globalization picks as optimal for
                // the quotient unit group. The rest of the returned tuple is dropped.
                inertiaRatio = _unitGlobalization.ConvertValueToOptimalUnit(
                    new SZDouble(inertiaRatioValue.Value, 3), UnitGroupId.UnitGroupMIDM_QuotientITot2IL).Item1;
            }

            if (loadInertiaValue.HasValue)
            {
                // Both inertias are always converted to kgm², never to an optimal unit, so the
                // exported texts share one unit.
                loadInertia = _unitGlobalization.ConvertValueToUnit(
                    new SZDouble(loadInertiaValue.Value, 3), UnitGroupId.UnitGroupMIDM_MomentOfInertia, UnitId.UnitKgm2).Item1;
            }

            if (motorInertiaValue.HasValue)
            {
                motorInertia = _unitGlobalization.ConvertValueToUnit(
                    new SZDouble(motorInertiaValue.Value, 3), UnitGroupId.UnitGroupMIDM_MomentOfInertia, UnitId.UnitKgm2).Item1;
            }

            // The tuple order is load inertia, then motor inertia, then inertia ratio. Callers
            // receive the values by position in this order.
            return (loadInertia, motorInertia, inertiaRatio);
        }

        #endregion
    }
}
