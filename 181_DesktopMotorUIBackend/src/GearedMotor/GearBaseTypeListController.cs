/*
 * Controls the geared-motor base-type list. It forwards events from a start-configuration strategy
 * and a suitable-motors strategy into its own state. Initialize subscribes to both strategies and
 * Deinitialize removes the same handlers. SetBaseTypeSolution stores the chosen order number,
 * product data id, series and load factors in ModelData, then starts the geared motor calculation.
 * When that calculation reports success without an error status, OnStartConfigurationStateChanged
 * reads those ModelData fields back to apply base type and options. So SetBaseTypeSolution has to
 * run before a successful state change can apply anything.
 */
using Desktop.Motor.UI.Backend.Helpers;
using System;
using System.Collections.Generic;
using Desktop.Motor.UI.Backend.Common;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Common.Infrastructure.Commons.Observer;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.General.SS_GetConfiguration;
using Shared.Common.ApplicationServices.General.SS_StartConfiguration;
using Shared.Common.DomainModel.Commons;
using Shared.Motor.ApplicationServices.SS_FindSuitableGearedMotors;
using Shared.Motor.ApplicationServices.SS_GetDefaultFactorsForSimpleSelection;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.LoadData;
using Shared.Motor.DomainModel.ProductData;
using Desktop.Motor.Infrastructure.Factories.ServiceInputFactories;
using Desktop.Motor.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.Significance;

namespace Desktop.Motor.UI.Backend.GearedMotor;

public class GearBaseTypeListController : AbstractBaseTypeListController<FindSuitableGearedMotorsInput, FindSuitableGearedMotorsResult, MotorBaseTypeData>
{
    /// <summary>
    /// Called synchronously by GetLoadFactorsForSimpleSelection to get the default speed and torque
    /// factors for a product.
    /// </summary>
    protected readonly IServiceBase<GetDefaultFactorsForSimpleSelectionInput, GetDefaultFactorsForSimpleSelectionResult> _getDefaultFactorsForSimpleSelection;
    /// <summary>
    /// Only passed to the input factory when building the default-factors request.
    /// </summary>
    private readonly IAuxiliaryInterfacesFactory _auxiliaryInterfacesFactory;

    /// <summary>
    /// Null until the suitable-motors search has produced a result; after that, the geared motor
    /// entries of that result.
    /// </summary>
    public override IEnumerable<IMotorListSortable>? SuitableMotorData
    {
        get { return _findSuitableMotorsResult?.GearedMotorDatas; }
    }

    /// <summary>
    /// Read straight from the strategy; the matching change event reaches this controller through
    /// OnActiveFilterCountChanged.
    /// </summary>
    public override int SuitableMotorActiveFilterCount
    {
        get { return SuitableMotorsControllerStrategy.ActiveFilterCount; }
    }

    /// <summary>
    /// Read straight from the strategy; updates arrive through OnProgressChanged.
    /// </summary>
    public override int SuitableMotorProgress
    {
        get { return SuitableMotorsControllerStrategy.Progress; }
    }

    public GearBaseTypeListController(IAxis axis, Desktop.Motor.UI.Backend.Common.IConfigurationControllerStrategy<StartConfigurationInput, StartConfigurationResult> startConfigurationControllerStrategy,
        AbstractSuitableMotorControllerStrategy<FindSuitableGearedMotorsInput, FindSuitableGearedMotorsResult> suitableGearedMotorsControllerStrategy, IChangeObserver changeObserver,
        IServiceBase<GetDefaultFactorsForSimpleSelectionInput, GetDefaultFactorsForSimpleSelectionResult> getDefaultFactorsForSimpleSelection, IAuxiliaryInterfacesFactory auxiliaryInterfacesFactory)
        : base(axis, startConfigurationControllerStrategy, suitableGearedMotorsControllerStrategy, changeObserver)
    {
        _getDefaultFactorsForSimpleSelection = getDefaultFactorsForSimpleSelection;
        _auxiliaryInterfacesFactory = auxiliaryInterfacesFactory;
    }

    /// <summary>
    /// Runs the base setup first, then subscribes. Each += here has a matching -= in Deinitialize.
    /// Keep the two lists in step, or handlers keep firing after deinitialization or get attached
    /// twice on re-initialization.
    /// </summary>
    public override void Initialize()
    {
        base.Initialize();

        StartConfigurationControllerStrategy.ResultChanged += OnStartConfigurationResultChanged;
        StartConfigurationControllerStrategy.StateChanged += OnStartConfigurationStateChanged;
        SuitableMotorsControllerStrategy.InputChanged += OnSuitableMotorsInputChanged;
        SuitableMotorsControllerStrategy.ResultChanged += OnSuitableMotorsResultChanged;
        SuitableMotorsControllerStrategy.StateChanged += OnSuitableMotorsStateChanged;
        SuitableMotorsControllerStrategy.ActiveFilterCountChanged += OnActiveFilterCountChanged;
        SuitableMotorsControllerStrategy.ProgressChanged += OnProgressChanged;

        // Runs after the subscriptions are in place.
        UpdateNavigationInformation();
    }

    public override void Deinitialize()
    {
        base.Deinitialize();

        StartConfigurationControllerStrategy.ResultChanged -= OnStartConfigurationResultChanged;
        StartConfigurationControllerStrategy.StateChanged -= OnStartConfigurationStateChanged;
        SuitableMotorsControllerStrategy.InputChanged -= OnSuitableMotorsInputChanged;
        SuitableMotorsControllerStrategy.ResultChanged -= OnSuitableMotorsResultChanged;
        SuitableMotorsControllerStrategy.StateChanged -= OnSuitableMotorsStateChanged;
        SuitableMotorsControllerStrategy.ActiveFilterCountChanged -= OnActiveFilterCountChanged;
        SuitableMotorsControllerStrategy.ProgressChanged -= OnProgressChanged;
    }

