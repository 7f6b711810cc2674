/*
 * Runs a two-stage configuration for a chosen drive-system base type. SetBaseTypeSolution stores
 * the selection in ModelData and starts the motor start configuration. When that succeeds with a
 * frequency converter in its consequences, the converter start configuration is started. When the
 * converter stage succeeds, the drive system and its options are written to the motor together
 * with both configuration results. Initialize subscribes the handlers to the start, converter and
 * suitable-motor strategies and Deinitialize removes them, so the two calls belong in pairs. Load
 * factors for simple selection come from a synchronous service call and are kept in ModelData.
 */
using System;
using System.Collections.Generic;
using Desktop.Common.Infrastructure.Commons.Observer;
using Siemens.Sizer.Significance;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Common.UI.Backend.Controller.UpdateArticles;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.General;
using Shared.Common.ApplicationServices.General.SS_StartConfiguration;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Globalization;
using Shared.Motor.ApplicationServices.SS_FindSuitableDriveSystems;
using Shared.Motor.ApplicationServices.SS_GetDefaultFactorsForSimpleSelectionOfDriveSystems;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainModel.LoadData;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainServices.UpdateArticles;
using Shared.Motor.Infrastructure.Adapter.Interfaces;
using Siemens.Sizer.ConfigurationEngineInterface;
using Desktop.Motor.UI.Backend.Common;
using Desktop.Motor.UI.Backend.UpdateArticles;
using Desktop.Motor.Infrastructure.Factories.ServiceInputFactories;

