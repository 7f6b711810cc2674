/*
 * Drives the base type list page for rotary motors. It shows the suitable motor base types found
 * by a search strategy, and when the user picks one it runs a configuration before writing the
 * choice to the axis. Picking a base type stores it as pending and starts the configurator. When
 * the configuration strategy's state changes, the handler applies the pending base type with the
 * finished configuration, computes default load factors through the simple-selection service, and
 * clears the pending entry. Event handlers are attached in Initialize and removed in Deinitialize,
 * so the two must stay paired.
 */
using Desktop.Motor.Infrastructure.Adapter.Interfaces;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Motor.UI.Backend.Common;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.General.SS_StartConfiguration;
using Shared.Motor.ApplicationServices.SS_FindSuitableMotors;
using Shared.Motor.ApplicationServices.SS_GetDefaultFactorsForSimpleSelection;
using Shared.Motor.DomainModel;
using System;
using System.Collections.Generic;



namespace Desktop.Motor.UI.Backend;

/// <summary>
/// Class to control the information of the base type list page.
/// </summary>
public class MotorBaseTypeListController : AbstractBaseTypeListController<FindSuitableMotorsInput,FindSuitableMotorsResult,MotorBaseTypeData>
{
  /// <summary>
  /// Holds the base type that is waiting for a finished configuration. SetBaseTypeSolution sets it
  /// and it is cleared once applied, so a later state change cannot apply it a second time.
  /// </summary>
  protected MotorBaseTypeData? _baseTypeData;

  /// <summary> Service to request the default factors for simple selection with that the inputs can be calculated</summary>
  protected readonly IServiceBase<GetDefaultFactorsForSimpleSelectionInput, GetDefaultFactorsForSimpleSelectionResult> _getDefaultFactorsForSimpleSelection;

  private readonly IAuxiliaryInterfacesFactory _auxiliaryInterfacesFactory;
  /// <summary>
  /// Null while no find result is held.
  /// </summary>
  public override IEnumerable<IMotorListSortable>? SuitableMotorData => _findSuitableMotorsResult?.RotaryMotorBaseTypeSolutions;
  public override int SuitableMotorActiveFilterCount => SuitableMotorsControllerStrategy.ActiveFilterCount;
  public override int SuitableMotorProgress => SuitableMotorsControllerStrategy.Progress;

  public MotorBaseTypeListController(IAxis axis,
    Desktop.Motor.UI.Backend.Common.IConfigurationControllerStrategy<StartConfigurationInput, StartConfigurationResult> startConfigurationControllerStrategy,
    AbstractSuitableMotorControllerStrategy<FindSuitableMotorsInput,FindSuitableMotorsResult> suitableMotorsControllerStrategy,
    IChangeObserver changeObserver,
    IServiceBase<GetDefaultFactorsForSimpleSelectionInput, GetDefaultFactorsForSimpleSelectionResult> getDefaultFactorsForSimpleSelection,
    IAuxiliaryInterfacesFactory auxiliaryInterfacesFactory)
     : base(axis, startConfigurationControllerStrategy, suitableMotorsControllerStrategy, changeObserver)
  {
    _getDefaultFactorsForSimpleSelection = getDefaultFactorsForSimpleSelection;
    _auxiliaryInterfacesFactory = auxiliaryInterfacesFactory;
  }

  /// <summary>
  /// Each subscription here has a matching removal in Deinitialize. Subscribing again without that
  /// removal would make every handler run twice per event.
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

  public override void OnStartConfigurationResultChanged(object? sender, EventArgs e)
  {
    if (StartConfigurationControllerStrategy == null)
    {
      return;
    }

    // Mirrors the configurator's latest configuration, or null when it has no result yet.
    StartConfigurationResult = StartConfigurationControllerStrategy?.Result?.Configuration;
  }

