/*
 * Coordinates the selection of an adapter geared motor on an axis through three strategies: the
 * base class's motor start-configuration strategy, a separate gearbox-adapter start-configuration
 * strategy and a suitable-motors search strategy. Initialize subscribes to all of their events and
 * Deinitialize detaches the same handlers. Choosing a solution in SetBaseTypeSolution stores its
 * data in ModelData and starts the adapter calculation. When the adapter strategy returns to
 * Initial, the motor-side calculation starts. When the motor strategy returns to Initial, both
 * configurations are checked and applied to the axis. Results and states are mirrored into
 * properties whose setters raise events only when the stored value changes.
 */
using System;
using System.Collections.Generic;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Load.Infrastructure.Factories.Interfaces;
using Desktop.Load.UI.Backend;
using Desktop.Motor.Infrastructure.Adapter.Interfaces;
using Desktop.Motor.UI.Backend.Common;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.General.SS_GetConfiguration;
using Shared.Common.ApplicationServices.General.SS_StartConfiguration;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainServices.Commons.ConfigurationEngine;
using Shared.Common.Infrastructure.Commons;
using Shared.Motor.ApplicationServices.SS_FindSuitableAdapterGearedMotors;
using Shared.Motor.ApplicationServices.SS_GetDefaultFactorsForSimpleSelection;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainModel.LoadData;
using Shared.Motor.DomainModel.ProductData;
using Siemens.Sizer.ConfigurationEngineInterface;
using Siemens.Sizer.Significance;

namespace Desktop.Motor.UI.Backend.AdapterGearedMotor
{
    public class AdapterGearBaseTypeListController : AbstractBaseTypeListController<FindSuitableAdapterGearedMotorsInput, FindSuitableAdapterGearedMotorsResult, MotorBaseTypeData>
    {
        /// <summary>
        /// Strategy that configures the gearbox adapter. Its Result.Configuration becomes
        /// GearBoxAdapterConfigurationResult, and its return to Initial starts the motor-side
        /// calculation.
        /// </summary>
        private readonly StartConfigurationMotorSelectorControllerStrategy _gearBoxAdapterStartConfigurationControllerStrategy;
        /// <summary>
        /// Last adapter configuration received. It stays null until the adapter strategy delivers a
        /// result, and it is read in the adapter state handler to get the drive-train flag.
        /// </summary>
        private IConfiguration _gearBoxAdapterConfiguration;
        private readonly IAuxiliaryInterfacesFactory _auxiliaryInterfacesFactory;
        /// <summary>
        /// Service asked synchronously for default speed and torque factors when a geared motor
        /// solution is set.
        /// </summary>
        protected readonly IServiceBase<GetDefaultFactorsForSimpleSelectionInput, GetDefaultFactorsForSimpleSelectionResult> _getDefaultFactorsForSimpleSelection;

        public event EventHandler? GearBoxConfigurationStateChanged;
        public event EventHandler? GearBoxConfigurationResultChanged;

