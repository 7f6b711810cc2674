/*
 * Builds converter dimensioning calculators for one axis, or for every axis of a DC link.
 * Single-axis drive types get a frequency-converter calculator and all other drive types get a
 * motor-module calculator. The public entry points differ in two ways: whether ramp-up input fixes
 * the product, and whether option data (dimensioning specifications and the
 * low-output-frequency/IGBT provider) is attached. All of them go through CreateCurrentCalculator.
 * Each calculator gets the injected database adapters and configurator, plus per-axis objects
 * fetched from sibling factories at creation time. The factory keeps no mutable state between
 * calls.
 */
using System.Diagnostics.CodeAnalysis;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Converter.DomainModel.Common;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.RampUp;
using Shared.Common.DomainServices.Commons.UpdateArticle;
using Shared.Converter.DomainModel.Common.Enums;
using Shared.Converter.DomainModel.FrequencyConverter;
using Shared.Converter.DomainModel.MotorModule;
using Shared.Converter.DomainServices.FrequencyConverter.IConverterDomainServicesImplementation;
using Shared.Converter.DomainServices.Interfaces.Common;
using Shared.Converter.DomainServices.Interfaces.Database;
using Shared.Converter.DomainServices.MotorModule.IConverterDomainServicesImplementation;
using Shared.Converter.Infrastructure.Adapter.Interfaces.Common;
using Shared.Converter.Infrastructure.Adapter.Interfaces.FrequencyConverter;
using Shared.Converter.Infrastructure.Adapter.Interfaces.MotorModule;
using Shared.Converter.Infrastructure.Factories.Interfaces;
using Shared.DCLink.DomainServices.Interfaces;
using Shared.DCLink.Infrastructure.Factories.Interfaces;
using Siemens.Sizer.ConfigurationEngineInterface;
using Siemens.Sizer.Significance;
using Shared.Common.Infrastructure.Globalization;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.Converter.Infrastructure.Factories.Common;

