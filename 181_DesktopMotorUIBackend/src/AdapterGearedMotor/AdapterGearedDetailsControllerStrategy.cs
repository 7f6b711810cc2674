/*
 * Builds the service input for the adapter-geared motor details service and exposes display values
 * read from the axis and from the last result. GetInputData picks the product data id, either from
 * the motor's persisted base-type selection or from the id stored by SetMotorDataIdToShowDetails.
 * It then collects portfolio settings, dimensioning specifications, auxiliary interfaces, load
 * data and load-distribution data into one input. When the axis has no load type, the load data
 * also carries simple-selection factors, taken from the motor or from the default-factors service.
 * SetMotorDataIdToShowDetails stores the new selection state first and then signals a relevant
 * input change.
 */
using System;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Load.Infrastructure.Factories.Interfaces;
using Desktop.Motor.Infrastructure.Adapter.Interfaces;
using Desktop.Motor.Infrastructure.Factories.ServiceInputFactories;
using Desktop.Motor.UI.Backend.Common;
using Shared.Axis.DomainServices;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Interfaces.Database;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Load.Infrastructure.Adapter.Interfaces;
using Shared.Motor.ApplicationServices.Common.ApplicationServiceInputs;
using Shared.Motor.ApplicationServices.Common.ConfigurationResultsProviders;
using Shared.Motor.ApplicationServices.SS_GetAdapterGearedMotorDetails;
using Shared.Motor.ApplicationServices.SS_GetDefaultFactorsForSimpleSelection;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.LoadData;
using Shared.Motor.DomainModel.MechanicalBrake;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainServices.LoadCalculations.Loads4Dimensioning.RotaryMotor;
using Shared.Motor.Infrastructure.Adapter.Interfaces;
using Shared.Motor.Infrastructure.Interfaces.Factories;

namespace Desktop.Motor.UI.Backend.AdapterGearedMotor {
    public class AdapterGearedDetailsControllerStrategy : AbstractDetailsViewControllerStrategy<GetAdapterGearedMotorDetailsInput, GetAdapterGearedMotorDetailsResult> {
        /// <summary>
        /// Product data id last set through SetMotorDataIdToShowDetails; it is null until that
        /// call. GetInputData uses it unless the persisted selection overrides it.
        /// </summary>
        private MotorProductDataId? _motorProductDataId;
        /// <summary>
        /// When true, GetInputData takes the id from the motor's persisted base type, provided a
        /// motor exists. GetLoadFactorsForSimpleSelection then also reads the stored factors
        /// instead of calling the default-factors service.
        /// </summary>
        private bool _useSelectedBaseTypeFromPersistence;
        /// <summary>
        /// Read from the axis at construction and replaced by SetMotorDataIdToShowDetails, which
        /// stores -1 when it is passed null.
        /// </summary>
        private int _freqConvSeriesId;
        private readonly ILoadDataProviderForRotaryMotorsFactory _loadDataProviderFactory;
        private readonly IMechanicalSystemDataFactory _mechanicalSystemDataFactory;
        private readonly IAuxiliaryInterfacesFactory _auxiliaryInterfacesFactory;
        private readonly IServiceBase<GetDefaultFactorsForSimpleSelectionInput, GetDefaultFactorsForSimpleSelectionResult> _getDefaultFactorsForSimpleSelection;

        /// <summary>
        /// Null when there is no axis.
        /// </summary>
        public override AmbientConditionsMotor? AmbientConditions => Axis?.GetPortfolioSettings().GetAmbientConditions4Motor();

        public override GearedDimensioningSpecifications? DimSpecs => new ServiceInputReaderFromAdapter(Axis, Axis?.GetMotor())?.ReadGearedDimensioningSpecifications();

        public override MotorSolution MotorSolution => new ServiceInputReaderFromAdapter(Axis, Axis?.GetMotor()).ReadMotorPortfolioSettings().MotorSolution;

        public override bool IsPlanetaryGearbox => false;
        /// <summary>
        /// True when the axis has no load type. Otherwise it is true only if the load group has a
        /// load-characteristics load type, and false when there is no load group.
        /// </summary>
        public override bool ShowHydraInfo => !Axis.GetLoadAdapter().HasNoneLoadType() ? Axis.GetLoadAdapter().GetLoadGroup()?.HasLoadCharacteristicsLoadType() ?? false : true;
        public override bool IsConverterIntegrated => false;

        /// <summary>
        /// Needs both a specified motion profile and mechanics, and a torque that the mechanical
        /// system data factory does not report as sinusoidal.
        /// </summary>
        public override bool IsMechanicsSpecifiedForMechanicalBrake => Axis.GetLoadAdapter().AreMotionProfileAndMechanicsSpecified() && !IsTorqueSinusoidalForMechanics();

