using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

using Shared.Axis.DomainModel;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.Commons.Progress;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Curves.DataClasses;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.GuardClauses;
using Shared.Common.DomainModel.Commons.ProductFilter;
using Shared.Common.DomainServices.Commons;
using Shared.Common.DomainServices.Interfaces;
using Shared.Common.DomainServices.Interfaces.Database;
using Shared.Converter.DomainServices.Interfaces;
using Shared.Motor.ApplicationServices.Common;
using Shared.Motor.ApplicationServices.Common.ApplicationServiceInputs;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.Curves;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainModel.MechanicalBrake;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainModel.VoltageData;
using Shared.Motor.DomainServices.BrakeCalculations;
using Shared.Motor.DomainServices.Checks;
using Shared.Motor.DomainServices.CurveBuilding;
using Shared.Motor.DomainServices.Curves;
using Shared.Motor.DomainServices.EnvironmentalAdjustments;
using Shared.Motor.DomainServices.Interfaces.Database;
using Shared.Motor.DomainServices.Interfaces.Loads4MotorDimensioning;
using Shared.Motor.DomainServices.LoadCalculations;
using Shared.Motor.DomainServices.LoadCalculations.Loads4Dimensioning.RotaryMotor;
using Shared.Motor.DomainServices.MotorCalculations;
using Shared.Motor.DomainServices.MotorSorting;
using Shared.Motor.DomainServices.MotorVoltage;
using Shared.Motor.DomainServices.SpeedUtilizationCalculations;
using Siemens.Sizer.Significance;