  public override void OnStartConfigurationStateChanged(object? sender, EventArgs e)
  {
    if (StartConfigurationControllerStrategy == null)
    {
      return;
    }

    // Check if configuration is completed
    if (StartConfigurationControllerStrategy.State == SearchServiceState.ServiceSucceeded)
    {
      // When the configurationResult is aborted set the state to aborted
      if (StartConfigurationControllerStrategy.Result!.Configuration!.ResultStatus!.State == Siemens.Sizer.ConfigurationEngineInterface.ResultState.Error)
      {
        // An Error result is reported as a failed service even though the service call itself
        // succeeded. Returning here keeps the pending base type and skips the state copy at the
        // end.
        StartConfigurationState = SearchServiceState.ServiceFailed;
        return;
      }

      // Only start changing stuff if we have stored a pending request, otherwise we end up in a crash loop
      if (_baseTypeData != null)
      {
        // Applies the pending choice with the fresh configuration and then clears it. Example:
        // pick A, the configuration succeeds, A is written to the axis once and _baseTypeData
        // becomes null.
        var configurationResult = StartConfigurationControllerStrategy.Result?.Configuration!;
        SetBaseTypeAndOptions(_baseTypeData, configurationResult);
        _baseTypeData = null;
      }
    }

    // In every other state, and after a successful apply, the configurator state is copied through
    // unchanged.
    StartConfigurationState = StartConfigurationControllerStrategy.State;
  }

  /// <inheritdoc/>
  public override void SetBaseTypeSolution(MotorBaseTypeData baseTypeData)
  {
    base.SetBaseTypeSolution(baseTypeData);
    // Stores the pick before starting the configurator, so the state handler finds it when the run
    // succeeds. The start is issued through the motor selector strategy with the base type's order
    // number and data id.
    _baseTypeData = baseTypeData ?? throw new System.ArgumentNullException(nameof(baseTypeData));
    (StartConfigurationControllerStrategy as StartConfigurationMotorSelectorControllerStrategy)!.StartCalcNonGearedMotor(_baseTypeData.OrderNumber, _baseTypeData.DataId);
  }

  /// <summary>
  /// Requests the four default factors synchronously, waiting until the service answers. Each
  /// factor is wrapped in an SZDouble, in the order base-load speed, base-load torque, overload
  /// speed, overload torque.
  /// </summary>
  protected override Shared.Motor.DomainModel.LoadData.LoadFactorsForSimpleSelection GetLoadFactorsForSimpleSelection(Shared.Motor.DomainModel.ProductData.MotorProductDataId motorProductDataId)
  {
    var input = GetDefaultFactorsForSimpleSelectionInputFactory
      .GetInputData(motorProductDataId, _auxiliaryInterfacesFactory, Axis);

    var result = _getDefaultFactorsForSimpleSelection.RequestSync(input);

    return new Shared.Motor.DomainModel.LoadData.LoadFactorsForSimpleSelection(
      new Siemens.Sizer.Significance.SZDouble(result.BaseLoadSpeedFactor),
      new Siemens.Sizer.Significance.SZDouble(result.BaseLoadTorqueFactor),
      new Siemens.Sizer.Significance.SZDouble(result.OverloadSpeedFactor),
      new Siemens.Sizer.Significance.SZDouble(result.OverloadTorqueFactor));
  }

  /// <summary>
  /// Setting the after configuration data.
  /// </summary>
  /// <param name="baseTypeData">Base type motor</param>
  public void SetBaseTypeAndOptions(MotorBaseTypeData baseTypeData, Siemens.Sizer.ConfigurationEngineInterface.IConfiguration configuration)
  {
    // Passes the base type's identity and configuration to the base class; the null arguments are
    // left unset here.
    base.SetBaseTypeAndOptions(
      baseTypeData.DataId,
      baseTypeData.OrderNumber,
      baseTypeData.Series,
      configuration,
      null,
      baseTypeData.ManufacturerInfo,
      null,
      null);

    // Built from the same identity fields, with its two optional slots left null.
    var motorSeleted = new MotorBasetypeInformation(
      baseTypeData.DataId,
      baseTypeData.OrderNumber,
      baseTypeData.Series,
      null,
      baseTypeData.ManufacturerInfo,
      null
      );



    // The factors are requested before the motor check, so the service call happens even when the
    // axis has no motor.
    var factor = GetLoadFactorsForSimpleSelection(baseTypeData.DataId);

    // Without a motor on the axis nothing is written. Otherwise the motor information, factors and
    // configuration are set together in one call.
    if (Motor == null)
    {
      return;
    }
    Axis.SetMotorWithOptions(motorSeleted, factor, configuration);
  }
}