        public IConfiguration GearBoxAdapterConfigurationResult
        {
            get => _gearBoxAdapterConfiguration;
            set
            {
                // On an interface-typed value, == compares references, so assigning the same
                // configuration instance again raises no GearBoxConfigurationResultChanged.
                if (_gearBoxAdapterConfiguration == value)
                {
                    return;
                }

                _gearBoxAdapterConfiguration = value;
                GearBoxConfigurationResultChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public SearchServiceState GearBoxAdapterConfigurationState
        {
            get => _gearBoxAdapterConfigurationState;
            set
            {
                // The event fires only on a real state change. Setting Running twice in a row
                // notifies listeners once.
                if (value != _gearBoxAdapterConfigurationState)
                {
                    _gearBoxAdapterConfigurationState = value;
                    GearBoxConfigurationStateChanged?.Invoke(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Starts at Initial, so the first assignment of Initial raises no event.
        /// </summary>
        private SearchServiceState _gearBoxAdapterConfigurationState = SearchServiceState.Initial;


        /// <summary>
        /// Holds the geared motor data of the last search result, or null while no result exists.
        /// </summary>
        public override IEnumerable<IMotorListSortable>? SuitableMotorData => _findSuitableMotorsResult?.GearedMotorDatas;

        public AdapterGearBaseTypeListController(
            IAxis axis,
            Desktop.Motor.UI.Backend.Common.IConfigurationControllerStrategy<StartConfigurationInput, StartConfigurationResult> motorStartConfigurationControllerStrategy,
            StartConfigurationMotorSelectorControllerStrategy gearBoxAdapterStartConfigurationControllerStrategy,
            AbstractSuitableMotorControllerStrategy<FindSuitableAdapterGearedMotorsInput, FindSuitableAdapterGearedMotorsResult> suitableAdapterGearedMotorsControllerStrategy,
            IChangeObserver changeObserver, IServiceBase<GetDefaultFactorsForSimpleSelectionInput, GetDefaultFactorsForSimpleSelectionResult> getDefaultFactorsForSimpleSelection,
            IAuxiliaryInterfacesFactory auxiliaryInterfacesFactory) : base(axis, motorStartConfigurationControllerStrategy, suitableAdapterGearedMotorsControllerStrategy,
            changeObserver)
        {
            _gearBoxAdapterStartConfigurationControllerStrategy = gearBoxAdapterStartConfigurationControllerStrategy;
            _getDefaultFactorsForSimpleSelection = getDefaultFactorsForSimpleSelection;
            _auxiliaryInterfacesFactory = auxiliaryInterfacesFactory;
        }

        public override int SuitableMotorActiveFilterCount => SuitableMotorsControllerStrategy.ActiveFilterCount;

        public override int SuitableMotorProgress => SuitableMotorsControllerStrategy.Progress;

        /// <summary>
        /// The base class initializes first, then handlers are attached.
        /// UpdateNavigationInformation runs after the subscriptions are in place.
        /// </summary>
        public override void Initialize()
        {
            base.Initialize();
            // subscribe events
            StartConfigurationControllerStrategy!.ResultChanged += OnStartConfigurationResultChanged;
            StartConfigurationControllerStrategy.StateChanged += OnStartConfigurationStateChanged;
            SuitableMotorsControllerStrategy.InputChanged += OnSuitableMotorsInputChanged;
            SuitableMotorsControllerStrategy.ResultChanged += OnSuitableMotorsResultChanged;
            SuitableMotorsControllerStrategy.StateChanged += OnSuitableMotorsStateChanged;
            SuitableMotorsControllerStrategy.ActiveFilterCountChanged += OnActiveFilterCountChanged;
            SuitableMotorsControllerStrategy.ProgressChanged += OnProgressChanged;
            _gearBoxAdapterStartConfigurationControllerStrategy.ResultChanged += GearBoxAdapterStartConfigurationControllerStrategyResultChanged;
            _gearBoxAdapterStartConfigurationControllerStrategy.StateChanged += GearBoxAdapterStartConfigurationControllerStrategyStateChanged;
            UpdateNavigationInformation();
        }

        /// <summary>
        /// Removes exactly the handlers added in Initialize, so pairing the two calls keeps each
        /// handler attached at most once.
        /// </summary>
        public override void Deinitialize()
        {
            base.Deinitialize();
            StartConfigurationControllerStrategy!.ResultChanged -= OnStartConfigurationResultChanged;
            StartConfigurationControllerStrategy.StateChanged -= OnStartConfigurationStateChanged;
            SuitableMotorsControllerStrategy.InputChanged -= OnSuitableMotorsInputChanged;
            SuitableMotorsControllerStrategy.ResultChanged -= OnSuitableMotorsResultChanged;
            SuitableMotorsControllerStrategy.StateChanged -= OnSuitableMotorsStateChanged;
            SuitableMotorsControllerStrategy.ActiveFilterCountChanged -= OnActiveFilterCountChanged;
            SuitableMotorsControllerStrategy.ProgressChanged -= OnProgressChanged;
            _gearBoxAdapterStartConfigurationControllerStrategy.ResultChanged -= GearBoxAdapterStartConfigurationControllerStrategyResultChanged;
            _gearBoxAdapterStartConfigurationControllerStrategy.StateChanged -= GearBoxAdapterStartConfigurationControllerStrategyStateChanged;
        }

        /// <summary>
        /// A motor-side result also refreshes the adapter configuration from the adapter strategy's
        /// current result. Both result handlers therefore keep GearBoxAdapterConfigurationResult
        /// current, and a null adapter result leaves it unchanged.
        /// </summary>
        public override void OnStartConfigurationResultChanged(object? sender, EventArgs e)
        {
            base.OnStartConfigurationResultChanged(sender, e);

            if (_gearBoxAdapterStartConfigurationControllerStrategy?.Result == null)
            {
                return;
            }
            GearBoxAdapterConfigurationResult = _gearBoxAdapterStartConfigurationControllerStrategy.Result.Configuration;
        }

        public override void OnStartConfigurationStateChanged(object sender, EventArgs e)
        {
            if (StartConfigurationControllerStrategy == null)
            {
                return;
            }

            // Configurations are applied only when the motor strategy is back in Initial and a
            // geared motor has already been chosen, meaning both the order number and the product
            // data id are set.
            if (StartConfigurationControllerStrategy.State == SearchServiceState.Initial)
            {
                if (ModelData.MotorOrderNumber != null && ModelData.MotorProductDataId != null)
                {
                    //Start selecting suitable Adapter Gemo

                    var configurationGearboxOptions = (StartConfigurationControllerStrategy.Result as GetConfigurationResult)?.Configuration;
                    var configurationAdapterOptions = _gearBoxAdapterStartConfigurationControllerStrategy.Result?.Configuration;

                    // && binds tighter than ||, so failure requires a configuration that is
                    // present and Invalid. If the gearbox configuration is null and the adapter
                    // configuration is Valid, the code continues to SetBaseTypeAndOptions.
                    if (configurationGearboxOptions != null && configurationGearboxOptions.ResultStatus.State == ResultState.Invalid ||
                        configurationAdapterOptions != null && configurationAdapterOptions.ResultStatus.State == ResultState.Invalid)
                    {
                        // Returning here skips the state copy below, so StartConfigurationState
                        // stays ServiceFailed instead of Initial.
                        StartConfigurationState = SearchServiceState.ServiceFailed;
                        return;
                    }
                    // Uses the load factors computed in SetBaseTypeSolution, together with both
                    // configurations, which may be null.
                    SetBaseTypeAndOptions(ModelData.MotorProductDataId, ModelData.MotorOrderNumber, ModelData.MotorSeries, configurationGearboxOptions, configurationAdapterOptions,
                      ModelData.MotorManufacturerInfo, ModelData.GearboxManufacturerInfo, ModelData.LoadFactorsForSimpleSelection);
                }
            }
            // In every other case the motor strategy's state is mirrored unchanged.
            StartConfigurationState = StartConfigurationControllerStrategy.State;
        }

        public override void SetBaseTypeSolution(string gearedMotorOrderNumber, string motorBaseTypeOrderNumber, string gearboxOrderNumber,
         string motorSeries, MotorProductDataId motorProductDataId, ManufacturerInfo motorManufacturerInfo, ManufacturerInfo gearboxManufacturerInfo)
        {
            base.SetBaseTypeSolution(gearedMotorOrderNumber, motorBaseTypeOrderNumber, gearboxOrderNumber, motorSeries, motorProductDataId, motorManufacturerInfo, gearboxManufacturerInfo);
            // The geared motor order number, not the base type order number, becomes
            // ModelData.MotorOrderNumber. Null order number, product data id or series throws
            // ArgumentNullException after the base call has already run.
            ModelData.MotorOrderNumber = gearedMotorOrderNumber ?? throw new ArgumentNullException(nameof(gearedMotorOrderNumber));
            ModelData.MotorProductDataId = motorProductDataId ?? throw new ArgumentNullException(nameof(motorProductDataId));
            ModelData.MotorSeries = motorSeries ?? throw new ArgumentNullException(nameof(motorSeries));
            // Blocks on a synchronous service request before the adapter calculation starts.
            ModelData.LoadFactorsForSimpleSelection = GetLoadFactorsForSimpleSelection(motorProductDataId);
            ModelData.MotorManufacturerInfo = motorManufacturerInfo;
            ModelData.GearboxManufacturerInfo = gearboxManufacturerInfo;
            //As soon as gemo is available, adapter needs to be redimensioned
            _gearBoxAdapterStartConfigurationControllerStrategy.StartCalcAdapterGearedMotor(gearboxOrderNumber, motorProductDataId);
        }

        protected override LoadFactorsForSimpleSelection GetLoadFactorsForSimpleSelection(MotorProductDataId motorProductDataId)
        {
            // Builds the request from the product data id, the auxiliary interfaces factory and
            // the axis. Axis must be non-null.
            GetDefaultFactorsForSimpleSelectionInput input = GetDefaultFactorsForSimpleSelectionInputFactory.GetInputData(motorProductDataId, _auxiliaryInterfacesFactory, Axis!);
            GetDefaultFactorsForSimpleSelectionResult result =
                _getDefaultFactorsForSimpleSelection.RequestSync(input);

            // Wraps the four service values in SZDouble in this order: base load speed, base load
            // torque, overload speed, overload torque.
            return new LoadFactorsForSimpleSelection(new SZDouble(result.BaseLoadSpeedFactor),
                new SZDouble(result.BaseLoadTorqueFactor), new SZDouble(result.OverloadSpeedFactor),
                new SZDouble(result.OverloadTorqueFactor));
        }

        public override void SetBaseTypeAndOptions(MotorProductDataId dataId, string motorOrderNumber,
            string motorSeries, IConfiguration configuration, IConfiguration gearBoxAdapterConfiguration,
            ManufacturerInfo motorManufacturerInfo, ManufacturerInfo gearboxManufacturerInfo, LoadFactorsForSimpleSelection? loadFactors = null)
        {
            MotorBasetypeInformation information = new(
              dataId, motorOrderNumber, motorSeries, null,
              motorManufacturerInfo: motorManufacturerInfo, gearboxManufacturerInfo: gearboxManufacturerInfo);

            // With no motor on the controller, nothing is applied to the axis. The information
            // object built above is then discarded.
            if (Motor == null)
            {
                return;
            }

            // Hands the motor information, load factors, gearbox configuration and adapter
            // configuration to the axis in a single call.
            Axis!.SetMotorWithOptions(information, loadFactors, configuration, gearBoxAdapterConfiguration);
        }



        private void GearBoxAdapterStartConfigurationControllerStrategyStateChanged(object? sender, EventArgs e)
        {
            if (_gearBoxAdapterStartConfigurationControllerStrategy == null)
            {
                return;
            }

            // Once the adapter calculation is back in Initial and a geared motor is chosen, the
            // motor-side adapter geared motor calculation starts.
            if (_gearBoxAdapterStartConfigurationControllerStrategy.State == SearchServiceState.Initial)
            {
                if (ModelData.MotorOrderNumber != null && ModelData.MotorProductDataId != null)
                {
                    // StartCalc start Adapter gearbox if needed
                    var bIsDriveTrain = CommonConfigurationConsequenceFunctions.GetBoolLimit(GearBoxAdapterConfigurationResult.ConfigConsequence, ConfigurationConsequenceList.IsDriveTrain);
                    (StartConfigurationControllerStrategy as StartConfigurationMotorSelectorControllerStrategy)
                        ?.StartCalcAdapterGearedMotor(ModelData.MotorOrderNumber, ModelData.MotorProductDataId, bIsDriveTrain);
                }
            }

            // Mirrored after the optional start, so listeners see the adapter state in every case.
            GearBoxAdapterConfigurationState = _gearBoxAdapterStartConfigurationControllerStrategy.State;
        }

        private void GearBoxAdapterStartConfigurationControllerStrategyResultChanged(object? sender, EventArgs e)
        {
            // A null result is ignored, so the last known adapter configuration is kept.
            if (_gearBoxAdapterStartConfigurationControllerStrategy?.Result == null)
            {
                return;
            }
            GearBoxAdapterConfigurationResult = _gearBoxAdapterStartConfigurationControllerStrategy.Result.Configuration;
        }

        public bool GetOptimalRatioFlag()
        {
            // Without a motor the flag reads true.
            return Motor?.GetOptimalGearRatioOnly() ?? true;
        }

        public void SetOptimalRatioFlag(bool showOptimalRatioOnly)
        {
            // Without a motor the call has no effect.
            Motor?.SetOptimalGearRatioOnly(showOptimalRatioOnly);
        }
    }
}