namespace Shared.Motor.ApplicationServices.SS_FindSuitableMotors
{
  /// <summary>
  /// Service job implementation for 'FindSuitableMotorsService' service. It is used by the service layer.
  /// </summary>
  public class FindSuitableMotorsServiceJob
    : Shared.Common.ApplicationServices.Commons.ServiceBaseEx.ServiceJobExBase<FindSuitableMotorsInput, FindSuitableMotorsResult>
  {
    #region Construction and Destruction
    /// <summary>
    /// Creates an instance of 'FindSuitableMotorsServiceJob'. Only the constructor of the base class is called.
    /// The specific constructor of the service class does the necessary setup.
    /// </summary>
    /// <param name="serviceInfrastructure">Auto-wired instance.</param>
    /// <param name="dbAdapterForMotors">Auto-wired instance.</param>
    public FindSuitableMotorsServiceJob(
      IServiceInfrastructure serviceInfrastructure,
      IDBAdapterForMotors dbAdapterForMotors,
      IDBAdapterForSysConstr dbAdapterForSysConstraints,
      IDBAdapterForMotorSeries dbAdapterForMotorSeries,
      Motor.DomainModel.Curves.IMotorCurveDataProvider motorCurveDataProvider,
      IDeraterFactoryProvider deraterFactoryProvider,
      IMotorDimSpecChecks4FindSuitable motorDimSpecChecks4FindSuitable,
      IMotorVoltageDeterminator motorVoltageDeterminator,
      ISpeedUtilizationCalculatorFactory speedUtilizationFactory)
      : base(serviceInfrastructure)
    {
      this.DbAdapterForMotors = dbAdapterForMotors;
      this.DbAdapterForSysConstraints = dbAdapterForSysConstraints;
      this.DbAdapterForMotorSeries = dbAdapterForMotorSeries;
      this.MotorCurveDataProvider = motorCurveDataProvider;
      this.DeraterFactoryProvider = deraterFactoryProvider;
      this.MotorDimSpecChecks4FindSuitable = motorDimSpecChecks4FindSuitable;
      this.MotorVoltageDeterminator = motorVoltageDeterminator;
      this.SpeedUtilizationFactory = speedUtilizationFactory;
    }
    #endregion

    #region Service
    /// <summary>
    /// Get the database adapter injected during creation.
    /// </summary>
    public IDBAdapterForMotors DbAdapterForMotors { get; }
    public IDBAdapterForSysConstr DbAdapterForSysConstraints { get; }
    public IDBAdapterForMotorSeries DbAdapterForMotorSeries { get; }
    /// <summary>
    /// Get the motor curve data provider injected during creation.
    /// </summary>
    public Shared.Motor.DomainModel.Curves.IMotorCurveDataProvider MotorCurveDataProvider { get; }
    /// <summary>
    /// Get the derater factory provider injected during creation.
    /// </summary>
    public IDeraterFactoryProvider DeraterFactoryProvider { get; }
    /// <summary>
    /// Get the dimensioning specification checks injected during creation.
    /// </summary>
    public IMotorDimSpecChecks4FindSuitable MotorDimSpecChecks4FindSuitable { get; }
    /// <summary>
    /// Get the motor voltage determinator injected during creation.
    /// </summary>
    public IMotorVoltageDeterminator MotorVoltageDeterminator { get; }
    /// <summary>
    /// Get the speed utilization calculator factory injected during creation.
    /// </summary>
    public ISpeedUtilizationCalculatorFactory SpeedUtilizationFactory { get; }

    /// <summary>
    /// The service logic implementation.
    /// </summary>
    /// <param name="input">The input of the service.</param>
    /// <param name="progress">The service execution will report the progress using this handle.</param>
    /// <param name="cancelToken">Used to implement service cancellation in cooperative multithreading environment.</param>
    /// <returns>The result of the service.</returns>
    public override FindSuitableMotorsResult Execute(FindSuitableMotorsInput input,
      CancelableProgress<int> progress, CancellationToken cancelToken)
    {
      Precondition.IsNotNull(input, nameof(input));

      (bool atLeastOneMotorSeriesSelected, bool includeFreqConvCombinations) = SelectedSeriesChecker.WereSeriesSelectedInPortfolio(
        input.PortfolioAndDimSpecSettings?.MotorPortfolioSelectionSettings?.MotorSeries,
        input.AuxiliaryInterfaces?.ConverterDataProvider);

      bool anyDimSpecsMissing = AreAnyDimSpecsMissing(input.AuxiliaryInterfaces,
        input.PortfolioAndDimSpecSettings?.MotorDimensioningSpecifications);

      // The flags are inverted into "missing" flags for the user interface: no selected series and
      // no converter combinations each set their flag to true.
      var contextFlags = new ContextFlagsForFindSuitableServices(
        !atLeastOneMotorSeriesSelected,
        false, //> This is only used in EconomicalSolution service, where the converter portfolio seriesIds are selected automatically.
        !includeFreqConvCombinations,
        anyDimSpecsMissing);

      // Initialize result object with current flag state for UI
      var result = new FindSuitableMotorsResult(contextFlags);

      // If crucial settings are missing (e.g., motor series), return early.
      if (!CheckInputParameters(input))
      {
        return result;
      }

      IFilterApplication filterApplicator = new FilterApplicator4Find(input.FilterAndSortingSettings?.ProductFilterSettings);
      var progressReporter = new ProgressReporter(progress, cancelToken);
      progressReporter.StepForwardBy(1); //> Step 1 finished: Input parameter checked

      MotorVoltageData4SearchServices? voltageDataHelper = this.MotorVoltageDeterminator.CalculateMotorVoltageData4SearchService(
        motorSeries: input.PortfolioAndDimSpecSettings?.MotorPortfolioSelectionSettings?.MotorSeries,
        converterDataProvider: input.AuxiliaryInterfaces?.ConverterDataProvider);
      // Both early exits return a result that carries the context flags but holds no solutions.
      if (!voltageDataHelper.HasAnyVoltageData)
      {
        // Without a valid system voltage (with and without converter integration) we cannot determine any motor results.

        // Return a result with the current context flags (which already reflect the state)
        return new FindSuitableMotorsResult(contextFlags);
      }

      // The most asymmetric load case is used for dimensioning, so a motor is checked against the
      // worst-case load.
      AllLoadsAtStage? loadsOnStage = input.LoadRelatedData?.LoadDataProvider?.GetMostAsymmetricLoadData(null, null, null, null, false);

      (IReadOnlyList<MotorProductData> motorProductDataSets, IReadOnlyList<MechanicalBrakeProductData> brakeProductDataSets) = GatherRequiredProducts(
        input, cancelToken, voltageDataHelper!, progressReporter);

      cancelToken.ThrowIfCancellationRequested();

      // An empty list after the efficiency class filter ends the search with the flagged empty
      // result.
      if (!motorProductDataSets.Any())
      {
        // No data about motors available.
        return result;
      }

      // Find all suitable motors including / excluding the usage of frequency converters (i.e. motor-only solutions).
      List<MotorBaseTypeData> calculatedResultingSolutions = DetermineMotorBaseTypes(
        input, (motorProductDataSets, brakeProductDataSets), voltageDataHelper!, filterApplicator, loadsOnStage!, progressReporter, cancelToken);

      cancelToken.ThrowIfCancellationRequested();

      // Although results are sorted as already retrieved from the Db to get reliable results after the possible selection of motors up to max. 50 always consider final sorting.
      IOrderedEnumerable<MotorBaseTypeData> orderedCalculatedResultingSolutions = FinalizeResultList(input, calculatedResultingSolutions);

      result.SetRotaryMotorBaseTypeSolutions(orderedCalculatedResultingSolutions.ToList());
      progressReporter.ReportReady();

      return result;
    }


    /// <summary>
    /// Retrieves necessary product data sets like motor and mechanical brake details for determining motor solutions.
    /// </summary>
    /// <param name="input">Input data containing settings and selections.</param>
    /// <param name="cancelToken">Cancellation token.</param>
    /// <param name="voltageDataHelper">The motor voltage helper needed to get voltage info.</param>
    /// <param name="progressReporter">Progress reporter.</param>
    /// <returns>Tuple containing lists of motor and brake products.</returns>
    private (IReadOnlyList<MotorProductData> MotorData, IReadOnlyList<MechanicalBrakeProductData> BrakeData) GatherRequiredProducts(
      FindSuitableMotorsInput input,
      CancellationToken cancelToken,
      MotorVoltageData4SearchServices voltageDataHelper,
      ProgressReporter progressReporter)
    {
      // Get product data.
      IReadOnlyList<MotorProductData> motorProductDataSets = GetOrderedMotorProductData(input, voltageDataHelper, cancelToken);

      // Apply efficiency class filter directly after determining motor product data as this reduces the number of relevant motor data sets significantly.
      motorProductDataSets = CommonFunctions.ApplyEfficiencyClassFilter(input.PortfolioAndDimSpecSettings?.MotorDimensioningSpecifications?.EfficiencyClass, motorProductDataSets);

      progressReporter.StepForwardBy(2); // Steps 2 and 3 complete

      IReadOnlyList<MechanicalBrakeProductData> brakeProductDataSets = new List<MechanicalBrakeProductData>();

      // Brake data is loaded only when a brake requirement is specified; otherwise an empty list
      // is passed on and no brake is matched.
      if ((input.PortfolioAndDimSpecSettings?.MotorDimensioningSpecifications?.BrakeRequired ?? BrakeRequired.No) != BrakeRequired.No)
      {
        brakeProductDataSets = DbAdapterForMotors.GetAllMechanicalBrakes();
      }

      return (motorProductDataSets, brakeProductDataSets);
    }

    /// <summary>
    /// Retrieves and sorts motor product data sets based on filters and sorting criteria.
    /// </summary>
    /// <param name="input">Input containing filter and sorting settings.</param>
    /// <param name="voltageDataHelper">The motor voltage helper needed to get the motors voltage info.</param>
    /// <param name="cancelToken">Bool to allow cancelation.</param>
    /// <returns>A sorted list of motor product data sets.</returns>
    private IReadOnlyList<MotorProductData> GetOrderedMotorProductData(
      FindSuitableMotorsInput input,
      MotorVoltageData4SearchServices voltageDataHelper,
      CancellationToken cancelToken)
    {
      List<SeriesInformation> availableSeriesInformation = DbAdapterForMotors.GetDistinctMotorSeriesInformation();
      ProductFilterSettings productFilterSettings = CommonFunctions.DetermineProductFilterSettings(input.FilterAndSortingSettings?.ProductFilterSettings, availableSeriesInformation);

      IMotorOrDriveSystemVoltageInformation? motorVoltageInfo = voltageDataHelper.GetMotorVoltageInformation();

      IReadOnlyList<MotorProductData> motorProductDataSets;

      // Retrieve Servo Motors considering series with and without dedicated frequency converters
      if (input.PortfolioAndDimSpecSettings!.MotorPortfolioSelectionSettings.MotorSolution.MapToType().IsTreatedAsServo())
      {
        // Retrieve already integrated servo motors (integrated motor-inverter units)
        List<MotorProductData> integrateServoMotorProductDataSets = DbAdapterForMotors.GetRelevantMotors(
          motorVoltageInfo, Connection.Star, productFilterSettings,
          input.PortfolioAndDimSpecSettings?.MotorDimensioningSpecifications, input.PortfolioAndDimSpecSettings?.MotorPortfolioSelectionSettings, cancelToken).ToList();

        // Retrieve stand-alone servo motors (to be combined with frequency converters)
        IReadOnlyList<MotorProductData> standalonServoMotorProductDataSets = DbAdapterForMotors.GetRelevantMotors(
          motorVoltageInfo, Connection.Delta, productFilterSettings,
          input.PortfolioAndDimSpecSettings?.MotorDimensioningSpecifications, input.PortfolioAndDimSpecSettings?.MotorPortfolioSelectionSettings, cancelToken);

        // Merge the two result sets.
        integrateServoMotorProductDataSets.AddRange(standalonServoMotorProductDataSets);

        motorProductDataSets = integrateServoMotorProductDataSets;
      }
      else
      {
        motorProductDataSets = DbAdapterForMotors.GetRelevantMotors(
          motorVoltageInfo,
          productFilterSettings,
          input.PortfolioAndDimSpecSettings?.MotorDimensioningSpecifications,
          input.PortfolioAndDimSpecSettings?.MotorPortfolioSelectionSettings,
          input.PortfolioAndDimSpecSettings?.DataToDetermineMotorVoltages.StandardSupplySystem ?? StandardSupplySystem.UNKNOWN,
          cancelToken);
      }

      // Force sorted data, because we need final sorting after the calculation and using SortedSet would reduce readability.
      return MotorListSortFactory.BuildMotorListSort(input.PortfolioAndDimSpecSettings?.MotorPortfolioSelectionSettings, isDriveSystem: false)
        .Sort(input.FilterAndSortingSettings?.SortingCriteria ?? default, motorProductDataSets).ToList();
    }

    /// <summary>
    /// Determines suitable motor base types and prepares them for result.
    /// </summary>
    /// <param name="input">Input data containing settings and selections.</param>
    /// <param name="productDataTuple">Tuple containing the already retrieved motor and product data.</param>
    /// <param name="voltageDataHelper">The motor voltage helper needed to get the motors voltage info.</param>
    /// <param name="filterApplicator">Filter applicator.</param>
    /// <param name="loadsOnStage">Loads at stage.</param>
    /// <param name="progressReporter">Progress reporter.</param>
    /// <param name="cancelToken">Cancellation token.</param>
    /// <returns>List of motor base type data.</returns>
    private List<MotorBaseTypeData> DetermineMotorBaseTypes(
      FindSuitableMotorsInput input,
      (IReadOnlyList<MotorProductData> MotorData, IReadOnlyList<MechanicalBrakeProductData> BrakeData) productDataTuple,
      MotorVoltageData4SearchServices voltageDataHelper,
      IFilterApplication filterApplicator,
      AllLoadsAtStage loadsOnStage,
      ProgressReporter progressReporter,
      CancellationToken cancelToken)
    {
      // The remaining progress range is split into 50 equal steps, one per accepted solution,
      // matching the cap of 50 for complex load cases. Example: with progress at 3, each accepted
      // motor adds (100 - 3) / 50 = 1.94. For simple selections more than 50 motors can be
      // accepted, so progress can pass 100 before ReportReady is called.
      double progressStep = (100 - progressReporter.ActualProgress) / 50;

      var calculatedResultingSolutions = new List<MotorBaseTypeData>(capacity: 50);

      // Begin with considering combinations of motors and frequency converters
      var cachedMotorFreqConvCombinationData = new Dictionary<int, List<MotorFreqConvCombinationData>>();

      foreach (MotorProductData motorProductData in productDataTuple.MotorData)
      {
        // Motors without operational data cannot be calculated at all, so they are skipped before
        // any database or curve work is done for them.
        if (!motorProductData.IsOperationalDataAvailable)
        {
          continue;
        }

        MotorBaseTypeData? motorBaseTypeData = CheckSingleMotor(input, filterApplicator, loadsOnStage,
          motorProductData, voltageDataHelper, cachedMotorFreqConvCombinationData, productDataTuple.BrakeData);

        // Cancellation is checked once per motor, right after the most expensive step, so a cancel
        // request takes effect within one motor calculation.
        cancelToken.ThrowIfCancellationRequested();

        // If no viable motor was calculated, continue with the next motor data set (null results should not be added to the result list!).
        if (motorBaseTypeData is null)
        {
          continue;
        }

        // The article number filter runs after the full motor calculation, so a rejected motor has
        // still used calculation time but never counts toward the cap or toward progress.
        if (filterApplicator.IsFilterFulfilled_ArticleNumber(motorBaseTypeData.OrderNumber))
        {
          calculatedResultingSolutions.Add(motorBaseTypeData);

          progressReporter.StepForwardBy(progressStep);

          // We cap the amount of resulting solutions for complex combinations since the user rarely considers more than 50 resulting solutions.
          if (!input.LoadRelatedData!.LoadDataProvider!.IsSimpleSelection &&
            calculatedResultingSolutions.Count == 50)
          {
            break;
          }
        }
      }

      return calculatedResultingSolutions;
    }

    /// <summary>
    /// Collects all required data for calculatoin of a single motor.
    /// </summary>
    /// <param name="input">FindSuitableMotorsInput to start with.</param>
    /// <param name="voltageDataHelper">The motor voltage helper needed to get the motors voltage info.</param>
    /// <param name="brakeProductDataSets">List containing the available data sets of mechanical brakes.</param>
    /// <param name="cachedMotorFreqConvCombinationData">Dictionary to introduce caching.</param>
    /// <param name="motorProductData">The specific motor we want to calculate.</param>
    /// <returns>FreqconvCombination, voltageData, brakeProduct data, curvedata, resultscalculator</returns>
    private (List<MotorFreqConvCombinationData>?, MotorVoltageData?, MechanicalBrakeProductData?, IMotorCurveDataContent?, IMotorResultsCalculator?)
      CollectDataForSingleMotor(
        FindSuitableMotorsInput input,
        MotorVoltageData4SearchServices voltageDataHelper,
        IReadOnlyList<MechanicalBrakeProductData> brakeProductDataSets,
        IDictionary<int, List<MotorFreqConvCombinationData>> cachedMotorFreqConvCombinationData,
        MotorProductData motorProductData)
    {
      // Get conv combination
      if (!cachedMotorFreqConvCombinationData.ContainsKey(motorProductData.BasicData.SeriesId) && IsSelectedConverterSeriesIdAvailable(input, out int selectedConvSeriesId))
      {
        var currentMotorSeriesIdFreqConvCombis = this.DbAdapterForSysConstraints.GetSystemConstraintsForRotaryMotorFrequencyConverterCombination(motorProductData.BasicData.SeriesId, selectedConvSeriesId);
        cachedMotorFreqConvCombinationData.Add(motorProductData.BasicData.SeriesId, currentMotorSeriesIdFreqConvCombis);
      }

      List<MotorFreqConvCombinationData>? freqConvCombination = null;
      // A series is present in the cache only if a converter series was selected when one of its
      // motors was first seen, so this lookup can still leave the combination null.
      if (cachedMotorFreqConvCombinationData.ContainsKey(motorProductData.BasicData.SeriesId))
      {
        freqConvCombination = cachedMotorFreqConvCombinationData[motorProductData.BasicData.SeriesId];
      }

      MotorVoltageData? voltageData = voltageDataHelper.GetMotorVoltageDataForMotorDimensioning(
        motorProductData.BasicData.SeriesId,
        motorProductData.OperationalData.FreqConvSeriesId,
        freqConvCombination,
        input.AuxiliaryInterfaces.ConverterDataProvider?.GetRelevantConverterSeriesInfos());

      // Without voltage data the motor cannot be dimensioned; the all-default tuple tells the
      // caller to drop this motor.
      if (voltageData is null)
        return default;

      MechanicalBrakeProductData? brakeProductData = MechanicalBrakesHelper.GetRelevantBrake(
        motorProductData.OrderNumberAndShortOptionsMerged.OrderNumber,
        motorProductData.OrderNumberAndShortOptionsMerged.ShortOptions,
        brakeProductDataSets);

      IMotorCurveDataContent motorCurveDataProvider2Use = MotorCurveDataHelper.GetMotorCurveDataProvider2UseForStandardMotor(MotorCurveDataProvider, motorProductData);

      IDerater? motorDerater2Use = DeraterFactoryHelper.GetDerater2Use(
        DeraterFactoryProvider, new MotorProductDataWithThermalParameter(motorProductData, null), null,
        input.PortfolioAndDimSpecSettings.MotorPortfolioSelectionSettings.AmbientConditions);

      // Get current map
      List<DomainModel.CurrentMap.CurrentPointInCurrentMap>? currentPointsInCurrentMap = null;
      // A current map is loaded only for motors that use the TSD current calculation method; for
      // all other motors it stays null.
      if (CurrentCalculationMethod.CurrentMap == motorProductData.BasicData.CurrentCalculationMethod)
      {
        currentPointsInCurrentMap = DbAdapterForMotors.GetCurrentMap4Motor(
          motorProductData.OrderNumberAndShortOptionsMerged.OrderNumber, motorProductData.OrderNumberAndShortOptionsMerged.ShortOptions,
          motorProductData.OperationalData.Connection, (int)motorProductData.OperationalData.Frequency.Value,
          voltageData.AssumedOrSelectedFreqConvSeriesInfo?.SeriesId);
      }

      bool isCurrentCalculationAllowed = DbAdapterForMotorSeries.IsCurrentCalculationAllowed(motorProductData.BasicData.SeriesId);

      var powerCableData = new PowerCableData4SpeedUtilization(
        input.PortfolioAndDimSpecSettings.MotorDimensioningSpecifications?.AssumedOrSelectedMotorCableLength?.Value,
        motorProductData.OperationalData.DefaultResistancePerMeter?.Value,
        input.AuxiliaryInterfaces.PowerCableInfoProvider);
      ISpeedUtilizationCalculator calculator = this.SpeedUtilizationFactory.CreateCalculator(
        input.PortfolioAndDimSpecSettings.MotorPortfolioSelectionSettings.MotorSolution, motorProductData.BasicData.MotorTechnology,
        input.PortfolioAndDimSpecSettings.MotorPortfolioSelectionSettings.IsConverterIntegrated, voltageData.MotorTerminalVoltage,
        motorProductData.OperationalData.MaxSpeed.Value, motorCurveDataProvider2Use, powerCableData);

      IMotorEnvironmentalAdjustments environmentalAdjustments = new MotorEnvironmentalAdjustments(
        new CurveBuilderFactory(), motorDerater2Use, input.AuxiliaryInterfaces!.AxisData);

      IMotorResultsCalculator motorResultsCalculator = new MotorResultsCalculator(
        environmentalAdjustments, isCurrentCalculationAllowed, calculator, currentPointsInCurrentMap,
        null, new TimeCurveBuilderEmpty(), new MotorEncoderSafetyChecks(), null);

      return (freqConvCombination, voltageData, brakeProductData, motorCurveDataProvider2Use, motorResultsCalculator);
    }

    /// <summary>
    /// Checks a single motor and returns the results.
    /// </summary>
    /// <param name="input">Input data containing settings and selections.</param>
    /// <param name="filterApplicator">Filter applicator.</param>
    /// <param name="loadsOnStage">Loads at stage.</param>
    /// <param name="motorProductData">Motor product data.</param>
    /// <param name="voltageDataHelper">The motor voltage helper needed to get voltage info.</param>
    /// <param name="cachedMotorFreqConvCombinationData">Cached motor frequency converter combination data.</param>
    /// <param name="brakeProductDataSets">List containing the available data sets of mechanical brakes.</param>
    /// <returns>Motor base type data or null.</returns>
    private MotorBaseTypeData? CheckSingleMotor(
      FindSuitableMotorsInput input,
      IFilterApplication filterApplicator,
      AllLoadsAtStage loadsOnStage,
      MotorProductData motorProductData,
      MotorVoltageData4SearchServices voltageDataHelper,
      IDictionary<int, List<MotorFreqConvCombinationData>> cachedMotorFreqConvCombinationData,
      IReadOnlyList<MechanicalBrakeProductData> brakeProductDataSets)
    {
      //> Gather all required data for calculation
      (List<MotorFreqConvCombinationData>? freqConvCombination, MotorVoltageData? voltageData, MechanicalBrakeProductData? brakeProductData, IMotorCurveDataContent? motorCurveDataProvider2Use, IMotorResultsCalculator? motorResultsCalculator) = CollectDataForSingleMotor(input,
        voltageDataHelper, brakeProductDataSets, cachedMotorFreqConvCombinationData, motorProductData);

      if (voltageData is null)
      {
        // Without a valid system voltage (with and without converter integration) we cannot determine any motor results.
        return null; // status result drop product
      }

      //> We can calculate the operational motor data now.

      var inputOfCalculateMotor = new CalculateMotorInput(
        motorProductData,
        motorCurveDataProvider2Use,
        default,
        default,
        default,
        default,
        filterApplicator,
        new PortfolioSettingsChecks(),
        input.PortfolioAndDimSpecSettings?.MotorPortfolioSelectionSettings,
        this.MotorDimSpecChecks4FindSuitable,
        input.PortfolioAndDimSpecSettings?.MotorDimensioningSpecifications,
        default,
        false,
        loadsOnStage,
        voltageData,
        freqConvCombination,
        null,
        input.AuxiliaryInterfaces?.ConverterDataProvider,
        input.AuxiliaryInterfaces?.CheckMotorConverterCombination,
        input.AuxiliaryInterfaces!.AxisData,
        brakeProductData);

      CalculateMotorOutput results = motorResultsCalculator.CalculateMotorResults(inputOfCalculateMotor);

      ManufacturerInfo manufacturerInfo = input!.AuxiliaryInterfaces!.AxisData!.GetMotorSeriesManufacturerInfo(motorProductData.BasicData.SeriesId);

      MotorBaseTypeData? resultingMotorSolution;

      // Instead of throwing some Exception for temporary algorithm dead ends, we use the DropProduct result handling as seen in other motor results.
      if (!results.DropProduct && filterApplicator.IsFilterFulfilled_Suitability(results.SumState, SuitabilityFilterApplicationMode.Normal))
      {
        resultingMotorSolution = new MotorBaseTypeData(
          motorProductData.DataId,
          motorProductData.BasicData.SeriesName,
          motorProductData.BasicData.InternalMotorType,
          motorProductData.BasicData.DeviceVersion,
          OrderNumberOperations.GetCompleteOrderNumberWithExtensionTexts(motorProductData.OrderNumberAndShortOptionsMerged),
          motorProductData.OrderNumberAndShortOptionsMerged.OrderNumber,
          motorProductData.OperationalData.Ident,
          motorProductData.BasicData.CoolingMethod,
          // Solution
          motorProductData.OperationalData.RatedPower,
          motorProductData.OperationalData.RatedPowerCatalog,
          motorProductData.OperationalData.Frequency,
          motorProductData.OperationalData.RatedTorque,
          motorProductData.OperationalData.MaxTorque ?? new SZDouble(results.AdjustedData?.MotorCurvesAdjusted?.MaxCurveAccessor.GetMaxY() ?? default),
          motorProductData.OperationalData.StallTorque,
          motorProductData.OperationalData.RatedSpeed,
          results.AdjustedData?.MaxSpeedWithVpm ?? motorProductData.OperationalData.MaxSpeed,
          results.DimensioningResults?.MaxLoadSpeed,
          new SZDouble(results.AdjustedData?.RatedCurrentAdjusted ?? default),
          new SZDouble(results.AdjustedData?.MaxCurrentAdjusted ?? default),
          motorProductData.OperationalData.StallCurrent,
          results.SumOfInternalInertia,
          motorProductData.BasicData.InertiaClass,
          motorProductData.BasicData.ShaftHeight,
          motorProductData.BasicData.ShaftHeightString,
          motorProductData.OperationalData.ReferenceVoltage,
          motorProductData.OperationalData.WindingVoltage,
          motorProductData.BasicData.MotorTechnology,
          motorProductData.BasicData.Type,
          motorProductData.BasicData.NumberOfPoles,
          motorProductData.OperationalData.EfficiencyClassEu,
          motorProductData.OperationalData.EfficiencyClassUs,
          motorProductData.OperationalData.EfficiencyClassChina,
          results.DimensioningStatus,
          results.DimensioningResults!,
          new ElectricalBrakingChecksResult(
            ValidationResult.Irrelevant,
            ValidationResult.Irrelevant,
            default,
            null,
            results.BrakingRampCheckResult.OkMotorMaxMechanicalTorqueElectricalBraking,
            results.BrakingRampCheckResult.OkMotorMaxMechanicalSpeedElectricalBraking,
            results.BrakingRampCheckResult.OkMotorMaxElectricalTorqueAtSpeed,
            results.BrakingRampCheckResult.MotorMaxElectricalTorqueUtilization,
            results.BrakingRampCheckResult.MotorBrakingLoadPoint),
          voltageData.AssumedOrSelectedFreqConvSeriesInfo,
          manufacturerInfo,
          true);
      }
      else
      {
        // A null result means the caller skips this motor and never adds it to the list.
        resultingMotorSolution = default;
      }

      return resultingMotorSolution;
    }

    /// <summary>
    /// Finalizes the result list by re-sorting the best 50 solutions.
    /// </summary>
    private IOrderedEnumerable<MotorBaseTypeData> FinalizeResultList(FindSuitableMotorsInput input, IEnumerable<MotorBaseTypeData> calculatedResultingSolutions)
    {
      //> We re-sort the retrieved data as the processing can influence the order and the resulting list must be sorted in order to fulfill our requirements:
      return MotorListSortFactory.BuildMotorListSort(input.PortfolioAndDimSpecSettings?.MotorPortfolioSelectionSettings, isDriveSystem: false)
        .Sort(input.FilterAndSortingSettings?.SortingCriteria ?? default, calculatedResultingSolutions);
    }


    /// <summary>
    /// A missing converter series id is mapped to -1, and -1 is then treated as "not available";
    /// this assumes -1 is never a real series id.
    /// </summary>
    private static bool IsSelectedConverterSeriesIdAvailable(FindSuitableMotorsInput input, out int convSeriesId)
    {
      int? selectedConvSeriesId = input.AuxiliaryInterfaces.ConverterDataProvider?.GetConverterSeriesIdForCombination();
      convSeriesId = selectedConvSeriesId ?? -1;

      return convSeriesId != -1;
    }


    /// <summary>
    /// Checks if any of the required dimensioning specifications are missing or invalid.
    /// </summary>
    /// <param name="interfaces">Provides access to auxiliary data like control modes.</param>
    /// <param name="motorDimSpecs">The current motor dimensioning specifications.</param>
    /// <returns>True if any required spec is missing/invalid, false otherwise.</returns>
    private static bool AreAnyDimSpecsMissing(
        Shared.Motor.ApplicationServices.Common.ApplicationServiceInputs.AuxiliaryInterfaces interfaces,
        MotorDimensioningSpecifications? motorDimSpecs)
    {
      // Use the static helper, passing necessary data from the parameters
      return CommonFunctions.IsControlModeInputMissingOrInvalid(interfaces?.AxisData, motorDimSpecs?.SelectedControlMode);
    }


    private static bool CheckInputParameters(FindSuitableMotorsInput input)
    {
      if (input is null)
      {
        throw new ArgumentNullException(nameof(input));
      }

      // Missing dimensioning specs or voltage data, or an empty series selection, lead to an empty
      // result rather than an error; missing ambient conditions throw.
      if (input.PortfolioAndDimSpecSettings.MotorDimensioningSpecifications is null)
      {
        return false;
      }

      if (input.PortfolioAndDimSpecSettings.DataToDetermineMotorVoltages is null)
      {
        return false;
      }

      if (input.PortfolioAndDimSpecSettings?.MotorPortfolioSelectionSettings?.AmbientConditions is null)
      {
        throw new ArgumentException(nameof(input));
      }

      if (input.PortfolioAndDimSpecSettings.MotorPortfolioSelectionSettings is null)
      {
        throw new ArgumentException(nameof(input));
      }

      if (input?.PortfolioAndDimSpecSettings?.MotorPortfolioSelectionSettings?.MotorSeries == null || !input.PortfolioAndDimSpecSettings.MotorPortfolioSelectionSettings.MotorSeries.Any())
      {
        return false;
      }

      // Check for dimensioning specifications required by selected services
      if (AreAnyDimSpecsMissing(input.AuxiliaryInterfaces, input.PortfolioAndDimSpecSettings.MotorDimensioningSpecifications))
      {
        // If we need dim specs for services we won't offer any products in that case
        return false; // Abort if necessary specs are missing for selected services
      }

      return true;
    }
    #endregion
  }
}