        public override bool IsProductAvailableInDatabase => Result?.ProductAvailableInDatabase ?? false;
        public override bool IsDataIdAvailableOnResult => Result?.DataId != null;
        /// <summary>
        /// The lifted negation turns a missing result or data id into null, and `?? false` maps
        /// that to false. It is true only when the base-type id is present and not empty.
        /// </summary>
        public override bool IsSolutionSelected => !Result?.DataId?.IsBaseTypeDataIdNullOrEmpty() ?? false;

        public override bool IsMotionProfileAndMechanicsSpecified => Axis?.GetLoadAdapter().AreMotionProfileAndMechanicsSpecified() ?? false;
        public override MotorCompleteDimensioningData? CompleteDimensioningData => Result?.GearedMotorData?.MotorCompleteDimensioningData;

        public AdapterGearedDetailsControllerStrategy(IAxis axis, IChangeObserver changeObserver, bool useSelectedBaseTypeFromPersistence, bool considerOptions,
            IServiceBase<GetDefaultFactorsForSimpleSelectionInput, GetDefaultFactorsForSimpleSelectionResult> getDefaultFactorsForSimpleSelection,
            IConfigurationResultsProviderFactory configResultsProviderFactory, ILoadDataProviderForRotaryMotorsFactory loadDataProviderFactory,
            IMechanicalSystemDataFactory mechanicalSystemDataFactory, IAuxiliaryInterfacesFactory auxiliaryInterfacesFactory) : base(axis, changeObserver, considerOptions, configResultsProviderFactory) {
            _freqConvSeriesId = Axis.GetSelectedFreqConvSeriesId();
            _useSelectedBaseTypeFromPersistence = useSelectedBaseTypeFromPersistence;
            _getDefaultFactorsForSimpleSelection = getDefaultFactorsForSimpleSelection;
            _loadDataProviderFactory = loadDataProviderFactory;
            _mechanicalSystemDataFactory = mechanicalSystemDataFactory;
            _auxiliaryInterfacesFactory = auxiliaryInterfacesFactory;
        }

        public override GetAdapterGearedMotorDetailsInput GetInputData() {
            MotorProductDataId? motorProductDataId = _motorProductDataId;
            IAdapterGearedMotorConfigurationResultsProvider? configuration = default;

            // The reader works on ReadOnlyMotor, whereas the properties above read
            // Axis.GetMotor().
            var serviceInputReader = new ServiceInputReaderFromAdapter(Axis, ReadOnlyMotor);
            var dimSpecs = serviceInputReader.ReadGearedDimensioningSpecifications();


            // The persisted selection overrides the stored id. A configuration provider is created
            // only on this path and only when options are considered; otherwise configuration
            // stays null in the input.
            if (ReadOnlyMotor != null && _useSelectedBaseTypeFromPersistence) {
                motorProductDataId = ReadOnlyMotor.GetSelectedBaseTypeDataId();
                if (ConsiderOptions) {
                    configuration = ConfigResultsProviderFactory.CreateForAdapterGearedMotor(Axis.Id);
                }
            }

            MotorPortfolioSelectionSettings? motorPortfolioSelectionSettings = null;
            StandardSupplySystem portfolioStandardSupplySystem = default;
            // Without an axis, the supply system keeps its default value and the selection
            // settings stay null.
            if (Axis != null) {
                portfolioStandardSupplySystem = Axis.GetPortfolioSettings().GetStandardSupplySystem();
                motorPortfolioSelectionSettings = Axis.GetPortfolioSettings().GetMotorPortfolioSelectionSettings();
            }

            var auxiliaryInterfaces = _auxiliaryInterfacesFactory.Create(Axis);

            ILoadDataProviderForRotaryMotors loadData;
            // With no load type, the load data provider needs simple-selection factors. The chosen
            // product id is passed on so that default factors are requested for that product.
            if (Axis.GetLoadAdapter().HasNoneLoadType()) {
                LoadFactorsForSimpleSelection? factors = GetLoadFactorsForSimpleSelection(motorProductDataId);
                loadData = _loadDataProviderFactory.Create(Axis?.Id, factors);
            } else {
                loadData = _loadDataProviderFactory.Create(Axis?.Id);
            }
                              
            var divergentVo = Axis.GetPortfolioSettings().GetPermanentlyDivergentSupplyVoltage().Value;
            // Pairs the portfolio's standard supply system with its permanently divergent supply
            // voltage for voltage determination.
            var dataToDetermineMotorVoltages = new DataToDetermineMotorVoltages(portfolioStandardSupplySystem , divergentVo);

            var axisValidationChecks = new AxisValidationChecks(null);

            var motorOrderNumbersFromLoadDistribution = serviceInputReader.LoadDistributionMotorOrderNumbers();
            var loadDistributionLoadDistributionType = serviceInputReader.GetLoadDistributionType();

            // The configuration argument is null unless the persisted path ran with options
            // considered.
            return new GetAdapterGearedMotorDetailsInput(motorProductDataId!,
                new LoadRelatedData(loadData), 
                new PortfolioAndDimSpecSettings(motorPortfolioSelectionSettings, dimSpecs.MotorDimSpecs,dimSpecs.GearedSpecificDimSpecs, dataToDetermineMotorVoltages),
                auxiliaryInterfaces,
                configuration, 
                ConsiderOptions,
                motorOrderNumbersFromLoadDistribution,
                loadDistributionLoadDistributionType);
        }