    /// <summary>
    /// Copies the configuration out of the strategy's result; a missing result or configuration
    /// gives null.
    /// </summary>
    public override void OnStartConfigurationResultChanged(object? sender, EventArgs e)
    {
        if (StartConfigurationControllerStrategy == null)
        {
            return;
        }

        StartConfigurationResult = StartConfigurationControllerStrategy?.Result?.Configuration;
    }

    /// <summary>
    /// Mirrors the strategy state, with one exception: a succeeded service whose configuration
    /// status is Error is reported as ServiceFailed. The early return keeps that value from being
    /// overwritten. The casts throw InvalidCastException if the result is not a
    /// GetConfigurationResult.
    /// </summary>
    public override void OnStartConfigurationStateChanged(object? sender, EventArgs e)
    {
        if (StartConfigurationControllerStrategy!.State == SearchServiceState.ServiceSucceeded)
        {
            if (((GetConfigurationResult)StartConfigurationControllerStrategy.Result).Configuration!.ResultStatus!.State == Siemens.Sizer.ConfigurationEngineInterface.ResultState.Error)
            {
                StartConfigurationState = SearchServiceState.ServiceFailed;
                return;
            }

            // Both fields are set only by SetBaseTypeSolution. Before a solution has been chosen,
            // nothing is applied.
            if (ModelData.GearedMotorOrderNumber != null && ModelData.MotorProductDataId != null)
            {
                var configurationDetail = ((GetConfigurationResult)StartConfigurationControllerStrategy.Result)?.Configuration;
                SetBaseTypeAndOptions(ModelData.GearedMotorOrderNumber, ModelData.MotorSeries, ModelData.MotorProductDataId, configurationDetail, ModelData.MotorManufacturerInfo);
            }
        }

        // Reached for every state except the error case above.
        StartConfigurationState = StartConfigurationControllerStrategy.State;
    }

    /// <inheritdoc />
    public override void SetBaseTypeSolution(string gearedMotorOrderNumber, string motorBaseTypeOrderNumber, string gearboxOrderNumber, string motorSeries,
        MotorProductDataId motorProductDataId, ManufacturerInfo? motorManufacturerInfo)
    {
        // The base method runs before the null checks, so a null order number, product data id or
        // series throws ArgumentNullException only after the base has already been updated.
        // ModelData is filled before the calculation starts because the state handler reads it
        // back. If the strategy is not a StartConfigurationMotorSelectorControllerStrategy, the
        // cast yields null and the call throws NullReferenceException.
        base.SetBaseTypeSolution(gearedMotorOrderNumber, motorBaseTypeOrderNumber, gearboxOrderNumber, motorSeries, motorProductDataId, motorManufacturerInfo);

        ModelData.GearedMotorOrderNumber = gearedMotorOrderNumber ?? throw new ArgumentNullException(nameof(gearedMotorOrderNumber));
        ModelData.MotorProductDataId = motorProductDataId ?? throw new ArgumentNullException(nameof(motorProductDataId));
        ModelData.MotorSeries = motorSeries ?? throw new ArgumentNullException(nameof(motorSeries));
        // Stored here so SetBaseTypeAndOptions can pass the factors on later.
        ModelData.LoadFactorsForSimpleSelection = GetLoadFactorsForSimpleSelection(motorProductDataId);
        ModelData.MotorManufacturerInfo = motorManufacturerInfo;
        (StartConfigurationControllerStrategy as StartConfigurationMotorSelectorControllerStrategy)!.StartCalcGearedMotor(gearedMotorOrderNumber, motorProductDataId);
    }

    /// <summary>
    /// Blocks on the service. It wraps the four returned factors in SZDouble in this order:
    /// base-load speed, base-load torque, overload speed, overload torque.
    /// </summary>
    protected override LoadFactorsForSimpleSelection GetLoadFactorsForSimpleSelection(MotorProductDataId motorProductDataId)
    {
        var input = GetDefaultFactorsForSimpleSelectionInputFactory.GetInputData(motorProductDataId, _auxiliaryInterfacesFactory, Axis);

        var result = _getDefaultFactorsForSimpleSelection.RequestSync(input);

        return new LoadFactorsForSimpleSelection(new SZDouble(result.BaseLoadSpeedFactor), new SZDouble(result.BaseLoadTorqueFactor), new SZDouble(result.OverloadSpeedFactor), new SZDouble(result.OverloadTorqueFactor));
    }

    /// <summary>
    /// Reorders the arguments for the base overload, passes null for two of its parameters, and
    /// supplies the load factors stored earlier in ModelData.
    /// </summary>
    public void SetBaseTypeAndOptions(string gearedMotorOrderNumber, string motorSeries, MotorProductDataId motorProductDataId, Siemens.Sizer.ConfigurationEngineInterface.IConfiguration? configuration, ManufacturerInfo? motorManufacturerInfo)
    {
        base.SetBaseTypeAndOptions(motorProductDataId, gearedMotorOrderNumber, motorSeries, configuration, null, motorManufacturerInfo, null ,ModelData.LoadFactorsForSimpleSelection);
    }

    public bool GetOptimalRatioFlag()
    {
        // With no motor present this reports true.
        return Motor?.GetOptimalGearRatioOnly() ?? true;
    }

    public void SetOptimalRatioFlag(bool showOptimalRatioOnly)
    {
        // Does nothing when there is no motor.
        this.Motor?.SetOptimalGearRatioOnly(showOptimalRatioOnly);
    }
}