namespace Desktop.Motor.UI.Backend.DriveSystem
{
    /// <summary>
    /// Base-type list for drive systems, in which a second configuration strategy runs after the
    /// motor start configuration for the converter.
    /// </summary>
    public class DriveSystemBaseTypeListController
    : AbstractBaseTypeListController<FindSuitableDriveSystemsInput, FindSuitableDriveSystemsResult, MotorBaseTypeData>
  {
    /// <summary>
    /// Called synchronously by GetLoadFactorsForSimpleSelection to obtain the default speed and
    /// torque factors for a product.
    /// </summary>
    protected readonly IServiceBase<GetDefaultFactorsForSimpleSelectionOfDriveSystemsInput, GetDefaultFactorsForSimpleSelectionOfDriveSystemsResult> _getDefaultFactorsForSimpleSelection;
    /// <summary>
    /// Backing field for ConverterStartConfigurationResult; it stays null until the converter
    /// strategy reports a result.
    /// </summary>
    private IConfiguration? _converterConfiguration;

    /// <summary>
    /// Started only from OnStartConfigurationStateChanged, after the motor start configuration has
    /// succeeded and named a converter.
    /// </summary>
    public Desktop.Motor.UI.Backend.Common.IConfigurationControllerStrategy<StartConfigurationInput, StartConfigurationResult> ConverterStartConfigurationControllerStrategy { get; }

    /// <summary>
    /// Handed to the motor in SetBaseTypeAndOptions alongside StartConfigurationResult.
    /// </summary>
    protected IConfiguration? ConverterStartConfigurationResult
    {
      get =>
        _converterConfiguration;
      set
      {
        // Compares references, so the event is raised only for a different instance. Assigning the
        // same object again, or null over null, raises nothing.
        if (!ReferenceEquals(_converterConfiguration, value))
        {
          _converterConfiguration = value;
          ConverterStartConfigurationResultChanged?.Invoke(this, EventArgs.Empty);
        }
      }
    }

    /// <summary>
    /// Raised by the ConverterStartConfigurationResult setter when the stored reference changes.
    /// </summary>
    public event EventHandler? ConverterStartConfigurationResultChanged;

    /// <summary>
    /// Used only to build the service input for the default load factors.
    /// </summary>
    private IAxisDataForMotorFactory AxisDataForMotorFactory { get; }

    /// <summary>
    /// Null until the suitable-drive-system search has produced a result.
    /// </summary>
    public override IEnumerable<IMotorListSortable>? SuitableMotorData => _findSuitableMotorsResult?.DriveSystemDatas;

    public override int SuitableMotorActiveFilterCount
    {
      // Read straight from the strategy on every access, so the value is never cached here.
      get { return SuitableMotorsControllerStrategy.ActiveFilterCount; }
    }

    public override int SuitableMotorProgress
    {
      get { return SuitableMotorsControllerStrategy.Progress; }
    }

    /// <summary>
    /// Only stores dependencies; event subscriptions wait for Initialize.
    /// </summary>
    public DriveSystemBaseTypeListController(IAxis axis, 
      Desktop.Motor.UI.Backend.Common.IConfigurationControllerStrategy<StartConfigurationInput, StartConfigurationResult> startConfigurationControllerStrategy,
      Desktop.Motor.UI.Backend.Common.IConfigurationControllerStrategy<StartConfigurationInput, StartConfigurationResult> converterStartConfigurationControllerStrategy,
      AbstractSuitableMotorControllerStrategy<FindSuitableDriveSystemsInput, FindSuitableDriveSystemsResult> suitableDriveSystemsControllerStrategy,
      IChangeObserver changeObserver,
      IServiceBase<GetDefaultFactorsForSimpleSelectionOfDriveSystemsInput, GetDefaultFactorsForSimpleSelectionOfDriveSystemsResult> getDefaultFactorsForSimpleSelection,
      IAxisDataForMotorFactory axisDataForMotorFactory)
      : base(axis, startConfigurationControllerStrategy, suitableDriveSystemsControllerStrategy, changeObserver)
    {
      _getDefaultFactorsForSimpleSelection = getDefaultFactorsForSimpleSelection;
      AxisDataForMotorFactory = axisDataForMotorFactory;
      ConverterStartConfigurationControllerStrategy = converterStartConfigurationControllerStrategy;
    }

    public override void Initialize()
    {
      // The base runs first, so the handlers below are attached on top of whatever the base sets
      // up.
      base.Initialize();
      StartConfigurationControllerStrategy.ResultChanged += OnStartConfigurationResultChanged;
      StartConfigurationControllerStrategy.StateChanged += OnStartConfigurationStateChanged;
      ConverterStartConfigurationControllerStrategy.ResultChanged += OnConverterStartConfigurationResultChanged;
      ConverterStartConfigurationControllerStrategy.StateChanged += OnConverterStartConfigurationStateChanged;
      SuitableMotorsControllerStrategy.InputChanged += OnSuitableMotorsInputChanged;
      SuitableMotorsControllerStrategy.ResultChanged += OnSuitableMotorsResultChanged;
      SuitableMotorsControllerStrategy.StateChanged += OnSuitableMotorsStateChanged;
      SuitableMotorsControllerStrategy.ActiveFilterCountChanged += OnActiveFilterCountChanged;
      SuitableMotorsControllerStrategy.ProgressChanged += OnProgressChanged;

      // Runs after all subscriptions, so later strategy events reach handlers that are already
      // attached.
      UpdateNavigationInformation();
    }

    public override void Deinitialize()
    {
      // Removes exactly the nine handlers Initialize added; a second Initialize without this call
      // would attach them twice.
      base.Deinitialize();
      StartConfigurationControllerStrategy.ResultChanged -= OnStartConfigurationResultChanged;
      StartConfigurationControllerStrategy.StateChanged -= OnStartConfigurationStateChanged;
      ConverterStartConfigurationControllerStrategy.ResultChanged -= OnConverterStartConfigurationResultChanged;
      ConverterStartConfigurationControllerStrategy.StateChanged -= OnConverterStartConfigurationStateChanged;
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
      // If the strategy has no result, null is stored.
      StartConfigurationResult = StartConfigurationControllerStrategy?.Result?.Configuration;
    }

    public override void OnStartConfigurationStateChanged(object? sender, EventArgs e)
    {
      if (StartConfigurationControllerStrategy == null)
      {
        return;
      }
      // The success case does not set StartConfigurationState itself, so the overall state keeps
      // its earlier value, such as ServiceIsRunning, until the converter stage reports.
      switch (StartConfigurationControllerStrategy.State)
      {
        case SearchServiceState.ServiceFailed:
          StartConfigurationState = SearchServiceState.ServiceFailed;
          break;
        case SearchServiceState.ServiceSucceeded:

          // SetBaseTypeSolution must have filled both values before a success arrives; otherwise
          // this throws.
          if((ModelData.GearedMotorOrderNumber is null) || (ModelData.MotorProductDataId is null))
          {
            throw new InvalidOperationException();
          }

          // A success whose configuration status is not Ok is reported as a failure.
          if (StartConfigurationControllerStrategy?.Result?.Configuration?.ResultStatus?.State == ResultState.Ok)
          {
            // Stays empty when the consequence is missing; it becomes null when the consequence is
            // not a string. Either case leads to the failure branch.
            string? frequencyConverterBase = string.Empty;
            if (StartConfigurationControllerStrategy.Result.Configuration.ConfigConsequence.PrimaryConsequenceDictionary.TryGetValue(ConfigurationConsequenceList.FrequencyConverter, out object? consequence))
            {
              frequencyConverterBase = consequence as string;
            }
            if (!string.IsNullOrEmpty(frequencyConverterBase))
            {
              // The converter stage receives the converter base and the product data id, in that
              // order.
              ConverterStartConfigurationControllerStrategy.StartCalc(new object[]
              {
                                frequencyConverterBase,
                                ModelData.MotorProductDataId
              });
            }
            else
            {
              // With no converter the chain stops here, and the converter stage never starts.
              StartConfigurationState = SearchServiceState.ServiceFailed;
            }
          }
          else
          {
            StartConfigurationState = SearchServiceState.ServiceFailed;
          }
          break;
        default:
          // Passes through other states such as ServiceIsRunning unchanged.
          StartConfigurationState = StartConfigurationControllerStrategy.State;
          break;
      }
    }

    public void OnConverterStartConfigurationResultChanged(object? sender, EventArgs e)
    {
      if (ConverterStartConfigurationControllerStrategy == null)
      {
        return;
      }
      ConverterStartConfigurationResult = ConverterStartConfigurationControllerStrategy?.Result?.Configuration;
    }

    public void OnConverterStartConfigurationStateChanged(object? sender, EventArgs e)
    {
      if (ConverterStartConfigurationControllerStrategy == null)
      {
        return;
      }
      // While the converter stage runs, its state is not copied. The overall state therefore stays
      // as the first stage left it, and only final converter states overwrite it.
      if (ConverterStartConfigurationControllerStrategy.State != SearchServiceState.ServiceIsRunning)
      {
        StartConfigurationState = ConverterStartConfigurationControllerStrategy.State;
      }
      if (ConverterStartConfigurationControllerStrategy.State == SearchServiceState.ServiceSucceeded)
      {
        // The last step of the chain. It uses the values stored by SetBaseTypeSolution, together
        // with both configuration results.
        SetBaseTypeAndOptions(ModelData.GearedMotorOrderNumber, ModelData.MotorSeries, ModelData.MotorProductDataId, ModelData.InverterMounting, ModelData.MotorManufacturerInfo);
      }
    }

    /// <summary>
    /// Throws for a null order number, product data id, series or inverter mounting; connection and
    /// manufacturer info may be null. The load factors are fetched again on every call,
    /// synchronously and before the calculation starts.
    /// </summary>
    public void SetBaseTypeSolution(string? gearedMotorOrderNumber, string? motorBaseTypeOrderNumber, string? gearboxOrderNumber, string? motorSeries, MotorProductDataId? motorProductDataId, Connection? connection, InverterMounting? inverterMounting, ManufacturerInfo? motorManufacturerInfo)
    {
      ModelData.GearedMotorOrderNumber = gearedMotorOrderNumber ?? throw new ArgumentNullException(nameof(gearedMotorOrderNumber));
      ModelData.MotorProductDataId = motorProductDataId ?? throw new ArgumentNullException(nameof(motorProductDataId));
      ModelData.MotorSeries = motorSeries ?? throw new ArgumentNullException(nameof(motorSeries));
      ModelData.InverterMounting = inverterMounting ?? throw new ArgumentException(nameof(inverterMounting));
      ModelData.LoadFactorsForSimpleSelection = GetLoadFactorsForSimpleSelection(motorProductDataId);
      ModelData.MotorManufacturerInfo = motorManufacturerInfo;
      // Starts the chain; its outcome comes back through OnStartConfigurationStateChanged.
      StartConfigurationControllerStrategy.StartCalc(new object[]
      {
                ModelData.GearedMotorOrderNumber,
                motorProductDataId,
                connection
      });
    }

    protected override LoadFactorsForSimpleSelection GetLoadFactorsForSimpleSelection(MotorProductDataId motorProductDataId)
    {

      // Builds the service input from the product, the axis data factory and the axis.
      var serviceInput = GetDefaultFactorsForSimpleSelectionInputFactory.GetInputDataOfDriveSystem(motorProductDataId, AxisDataForMotorFactory, Axis);
      GetDefaultFactorsForSimpleSelectionOfDriveSystemsResult defaultFactorResult = 
        _getDefaultFactorsForSimpleSelection.RequestSync(serviceInput);

      // Wraps the four factors in constructor order: base-load speed, base-load torque, overload
      // speed, overload torque.
      var result = new LoadFactorsForSimpleSelection(new SZDouble(defaultFactorResult.BaseLoadSpeedFactor),
                                                   new SZDouble(defaultFactorResult.BaseLoadTorqueFactor),
                                                   new SZDouble(defaultFactorResult.OverloadSpeedFactor),
                                                   new SZDouble(defaultFactorResult.OverloadTorqueFactor));
      return result;
    }

    public void SetBaseTypeAndOptions(string? gearedMotorOrderNumber, string? motorSeries, MotorProductDataId? motorProductDataId, InverterMounting inverterMounting, ManufacturerInfo? motorManufacturerInfo)
    {
      // The final constructor argument is passed as null.
      MotorBasetypeInformation motorBasetypeInformation = new (motorProductDataId,
                                                                    gearedMotorOrderNumber,
                                                                    motorSeries,
                                                                    inverterMounting,
                                                                    motorManufacturerInfo,
                                                                    null);
      // Fetches the factors only when none are stored, and does so even when there is no motor to
      // receive them.
      if (ModelData.LoadFactorsForSimpleSelection == null)
      {
        ModelData.LoadFactorsForSimpleSelection = GetLoadFactorsForSimpleSelection(motorProductDataId);
      }
      if (Motor == null)
      {
        return;
      }
      // Both configuration results may still be null if a stage produced no configuration.
      Motor.SetSelectedDriveSystemAndOptions(motorBasetypeInformation, ModelData.LoadFactorsForSimpleSelection, StartConfigurationResult, ConverterStartConfigurationResult);
    }

    public bool GetOptimalRatioFlag()
    {
      // Reports true when the axis has no motor.
      return Motor?.GetOptimalGearRatioOnly() ?? true;
    }

    public void SetOptimalRatioFlag(bool showOptimalRatioOnly)
    {
      // Does nothing when there is no motor.
      Motor?.SetOptimalGearRatioOnly(showOptimalRatioOnly);
    }
  }
}