        /// <summary>
        /// The persisted path, or a missing service, returns the factors stored on the motor, which
        /// is null when there is no motor. Otherwise it builds the default-factors input for the
        /// given id and axis and requests it from the service.
        /// </summary>
        private LoadFactorsForSimpleSelection? GetLoadFactorsForSimpleSelection(MotorProductDataId? motorProductDataId) {
            if (_useSelectedBaseTypeFromPersistence || _getDefaultFactorsForSimpleSelection == null) {
                return ReadOnlyMotor?.GetLoadFactorsForSimpleSelection();
            }
            var input = GetDefaultFactorsForSimpleSelectionInputFactory.GetInputData(motorProductDataId, _auxiliaryInterfacesFactory, Axis);
            var result = _getDefaultFactorsForSimpleSelection.RequestSync(input);
            // Each service factor is wrapped as SZDouble in constructor order: base-load speed,
            // base-load torque, overload speed, overload torque.
            return new LoadFactorsForSimpleSelection((new Siemens.Sizer.Significance.SZDouble(result.BaseLoadSpeedFactor)), (new Siemens.Sizer.Significance.SZDouble(result.BaseLoadTorqueFactor)), (new Siemens.Sizer.Significance.SZDouble(result.OverloadSpeedFactor)), (new Siemens.Sizer.Significance.SZDouble(result.OverloadTorqueFactor)));
        }

        /// <summary>
        /// Copies every field of the previous _result except two. The order number and product
        /// family come from the motor's selected base type. It needs a stored _result and a
        /// read-only motor.
        /// </summary>
        protected override GetAdapterGearedMotorDetailsResult CreateAlternativeResult() {
            return new GetAdapterGearedMotorDetailsResult(ReadOnlyMotor.GetSelectedBaseTypeOrderNumber(),
                _result.GearBoxOrderNumber,
                ReadOnlyMotor.GetSelectedBaseTypeProductFamily(),
                _result.MotorVoltageData,
                _result.GearedMotorCatalogData,
                _result.GearedMotorData,
                _result.DataId,
                _result.MotorConsequences,
                _result.GearboxConsequences,
                _result.IsSpeedLimitedDueToVectorControl,
                _result.IsOperationalDataAvailable,
                _result.ProductAvailableInDatabase,
                _result.HasSuccessorProduct,
                _result.GearboxDataForPrinting,
                _result.UseThermalModel,
                _result.ConfigurationChanges, 
                _result.LoadDistributionMotorSidesMatch,
                _result.LoadDistributionType);
        }
        /// <summary>
        /// All four fields are assigned before the change is signalled, so any recalculation it
        /// starts sees the new id, series, persistence flag and options flag.
        /// </summary>
        public override void SetMotorDataIdToShowDetails(MotorProductDataId? dataId, int? freqConvSeriesId,  bool useSelectedBaseTypeFromPersistence, bool considerOptions) {
            _useSelectedBaseTypeFromPersistence = useSelectedBaseTypeFromPersistence;
            _motorProductDataId = dataId;
            _freqConvSeriesId = freqConvSeriesId ?? -1;
            _considerOptions = considerOptions;
            OnRelevantInputChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Walks down to the mechanical brake check result, returning null as soon as any step in
        /// the chain is missing.
        /// </summary>
        public override BrakingDetails? ExtractBrakingDetailsFromResult(GetAdapterGearedMotorDetailsResult? result) {
            return result?.GearedMotorData?.MotorCompleteDimensioningData?.MechanicalBrakeDimensioningData?.MechanicalBrakeCheckResult?.BrakingDetails;
        }

        /// <summary>
        /// The query is keyed by axis id, which is null when there is no axis.
        /// </summary>
        private bool IsTorqueSinusoidalForMechanics() {
            return _mechanicalSystemDataFactory.IsTorqueSinusoidal(Axis?.Id);
        }
    }
}