/// <summary>
/// Implements both the per-axis and the per-DC-link factory interfaces, so one instance serves both
/// kinds of caller.
/// </summary>
public class ConverterDimensioningCalculatorFactory(
  IReadOnlyProject project,
  IDBAdapterForFreqConv dBAdapterForFreqConv,
  IDBAdapterForMotorModules dBAdapterForMotorModules,
  IConfigurator configurator,
  IConfigInputBuilderFactory configInputBuilderFactory,
  IMotorData4ConverterDimensioningFactory motorDataForCurrentCalculationsFactory,
  IDimensioningSpecificationsFactory dimensioningSpecificationsFactory,
  ILowOutputFrequencyAndIgbtDataProviderFactory lowOutputFrequencyAndIgbtDataProviderFactory,
  ICpuPulseFrequencyLimitForConverterFactory cpuPulseFrequencyLimitForConverterFactory,
  ISizerGlobalization globalization) : IConverterDimensioningCalculatorFactory, IConverterDimensioningCalculatorForDcLinkFactory
{
  /// <summary>
  /// Collaborators captured from the primary constructor; every calculator built by this instance
  /// shares these same objects.
  /// </summary>
  private readonly IReadOnlyProject _project = project;
  private readonly IDBAdapterForFreqConv _dbAdapterForFreqConv = dBAdapterForFreqConv;
  private readonly IDBAdapterForMotorModules _dbAdapterForMotorModules = dBAdapterForMotorModules;
  private readonly IConfigurator _configurator = configurator;
  private readonly IConfigInputBuilderFactory _configInputBuilderFactory = configInputBuilderFactory;
  private readonly IMotorData4ConverterDimensioningFactory _motorDataForCurrentCalculationsFactory = motorDataForCurrentCalculationsFactory;
  private readonly IDimensioningSpecificationsFactory _dimensioningSpecificationsFactory = dimensioningSpecificationsFactory;
  private readonly ILowOutputFrequencyAndIgbtDataProviderFactory _lowOutputFrequencyAndIgbtDataProviderFactory = lowOutputFrequencyAndIgbtDataProviderFactory;
  private readonly ICpuPulseFrequencyLimitForConverterFactory _cpuPulseFrequencyLimitForConverterFactory = cpuPulseFrequencyLimitForConverterFactory;
  private readonly ISizerGlobalization _globalization = globalization;

  /// <summary>
  /// Full calculator with no preset product and options considered, so it gets an input builder,
  /// converter settings, specifications and the IGBT provider; returns null for an unknown axis id.
  /// </summary>
  [ExcludeFromCodeCoverage]
  public IConverterDimensioningCalculator? Create(string axisId) => CreateCurrentCalculator(axisId, null, true);

  /// <summary>
  /// Ramp-up calculator without a preset product: the input builder and settings are still built
  /// because the product is still open, but specifications and low-frequency/IGBT data are left
  /// null.
  /// </summary>
  [ExcludeFromCodeCoverage]
  public IConverterDimensioningCalculator? CreateForRampUp(string axisId) => CreateCurrentCalculator(axisId, null, false);

  /// <summary>
  /// Ramp-up calculator with preset input data: on the single-axis path this always fixes the
  /// product id, so with options off no input builder, settings or simple load values are created;
  /// on the motor-module path the same happens only when the input carries an order number.
  /// </summary>
  [ExcludeFromCodeCoverage]
  public IConverterDimensioningCalculator? CreateForRampUp(string axisId, RampUpConverterInputData converterInputData) => CreateCurrentCalculator(axisId, converterInputData, false);

  [ExcludeFromCodeCoverage]
  public Dictionary<string, IConverterDimensioningCalculatorForDcLink> CreateForDcLink(string dcLinkId)
  {
    // A DC link that is not found yields an empty sequence, so the method then returns an empty
    // dictionary instead of null.
    IEnumerable<string?>? forAssignedAxes = _project.GetDCLinkById(dcLinkId)?.GetAssignedAxes() ?? [];

    Dictionary<string, IConverterDimensioningCalculatorForDcLink> dictionary = new();

    foreach (string? id in forAssignedAxes)
    {
      // A null from Create (unknown axis) fails this type pattern and is skipped, as is any
      // calculator that does not implement the DC link interface.
      if (Create(id!) is IConverterDimensioningCalculatorForDcLink calc)
      {
        // Dictionary.Add throws if the same axis id is assigned twice to the DC link.
        dictionary.Add(id!, calc);
      }
    }

    return dictionary;
  }

  /// <summary>
  /// Main method to dispatch on different cases for creating the current calculator ..
  /// </summary>
  /// <param name="considerLowOutputFrequencyAndIgbt">Whether to consider low output frequency and IGBT data (applicable only for "final" calculators for DC link and not for RampUp) ..</param>
  private IConverterDimensioningCalculator? CreateCurrentCalculator(string axisId, RampUpConverterInputData? converterInputData, bool considerLowOutputFrequencyAndIgbt)
  {
    // An unknown axis id ends the dispatch with null rather than an exception.
    if (_project.GetAxis(axisId) is not IReadOnlyAxis axis)
    {
      return null;
    }

    // The drive type picks the family: single-axis goes to the frequency-converter path, every
    // other type to the motor-module path.
    if (axis.GetPortfolioSettings().GetAxisDriveType().IsSingleAxis())
    {
      // Ramp-up input is mapped to a product id. A missing cooling method, IP protection or mains
      // phase count becomes 0, a missing reference voltage becomes SZDouble 0, and the third field
      // is always empty. For example, a null CoolingMethod gives (CoolingMethod)0. Without input
      // data the id is null, so the converter's stored selection is used instead.
      FreqConvProductId? selectedProductId = converterInputData is not null
        ? new FreqConvProductId(
            converterInputData.OrderNumber,
            converterInputData.ConverterSeriesId,
            string.Empty,
            converterInputData.ShortOptions,
            (CoolingMethod)(converterInputData.CoolingMethod ?? 0),
            converterInputData.IpProtection ?? 0,
            converterInputData.MainPhases ?? 0,
            converterInputData.MainsFrequency,
            converterInputData.ReferenceVoltage ?? new SZDouble(0d)
            )
        : (FreqConvProductId?)null;

      // The flag is passed on as considerOptions, which also decides whether the input builder is
      // built when a product is preset.
      return GetFreqConvCurrentCalculator(axis, selectedProductId, considerOptions: considerLowOutputFrequencyAndIgbt);
    }

    // Only the ramp-up order number is used for motor modules; with no input data this passes
    // null, letting the axis selection take precedence.
    return GetMoMoCurrentCalculator(axis, converterInputData?.OrderNumber!, considerLowOutputFrequencyAndIgbt);
  }

  /// <summary>
  /// DomainServices (constructed with Infrastructure instances) per FrequencyConverter combination ..
  /// </summary>
  private FreqConvDimensioningCalculator GetFreqConvCurrentCalculator(IReadOnlyAxis axis, FreqConvProductId? selectedProductId, bool considerOptions)
  {
    IReadOnlyFrequencyConverter? converter = axis.GetFrequencyConverter();
    // An explicit product id wins over the converter's stored selection; both may be null, and the
    // calculator is still built.
    FreqConvProductId? selected = selectedProductId ?? converter?.GetSelectedProductId();

    #region instantiate Infrastructure instances

    // Motor data is fetched on every path, whatever the options.
    IMotorData4ConverterDimensioning motorDataForCurrentCalculation = _motorDataForCurrentCalculationsFactory.GetMotorData4ConverterDimensioning(axis.Id);
    FreqConvPortfolioSelectionSettings portfolio = axis.GetPortfolioSettings().GetFrequencyConverterPortfolioSelectionSettings();
    IConfigInputBuilder? converterInputBuilder = null;

    DimensioningSpecifications? converterSpecs = null;
    ILowOutputFrequencyAndIgbtDataProvider? lowOutputFrequencyAndIgbtDataProvider = null;
    ConverterSettings? converterSettings = null;
    SimpleLoadCurrents? simpleLoadCurrents = null;
    SimplePowerSelection? simplePowerSelection = null;

    // The input builder and settings are needed when the product is still open or when options are
    // considered. A ramp-up with a preset product and no options skips them and passes nulls to
    // the calculator.
    if (selectedProductId is null || considerOptions)
    {
      // The current culture is read once here, so the builder keeps the culture active at creation
      // time.
      converterInputBuilder = _configInputBuilderFactory.GetFreqConvInputBuilder(axis.Id, null, _globalization.GetCurrentCulture());
      ControlMode controlMode = axis.GetSelectedControlMode();
      // On this path the pulse frequency comes from the frequency converter; the motor-module path
      // reads it from the axis.
      int? pulsFrequency = converter?.GetSelectedPulseFrequency();
      converterSettings = new ConverterSettings(controlMode, pulsFrequency);

      // Without a selected motor, current and power targets come from the converter's simple load
      // settings; each value stays null when those settings or the converter are missing.
      if (!axis.IsMotorSelected())
      {
        // not all single-motor parameters are filled in the axis when converter-only ..
        IReadOnlyConverterSimpleLoadSettings? converterSimpleLoadSettings = converter?.GetDefineSimpleLoadSettings();
        simpleLoadCurrents = new SimpleLoadCurrents()
        {
          RequiredRmsCurrent = converterSimpleLoadSettings?.GetRequiredRMSCurrent()?.Value,
          RequiredMaxCurrent = converterSimpleLoadSettings?.GetRequiredMaxCurrent()?.Value
        };

        simplePowerSelection = new SimplePowerSelection(converterSimpleLoadSettings?.GetRequiredMeanPower(), converterSimpleLoadSettings?.GetRequiredMaxPower());
      }
    }

    // elective stuff for booster and similar ..
    if (considerOptions)
    {
      // Option data is attached only for full calculators, never for ramp-up ones.
      converterSpecs = _dimensioningSpecificationsFactory.GetDimensioningSpecifications(axis.Id);
      lowOutputFrequencyAndIgbtDataProvider = _lowOutputFrequencyAndIgbtDataProviderFactory.Create(axis.Id);
    }

    #endregion

    // Every nullable argument may arrive null here, including the selected product.
    return new FreqConvDimensioningCalculator(
      _dbAdapterForFreqConv, _configurator, converterInputBuilder, motorDataForCurrentCalculation, lowOutputFrequencyAndIgbtDataProvider,
      selected, portfolio, converterSpecs, converterSettings, simpleLoadCurrents, simplePowerSelection);
  }

  /// <summary>
  /// DomainServices (constructed with Infrastructure instances) per MoMo combination ..
  /// </summary>
  private MotorModuleDimensioningCalculator GetMoMoCurrentCalculator(IReadOnlyAxis axis, string? selectedOrderNumber, bool considerOptions)
  {
    IReadOnlyMotorModule? converter = axis.GetMotorModule();
    string? combiOrderNumber = axis.GetCombiMotorModuleOrderNumber();
    // Selection precedence: explicit ramp-up order number, then the axis's combination
    // motor-module order number, then the motor module's base-type order number; null if none is
    // set.
    string? selected = selectedOrderNumber ?? combiOrderNumber ?? converter?.GetSelectedBaseTypeOrderNumber();

    #region instantiate Infrastructure instances

    IMotorData4ConverterDimensioning motorDataForCurrentCalculation = _motorDataForCurrentCalculationsFactory.GetMotorData4ConverterDimensioning(axis.Id);
    MotorModulePortfolioSelectionSettings portfolio = axis.GetPortfolioSettings().GetMotorModulePortfolioSelectionSettings();
    IConfigInputBuilder? converterInputBuilder = null;

    DimensioningSpecifications? converterSpecs = null;
    ILowOutputFrequencyAndIgbtDataProvider? lowOutputFrequencyAndIgbtDataProvider = null;
    ConverterSettings? converterSettings = null;
    SimpleLoadCurrents? simpleLoadCurrents = null;
    SimplePowerSelection? simplePowerSelection = null;

    // Same rule as the frequency-converter path: build input data when no order number was preset
    // or when options are considered.
    if (selectedOrderNumber is null || considerOptions)
    {
      converterInputBuilder = _configInputBuilderFactory.GetMotorModuleInputBuilder(axis.Id, null, _globalization.GetCurrentCulture());
      ControlMode controlMode = axis.GetSelectedControlMode();
      // Unlike the frequency-converter path, the pulse frequency is read from the axis rather than
      // from the motor module.
      int? pulsFrequency = axis.GetSelectedPulseFrequency();
      converterSettings = new ConverterSettings(controlMode, pulsFrequency);

      if (!axis.IsMotorSelected())
      {
        // not all single-motor parameters are filled in the axis when converter-only ..
        IReadOnlyConverterSimpleLoadSettings? converterSimpleLoadSettings = converter?.GetDefineSimpleLoadSettings();
        simpleLoadCurrents = new SimpleLoadCurrents()
        {
          RequiredRmsCurrent = converterSimpleLoadSettings?.GetRequiredRMSCurrent()?.Value,
          RequiredMaxCurrent = converterSimpleLoadSettings?.GetRequiredMaxCurrent()?.Value
        };

        simplePowerSelection = new SimplePowerSelection(converterSimpleLoadSettings?.GetRequiredMeanPower(), converterSimpleLoadSettings?.GetRequiredMaxPower());
      }
    }

    // optional stuff for booster and similar ..
    if (considerOptions)
    {
      converterSpecs = _dimensioningSpecificationsFactory.GetDimensioningSpecifications(axis.Id);
      lowOutputFrequencyAndIgbtDataProvider = _lowOutputFrequencyAndIgbtDataProviderFactory.Create(axis.Id);
    }

    // special case ..
    ICpuPulseFrequencyLimitForConverter? cpuPulseFrequencyLimitForConverter = null;

    // The CPU pulse-frequency limit is supplied only for motor-module expansion axes; for all
    // other axes it stays null.
    if (axis.IsMotorModuleExpansion())
    {
      cpuPulseFrequencyLimitForConverter = _cpuPulseFrequencyLimitForConverterFactory.GetCpuPulseFrequencyLimitForConverter(axis.Id);
    }

    #endregion

    // The CU generation is read from the axis at creation time and passed alongside the selected
    // order number.
    return new MotorModuleDimensioningCalculator(
      _dbAdapterForMotorModules, _configurator, converterInputBuilder, motorDataForCurrentCalculation, lowOutputFrequencyAndIgbtDataProvider,
      selected, axis.GetCuGeneration(), portfolio, converterSpecs, converterSettings, simpleLoadCurrents, simplePowerSelection,
      cpuPulseFrequencyLimitForConverter);
  }
}
