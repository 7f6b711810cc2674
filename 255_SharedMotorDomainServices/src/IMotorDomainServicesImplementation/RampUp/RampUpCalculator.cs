/*
 * Works out how a motor, with its optional gearbox, adapter and brake, speeds up to a maximum
 * speed and slows down again, and returns the times, peak powers, infeed powers, inertias and
 * limit curves of that ramp. CalculateRampUp drives the whole flow. It resolves voltage
 * information and configuration consequences, then loads the product data and adjusts the motor
 * curves for ambient conditions and voltage. It then builds a torque calculator, a time
 * calculator, a current calculator and a transmission chain, and passes them to
 * RampUpProfileCalculator. The limit curves are also mapped through the transmission chain to the
 * load side. The injected inputs are held as read-only state shared by every step, and equality,
 * hashing and cloning are defined over them.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Curves;
using Shared.Common.DomainModel.Commons.RampUp;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainServices.ConfigurationEngine;
using Shared.Common.DomainServices.Interfaces.Database;
using Shared.Motor.DomainModel.MechanicalBrake;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.CurrentMap;
using Shared.Motor.DomainServices.ThermalModel;
using Shared.Motor.DomainServices.LoadCalculations.Loads4Dimensioning.RotaryMotor;
using Shared.Motor.DomainServices.Transmission;
using Shared.Motor.DomainServices.RampUp;
using Shared.Motor.DomainModel.Curves;
using Shared.Motor.DomainServices.BrakeCalculations;
using Shared.Motor.DomainServices.CurveBuilding;
using Shared.Motor.DomainServices.EnvironmentalAdjustments;
using Shared.Motor.DomainServices.Interfaces.Loads4MotorDimensioning;
using Shared.Motor.DomainServices.Interfaces.Transmission;
using Shared.Motor.DomainServices.Curves;
using Shared.Motor.DomainModel.Enums;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Interfaces;
using Shared.Motor.DomainServices.Interfaces.Database;
using Shared.Motor.DomainServices.Interfaces;
using Shared.Motor.DomainModel.VoltageData;
using Shared.Motor.DomainServices.MotorVoltage;
using Siemens.Sizer.Significance;
using Shared.Motor.DomainServices.CurrentCalculations;
using Compare = Siemens.Sizer.Significance.Compare;

namespace Shared.Motor.DomainServices.IMotorDomainServicesImplementation.RampUp
{
  /// <summary>
  /// Stateless between calls: every CalculateRampUp call reloads product data from the adapters and
  /// rebuilds all calculators, so results follow whatever the injected settings and providers hold
  /// at call time.
  /// </summary>
  public class RampUpCalculator : EqualityComparerBase<RampUpCalculator>, IRampUpCalculator, ICloneable<IRampUpCalculator>
  {
    /// <summary>
    /// Upper bound for the ramp-up and ramp-down times, in the same unit as the Y values of the
    /// time curves. A time above it does not stop the calculation; it only sets the flag in
    /// RampUpResultErrorInfo.
    /// </summary>
    const double RampUpDownTimeLimit = 3600;

    /// <summary>
    /// Only stores the references and checks none of them. A null MotorProductDataId is accepted
    /// and makes CalculateRampUp return the empty result, while RampUpUserInputSettings,
    /// OperatingConditionsData and DataProviders are dereferenced without null checks later.
    /// </summary>
    public RampUpCalculator(IDBAdapterForMotors dbAdapterForMotors, IDBAdapterForMotorSeries dbAdapterForMotorSeries,
      DataProviders dataProviders, OperatingConditionsData operatingConditionsData,
      MotorProductDataId motorProductDataId, IMotorConfigConsequenceProvider configConsequenceProvider,
      RampUpUserInputSettings rampUpUserInputSettings, IMotorVoltageDeterminator motorVoltageDeterminator
      )
    {
      DbAdapterForMotors = dbAdapterForMotors;
      DbAdapterForMotorSeries = dbAdapterForMotorSeries;
      DataProviders = dataProviders;
      OperatingConditionsData = operatingConditionsData;
      MotorProductDataId = motorProductDataId;
      ConfigConsequenceProvider = configConsequenceProvider;
      RampUpUserInputSettings = rampUpUserInputSettings;
      MotorVoltageDeterminator = motorVoltageDeterminator;
    }

    private IDBAdapterForMotors DbAdapterForMotors { get; }
    private IDBAdapterForMotorSeries DbAdapterForMotorSeries { get; }
    private DataProviders DataProviders { get; }
    private OperatingConditionsData OperatingConditionsData { get; }
    private MotorProductDataId MotorProductDataId { get; }
    private IMotorConfigConsequenceProvider ConfigConsequenceProvider { get; }
    /// <summary>
    /// Read during every calculation without a null check: max speed, mechanical torque limit,
    /// infeed powers, counter torque, load inertia and the counter-torque mode all come from here.
    /// </summary>
    public RampUpUserInputSettings RampUpUserInputSettings { get; }
    public IMotorVoltageDeterminator MotorVoltageDeterminator { get; }

    /// <summary>
    /// To avoid a recalculation in view models
    /// </summary>
    /// <returns>maxRampUp, maxRampDown, maxInfeedRampUp, maxInfeedRampDown</returns>
    public (double? maxRampUp, double? maxRampDown, double? maxInfeedRampUp, double? maxInfeedRampDown,
      bool rampUpDownTimeExceedsLimit) CalculateRampUpPowerData()
    {
      // A default CancellationToken is never cancelled, so this call always runs to completion.
      var result = CalculateRampUp(default);
      double? maxPowerRampUp = null;
      double? maxPowerRampDown = null;
      double? maxInfeedRampUp = null;
      double? maxInfeedRampDown = null;

      // The four power values are copied only when the time limit is not exceeded. Example: a
      // ramp-up time of 4000 against the limit of 3600 returns four nulls and true, so callers get
      // either numbers or the flag, never both.
      if (result?.RampUpResultErrorInfo.RampUpDownTimeExceedsLimit == false)
      {
        maxPowerRampUp = result.MaxPowerRampUp;
        maxPowerRampDown = result.MaxPowerRampDown;
        maxInfeedRampUp = result.MaxInfeedPowerRampUp;
        maxInfeedRampDown= result.MaxInfeedPowerRampDown;
      }
      return (maxPowerRampUp, maxPowerRampDown, maxInfeedRampUp, maxInfeedRampDown, 
        result?.RampUpResultErrorInfo.RampUpDownTimeExceedsLimit == true);
    }

    public RampUpResult CalculateRampUp(CancellationToken cancelToken)
    {
      // Without a product id there is nothing to look up, so the empty result carries the
      // no-motor-data flag instead of throwing.
      if (MotorProductDataId == null)
        return ReturnEmptyResultWithNoMotorData();

      // Voltage information comes first because the motor lookup in GetRequiredProductData selects
      // the motor variant by voltage.
      var voltageInfo = GetVoltageInfo(cancelToken);
      // The consequence provider is optional; with none, the extractor receives null, and later
      // steps treat null consequences as no extra speed limit, inertia or adapter selection.
      var motorConfigConsequences = ExtractMotorConfigurationConsequences.ExtractConsequences(
        ConfigConsequenceProvider?.GetConfigurationConsequences(cancelToken));
      // Returns an all-null tuple when no motor matches, which the curve check below turns into
      // the empty result.
      var products = GetRequiredProductData(voltageInfo, motorConfigConsequences, cancelToken);
      // Cancellation is checked between the database-heavy steps, so a cancelled run stops before
      // any calculators are built.
      cancelToken.ThrowIfCancellationRequested();

      // Covers three cases with the same empty result: no matching motor, a motor without curves,
      // and a motor whose operational data is not available.
      if (products.MotorProductDataWithThermalParameter?.MotorProductData.Curves == null ||
        !products.MotorProductDataWithThermalParameter.MotorProductData.IsOperationalDataAvailable)
        return ReturnEmptyResultWithNoMotorData();

      // The dimensioning voltages depend on the converter series stored in the motor's operational
      // data, so this can only run after the motor is known.
      var voltageData = voltageInfo.GetVoltageDataForDimensioning(
        products.MotorProductDataWithThermalParameter.MotorProductData.OperationalData.FreqConvSeriesId,
        DataProviders.ConverterDataProvider.GetRelevantConverterSeriesInfos());

      var motorSeriesId = products.MotorProductDataWithThermalParameter.MotorProductData.BasicData.SeriesId;
      // The strategy is looked up per motor series and decides whether a current calculator, an
      // infeed power limit and infeed powers exist, as well as the stall-current flag.
      var currentCalculationStrategy = DbAdapterForMotorSeries.GetCurrentCalculationStrategy(motorSeriesId);

      // Derates the motor curves for the ambient conditions and the chosen terminal and DC-link
      // voltages; every torque limit below is built from these adjusted curves.
      var adjustedData = GetAdjustedMotorData(products.MotorProductDataWithThermalParameter, products.gearBoxProductData,
        voltageData.MotorTerminalVoltage, voltageData.DcLinkVoltage);
      cancelToken.ThrowIfCancellationRequested();

      var calculators = GetCalculators(voltageData, products, adjustedData, motorConfigConsequences,
        currentCalculationStrategy, RampUpUserInputSettings.UseLoadAsAdditionalCounterTorque);
      var torqueCalculator = calculators.torqueCalculator;
      var timeCalculator = calculators.timeCalculator;
      var currentCalculator = calculators.currentCalculator;
      var transChain = calculators.transChain;
      // The profile calculator combines the torque limits, the inertias with the counter torque,
      // and the optional transmission chain to integrate the ramp.
      var rampUpProfileCalculator = new RampUpProfileCalculator(torqueCalculator, timeCalculator, transChain);
      cancelToken.ThrowIfCancellationRequested();

      // calc ramp up ramp down
      double maxCurveSpeed = adjustedData.MotorCurvesAdjusted.MaxCurveAccessor.GetMaxX();
      // The end speed of the adjusted max curve is passed as one more upper bound, so the ramp
      // never runs beyond where torque data exists.
      double maxRampUpSpeed = GetMaxRampUpSpeed(adjustedData, products.gearBoxProductData, products.adapterProductData,
        products.mechanicalBrakeProductData,
        motorConfigConsequences, maxCurveSpeed, RampUpUserInputSettings.MaxRampUpSpeed);
      var rampUpRampDownCurves = rampUpProfileCalculator.CalculateRampUpProfile(maxRampUpSpeed);

      var rampUpCurves = rampUpRampDownCurves.RampUpProfileCurves;
      var rampDownCurves = rampUpRampDownCurves.RampDownProfileCurves;

      // values
      var rampUpTime = rampUpCurves.RampUpTimeOverSpeed?.GetMaxY();
      // Both times are read from the ramp-up profile curves as the largest Y of the respective
      // time curve; a missing curve gives null.
      var rampDownTime = rampUpCurves.RampDownTimeOverSpeed?.GetMaxY();

      // Marks results where no current calculation is done or its use is restricted, so the caller
      // can tell that stall current values are used.
      bool stallCurrentUsed = currentCalculationStrategy == CurrentCalculationStrategy.CalculateButRestrictedUse
        || currentCalculationStrategy == CurrentCalculationStrategy.NoCalculation;

      // Missing times count as 0 and never trip the flag. Example: a ramp-up of 120 and a
      // ramp-down of 3700 give true because of the ramp-down time alone.
      bool rampUpDownTimeExceedsLimit = 
        Compare.Double.IsGreater(rampUpTime.GetValueOrDefault(), RampUpDownTimeLimit)
        || Compare.Double.IsGreater(rampDownTime.GetValueOrDefault(), RampUpDownTimeLimit);

      // curves - ramp up
      var rampUpLimitChartData = GetRampUpLimitCurves(torqueCalculator, timeCalculator,
        adjustedData.MotorCurvesAdjusted.MaxCurveAccessor.GetMaxX());
      // Without a gearbox the transmission chain is null, and every curve in this second set is
      // then null.
      var rampUpLimitAtTransmissionOutputSide = GetLimitsAtTransmissionOutputSide(rampUpLimitChartData, transChain);

      // values - power
      var maxInfeedPowers = GetMaxInfeedPowers(rampUpCurves.RampUpTorqueOverSpeed, rampUpCurves.RampDownTorqueOverSpeed,
        products.MotorProductDataWithThermalParameter.MotorProductData, currentCalculator, currentCalculationStrategy);

      // The middle flag of the error info is false here; only ReturnEmptyResultWithNoMotorData
      // sets it.
      return new RampUpResult(
        rampUpTime,
        rampDownTime,
        maxRampUpSpeed,
        timeCalculator.InternalInertia,
        timeCalculator.ExternalInertia,
        rampUpCurves.RampUpPowerOverTime?.GetMaxY(),
        rampUpCurves.RampDownPowerOverTime?.GetMaxY(),
        maxInfeedPowers.maxInfeedPowerRampUp,
        maxInfeedPowers.maxInfeedPowerRampDown,
        rampUpCurves,
        rampUpLimitChartData,
        rampDownCurves,
        rampUpLimitAtTransmissionOutputSide,
        new RampUpResultErrorInfo(
          rampUpDownTimeExceedsLimit,
          false,
          stallCurrentUsed));
    }

    /// <summary>
    /// Clones the data-like inputs but passes the same database adapters and voltage determinator.
    /// A non-null consequence provider must implement ICloneable of its interface, or the cast
    /// throws; a null one stays null.
    /// </summary>
    public new IRampUpCalculator Clone()
    {
      return new RampUpCalculator(
        DbAdapterForMotors,
        DbAdapterForMotorSeries,
        DataProviders?.Clone(),
        OperatingConditionsData?.Clone(),
        MotorProductDataId?.Clone() as MotorProductDataId,
        ((ICloneable<IMotorConfigConsequenceProvider>)ConfigConsequenceProvider)?.Clone(),
        RampUpUserInputSettings.Clone(),
        MotorVoltageDeterminator);
    }

    /// <summary>
    /// The database adapters are left out of the comparison, so two calculators reading different
    /// databases still count as equal when all other inputs match.
    /// </summary>
    public override bool Equals(object obj)
    {
      if (ReferenceEquals(this, obj))
        return true;
      if (obj == null)
        return false;
      if (!(obj is RampUpCalculator other))
        return false;

      if (!Equals(DataProviders, other.DataProviders))
        return false;
      if (!Equals(OperatingConditionsData, other.OperatingConditionsData))
        return false;
      if (!Equals(MotorProductDataId, other.MotorProductDataId))
        return false;
      if (!Equals(ConfigConsequenceProvider, other.ConfigConsequenceProvider))
        return false;
      if (!Equals(RampUpUserInputSettings, other.RampUpUserInputSettings))
        return false;
      if (!Equals(MotorVoltageDeterminator, other.MotorVoltageDeterminator))
        return false;

      return true;
    }

    /// <summary>
    /// Uses the same six members as Equals and leaves out the adapters, so equal instances hash
    /// alike.
    /// </summary>
    public override int GetHashCode()
    {
      var hashCode = HashCode.Combine(DataProviders, OperatingConditionsData, 
        MotorProductDataId, 
        ConfigConsequenceProvider, RampUpUserInputSettings, MotorVoltageDeterminator);
      return hashCode;
    }

    /// <summary>
    /// Zero speed and zero inertias with null values and empty curve and limit sets. The error info
    /// sets only the no-motor-data flag, so the time-limit flag stays false.
    /// </summary>
    private static RampUpResult ReturnEmptyResultWithNoMotorData()
    {
      return new RampUpResult(null, null, 0, 0, 0, null, null, null, null,
        new RampUpCurves(null, null, null, null, null, null, null, null),
        new RampUpLimits(null, null, null, null, null, null, null),
        new RampUpCurves(null, null, null, null, null, null, null, null),
        new RampUpLimits(null, null, null, null, null, null, null),
        new RampUpResultErrorInfo(false, true, false));
    }

    /// <summary>
    /// A converter series id of -1 means none is selected or assumed. In that case the voltage
    /// determinator chooses the voltages for the motor base type; otherwise one voltage entry is
    /// built from that series.
    /// </summary>
    private IMotorOrDriveSystemVoltageInformation GetVoltageInfo(CancellationToken cancelToken)
    {
      if (OperatingConditionsData.SelectedOrAssumedFreqConvSeriesId != -1)
      {
        var voltagesForConverterSeriesId = DataProviders.ConverterDataProvider.GetVoltagesForConverterSeriesId(
          OperatingConditionsData.SelectedOrAssumedFreqConvSeriesId);
        return new MotorVoltageInformation(
          voltagesForConverterSeriesId.TerminalVoltage,
          OperatingConditionsData.SelectedOrAssumedFreqConvSeriesId,
          new List<MotorVoltageData>() 
            { new MotorVoltageData(voltagesForConverterSeriesId) });
      }
      else
      {
        return MotorVoltageDeterminator.GetRelevantMotorVoltageInformation(
          MotorProductDataId.MotorBaseTypeId,
          DataProviders.ConverterDataProvider,
          cancelToken);
      }
    }

    /// <summary>
    /// Loads in a fixed order because each step needs the ones before it: the motor first, then the
    /// gearbox, the adapter from the gearbox id, and the brake from the motor's order number. If no
    /// motor matches, the tuple is all null and nothing else is queried.
    /// </summary>
    internal (MotorProductDataWithThermalParameter MotorProductDataWithThermalParameter, GearBoxProductData gearBoxProductData, GearBoxAdapterProductData adapterProductData, MechanicalBrakeProductData mechanicalBrakeProductData) GetRequiredProductData(IMotorOrDriveSystemVoltageInformation voltageInfo, MotorConfigurationConsequences motorConfigConsequences, CancellationToken cancelToken)
    {
      var motorProduct = GetMotorProduct(voltageInfo, cancelToken);
      cancelToken.ThrowIfCancellationRequested();
      if (motorProduct == null)
        return (null, null, null, null);
      var gearBoxProduct = GetGearboxProduct();
      cancelToken.ThrowIfCancellationRequested();
      var adapterProduct = GetAdapterProduct(motorConfigConsequences?.SelectedGearboxAdapterID, gearBoxProduct?.GeneralData?.Id, cancelToken);
      cancelToken.ThrowIfCancellationRequested();
      var mechanicalBrake = GetBrakeData(motorConfigConsequences, motorProduct);
      return (motorProduct, gearBoxProduct, adapterProduct, mechanicalBrake);
    }

    private MotorProductDataWithThermalParameter GetMotorProduct(IMotorOrDriveSystemVoltageInformation voltageInfo, CancellationToken cancelToken)
    {
      MotorProductData motorProductData;
      // The motor solution decides whether the lookup also filters by the connection in the
      // product id and by the standard supply system.
      if (OperatingConditionsData.MotorPortfolioSelectionSettings.MotorSolution.IdentifyByConnection())
      {
        motorProductData = DbAdapterForMotors.GetMotorByConditions(
          MotorProductDataId.MotorBaseTypeId, MotorProductDataId.MotorConnection,
          voltageInfo, OperatingConditionsData.MotorDimensioningSpecifications,
          OperatingConditionsData.MotorPortfolioSelectionSettings.MotorSolution,
          OperatingConditionsData.StdSupplySystem, cancelToken);
      }
      else
      {
        motorProductData = DbAdapterForMotors.GetMotorByConditions(
          MotorProductDataId.MotorBaseTypeId, voltageInfo, OperatingConditionsData.MotorDimensioningSpecifications,
          OperatingConditionsData.MotorPortfolioSelectionSettings.MotorSolution, cancelToken);
      }
      if (motorProductData == null)
        return null;

      // Thermal parameters are loaded by the product id of the motor that was found, which need
      // not match the requested id.
      var thermalParameters = DbAdapterForMotors.GetThermalParameter4Motor(motorProductData.DataId.MotorBaseTypeId.ProductId);
      return new MotorProductDataWithThermalParameter(motorProductData, thermalParameters);
    }

    private GearBoxProductData GetGearboxProduct()
    {
      // An empty gearbox order number means a motor without gearbox. This then also removes the
      // adapter, the gearbox torque limit and the transmission chain.
      if (string.IsNullOrEmpty(MotorProductDataId.GearboxFullOrderNo))
        return null;

      return DbAdapterForMotors.GetGearBoxByFullOrderNo(MotorProductDataId.GearboxFullOrderNo,
        OperatingConditionsData.GearedSpecificDimSpecs.MountingPosition, OperatingConditionsData.MotorDimensioningSpecifications.GearLubricantType);
    }

    private GearBoxAdapterProductData GetAdapterProduct(string adapterIdFromConfig, string gearboxId,
      CancellationToken cancelToken)
    {
      // Adapters are only looked up for adapter-gearbox motors; the != true test also rejects a
      // null anywhere in the settings chain.
      if (OperatingConditionsData?.MotorPortfolioSelectionSettings?.GearboxPortfolio?.MotorTypeIsAdapterGearBoxMotor !=
        true)
        return null;
      if (gearboxId == null)
        return null;

      // The query takes a list of gearbox ids and returns a dictionary keyed by them; a gearbox
      // with no entry has no adapter.
      var result = DbAdapterForMotors.GetGearboxAdaptersMatchingToGearboxIDs(new List<string>() { gearboxId }, cancelToken);
      if (!result.TryGetValue(gearboxId, out var adaptersFound))
        return null;

      // An adapter id from the configuration takes priority. If no adapter has that id, the result
      // is null and there is no fallback to the order number.
      if (!string.IsNullOrEmpty(adapterIdFromConfig))
        return adaptersFound.FirstOrDefault(gba => string.Equals(gba.GeneralData.Id, adapterIdFromConfig));

      // Otherwise the adapter must match both the order number and the short options parsed from
      // the adapter's full order number in the product id.
      var adapterOrderNoOp = new OrderNumberOperations(MotorProductDataId.AdapterFullOrderNo);
      return adaptersFound.FirstOrDefault(gba =>
        gba.GeneralData.OrderNumber == adapterOrderNoOp.GetOrderNumber()
        && gba.GeneralData.ShortOptions == adapterOrderNoOp.GetShortOptionsAsString());
    }

    private MechanicalBrakeProductData GetBrakeData(MotorConfigurationConsequences consequences,
      MotorProductDataWithThermalParameter motorProductData)
    {
      // The second argument tells the helper whether configuration consequences exist at all; the
      // brake depends on them, the BrakeRequired setting and the motor's merged order number and
      // options.
      return MechanicalBrakesHelper.GetRequiredMechanicalBrake(DbAdapterForMotors, consequences,
        consequences != null, OperatingConditionsData.MotorDimensioningSpecifications.BrakeRequired,
        motorProductData.MotorProductData.OrderNumberAndShortOptionsMerged.OrderNumber,
        motorProductData.MotorProductData.OrderNumberAndShortOptionsMerged.ShortOptions, null);
    }

    private MotorDataAdjusted GetAdjustedMotorData(MotorProductDataWithThermalParameter motorProductDataWithThermalParams,
      GearBoxProductData gearBoxProductData, double terminalVoltage, double dcLinkVoltage)
    {
      // The derater chosen depends on the motor, the optional gearbox and the ambient conditions.
      var derater = DeraterFactoryHelper.GetDerater2Use(DataProviders.DeraterFactoryProvider,
        motorProductDataWithThermalParams, gearBoxProductData, OperatingConditionsData.MotorPortfolioSelectionSettings.AmbientConditions);

      var motorEnvironmentalAdjustments = new MotorEnvironmentalAdjustments(new CurveBuilderFactory(), derater,
        DataProviders.AxisDataForMotors);
      // The adjustment uses its own voltage object built only from the two voltages passed in, not
      // the dimensioning voltage data of the caller.
      IMotorOrDriveSystemVoltageData voltageData = new MotorVoltageData(terminalVoltage, dcLinkVoltage);

      var motorCurveData = MotorCurveDataHelper.GetMotorCurveData(DataProviders.MotorCurveDataProvider,
        motorProductDataWithThermalParams, gearBoxProductData,
        OperatingConditionsData.StdSupplySystem,
        OperatingConditionsData.MotorPortfolioSelectionSettings.AmbientConditions.CommonConditions.AmbientTemperature, terminalVoltage);
      // Without base curve data nothing can be adjusted, and null is returned.
      if (motorCurveData == null)
        return null;

      var adaptedCurves = motorEnvironmentalAdjustments.DetermineAdjustedMotorData(
        MotorDataForEnvironmentalAdjustments.InitMotorDataForEnvironmentalAdjustments(motorProductDataWithThermalParams.MotorProductData,
          motorCurveData),
        motorCurveData, voltageData, OperatingConditionsData.ControlMode, false);

      return adaptedCurves;
    }

    /// <summary>
    /// Turns the converter's maximum currents into torque-over-speed curves along the adjusted max
    /// curve: one for motoring and one for regenerative operation.
    /// </summary>
    private (ICurve2DAccessor current, ICurve2DAccessor regenerativeCurrent) GetTorqueFromCurrentCurves(
      MotorDataAdjusted adjustedData, ICurrentCalculatorForOneSegment currentCalculator)
    {
      if (currentCalculator == null)
        return (null, null);

      // Runs with CancellationToken.None, so this converter query cannot be cancelled through the
      // ramp-up token.
      var maxCurrentsFromConverter = DataProviders.ConverterConverterDimensioningCalculator.GetMaximumCurrents(CancellationToken.None);
      var maxCurrentFromConverterCalculation = maxCurrentsFromConverter.maxMotorCurrent;
      var maxCurrentFromConverter = maxCurrentsFromConverter.maxMotorRegenerativeCurrent;

      // Without a motoring maximum current no curve is built; a missing regenerative maximum falls
      // back to the motoring value. Example: motoring 20 and regenerative null give two curves,
      // both built from 20.
      if (maxCurrentFromConverterCalculation == null)
        return (null, null);
      maxCurrentFromConverter ??= maxCurrentFromConverterCalculation;

      var factory = new CurveFromCurrentCreator(currentCalculator);
      var torqueFromCurrentCurve = factory.CreateCurveFromCurrent(
        adjustedData.MotorCurvesAdjusted.MaxCurveAccessor, maxCurrentFromConverterCalculation.Value);
      var torqueFromRegenerativeCurrentCurve = factory.CreateCurveFromCurrent(
        adjustedData.MotorCurvesAdjusted.MaxCurveAccessor, maxCurrentFromConverter.Value);

      return (torqueFromCurrentCurve, torqueFromRegenerativeCurrentCurve);
    }

    private ICurrentCalculatorForOneSegment GetCurrentCalculator(CurrentCalculationStrategy currentCalculationStrategy,
      MotorVoltageData voltageData, MotorProductData motorProductData, MotorDataAdjusted adjustedData)
    {
      // No calculator for the NoCalculation strategy; every caller treats null as no current-based
      // limits and no infeed powers.
      if (currentCalculationStrategy == CurrentCalculationStrategy.NoCalculation)
        return null;

      List<CurrentPointInCurrentMap> currentMap = null;
      // The current map is fetched only for motors computed by map; for other methods null is
      // passed, and the factory works from the product data alone.
      if (motorProductData.BasicData.CurrentCalculationMethod == CurrentCalculationMethod.CurrentMap)
      {
        // The frequency is cast to int, which drops the fraction; for example 50.7 looks up the
        // map at 50.
        currentMap =  DbAdapterForMotors.GetCurrentMap4Motor(
          motorProductData.OrderNumberAndShortOptionsMerged.OrderNumber,
          motorProductData.OrderNumberAndShortOptionsMerged.ShortOptions,
          motorProductData.OperationalData.Connection,
          (int)motorProductData.OperationalData.Frequency.Value,
          voltageData.AssumedOrSelectedFreqConvSeriesInfo?.SeriesId
        );
      }
      var currentCalculator = CurrentCalculator.CreateCurrentCalculatorForOneSegment(voltageData.DcLinkVoltage,
        voltageData.MotorTerminalVoltage, motorProductData, adjustedData, currentMap);

      return currentCalculator;
    }

    /// <summary>
    /// Sums the inertias into two groups: the first is load plus gearbox plus adapter, the second
    /// is motor plus brake plus any additional inertia from the configuration. Example: load 0.02,
    /// gearbox 0.001, motor 0.005, brake 0.0005 give (0.021, 0.0055).
    /// </summary>
    internal static (double internalInertia, double externalInertia) GetInertiae(double loadInertia,
      MotorProductData motorProductData,
      MechanicalBrakeProductData brakeProductData,
      GearBoxProductData gearboxProductData,
      GearBoxAdapterProductData adapterProductData,
      MotorConfigurationConsequences configConsequences)
    {
      double internalInertia = loadInertia;
      if (gearboxProductData != null)
        internalInertia += gearboxProductData.MechanicalData.Inertia.Value;
      if (adapterProductData != null)
        internalInertia += adapterProductData.MechanicalData.Inertia.Value;
      double externalInertia = motorProductData.BasicData.MotorInertia.Value;
      if (brakeProductData != null)
        externalInertia += brakeProductData.CatalogData.Inertia.Value;
      if (configConsequences != null)
      {
        if (configConsequences.AdditionalInertia.HasValue)
          externalInertia += configConsequences.AdditionalInertia.Value.Value;
      }

      return (internalInertia, externalInertia);
    }

    /// <summary>
    /// Builds the four objects the profile calculation needs from the same product tuple, so the
    /// torque limits, inertias and transmission chain all refer to the same motor, gearbox and
    /// adapter.
    /// </summary>
    private (RampUpTorqueCalculator torqueCalculator, RampUpTimeCalculator timeCalculator, ICurrentCalculatorForOneSegment
      currentCalculator, ITransmissionChain transChain) GetCalculators(
      MotorVoltageData voltageData,
      (MotorProductDataWithThermalParameter motorProductData, GearBoxProductData gearBoxProductData, GearBoxAdapterProductData adapterProductData, MechanicalBrakeProductData breakProductData) productsTuple,
      MotorDataAdjusted adjustedData, MotorConfigurationConsequences motorConfigConsequences, CurrentCalculationStrategy currentCalcStrategy,
      bool useLoadAsAdditionalCounterTorque)
    {
      // Null without a gearbox, and then the torque calculator applies no gearbox limit.
      var gearboxTorqueLimitProvider = CreateGearboxLimitProvider(productsTuple.motorProductData, productsTuple.gearBoxProductData,
        productsTuple.adapterProductData);
      var currentCalculatorForFirstSegment = GetCurrentCalculator(currentCalcStrategy, voltageData, productsTuple.motorProductData.MotorProductData, 
        adjustedData);
      // Both curves are null when no current calculator exists or the converter reports no maximum
      // current.
      var torqueLimitFromCurrentCurves = GetTorqueFromCurrentCurves(adjustedData, currentCalculatorForFirstSegment);
      var torqueFromCurrentCurve = torqueLimitFromCurrentCurves.current;
      var torqueFromRegenerativeCurrentCurve = torqueLimitFromCurrentCurves.regenerativeCurrent;
      // The torque limit combines the adjusted max curve with the optional gearbox, current,
      // infeed and user mechanical limits.
      var torqueLimitFromInfeedProvider = CreateInfeedTorqueLimitProvider(currentCalcStrategy);

      var calculator = new RampUpTorqueCalculator(adjustedData.MotorCurvesAdjusted.MaxCurveAccessor,
        gearboxTorqueLimitProvider, torqueFromCurrentCurve, torqueFromRegenerativeCurrentCurve,
        torqueLimitFromInfeedProvider, RampUpUserInputSettings.MechanicalTorqueLimit);

      // >>>>>>>>>>>> counter torque

      var sumOfLoadInertia = DataProviders?.LoadDataProvider?.GetSumOfLoadInertia4SpindleMechanics() ??
        RampUpUserInputSettings.LoadInertiaAtMotorShaft?.Value;
      // Load inertia from the load data provider takes priority over the user's value at the motor
      // shaft; with neither, 0 is used.
      var inertiae = GetInertiae(sumOfLoadInertia.GetValueOrDefault(), productsTuple.motorProductData.MotorProductData,
        productsTuple.breakProductData, productsTuple.gearBoxProductData, productsTuple.adapterProductData, motorConfigConsequences);
      var totalInternalLoadInertia = inertiae.internalInertia;
      var totalMotorInertia = inertiae.externalInertia;

      // The motor link of the chain carries the summed motor-side inertia, including the brake and
      // any additional inertia.
      var transChain = CreateTransmissionChain(productsTuple.motorProductData, totalMotorInertia, productsTuple.gearBoxProductData,
        productsTuple.adapterProductData);
      // With the load option set, the counter torque adds a load curve derived from the load data;
      // otherwise only the user's constant counter torque is used.
      var counterTorqueProvider = useLoadAsAdditionalCounterTorque
        ? CreateCounterTorqueProvider(productsTuple.motorProductData, productsTuple.gearBoxProductData, productsTuple.adapterProductData,
          transChain)
        : CreateCounterTorqueProviderSimple();
      // The time calculator gets the two inertia sums separately because the profile calculation
      // treats them differently.
      var timeCalculator = new RampUpTimeCalculator(totalInternalLoadInertia, totalMotorInertia, counterTorqueProvider);
      // <<<<<<<<<<<<<<<

      return (calculator, timeCalculator, currentCalculatorForFirstSegment, transChain);
    }

    /// <summary>
    /// Null without a gearbox. Adapter values are optional and stay null when there is no adapter
    /// or it lacks data.
    /// </summary>
    private GearboxTorqueLimitProvider CreateGearboxLimitProvider(MotorProductDataWithThermalParameter motorProductData,
      GearBoxProductData gearBoxProductData, GearBoxAdapterProductData adapterProductData)
    {
      if (gearBoxProductData == null)
        return null;

      var thermalModelSwitch = new ThermalModelSwitch(motorProductData, gearBoxProductData);
      // The thermal model switch decides whether the efficiency calculation uses the thermal
      // model; the same construction is repeated in CreateTransmissionChain.
      GearBoxCalculations.IGearBoxEtaProvider gearBoxEtaProvider = new GearBoxCalculations.GearBoxEtaCalculation(
        gearBoxProductData.GeneralData.TypeId,
        gearBoxProductData.MechanicalData.Ratio,
        gearBoxProductData.MechanicalData.Eta,
        gearBoxProductData.WormEtaData,
        thermalModelSwitch.UseThermalModel());

      var gearRatio = gearBoxProductData.MechanicalData.Ratio;
      var gearBoxRating = OperatingConditionsData.GearedSpecificDimSpecs.GearBoxRating;
      // The continuous output torque is passed as the step limit and the maximum output torque as
      // the absolute gearbox limit.
      var maxTorqueStepLimit = gearBoxProductData.MechanicalData.OutputTorqueContinuous.Value;
      var maxTorqueGearbox = gearBoxProductData.MechanicalData.OutputTorqueMax.Value;
      var maxInputSpeed = gearBoxProductData.MechanicalData.InputSpeedMax.Value;
      var torqueM1GbDependent = adapterProductData?.MechanicalData?.TorqueM1GbDependent;
      var maxAdapterInputSpeed = adapterProductData?.MechanicalData?.MaxInputSpeed?.Value;
      var adapterEta = adapterProductData?.MechanicalData?.Eta.Value;
      return new GearboxTorqueLimitProvider(gearBoxEtaProvider, gearRatio, gearBoxRating,
        maxTorqueStepLimit, maxTorqueGearbox, maxInputSpeed, torqueM1GbDependent, 
        maxAdapterInputSpeed, adapterEta);
    }

    /// <summary>
    /// Returns null for the NoCalculation strategy or when neither power is set; if only one is
    /// set, the other side stays null in the provider.
    /// </summary>
    private IPowerTorqueLimitProvider CreateInfeedTorqueLimitProvider(CurrentCalculationStrategy strategy)
    {
      if (strategy == CurrentCalculationStrategy.NoCalculation)
        return null;
      if (RampUpUserInputSettings.UsedMaximumInfeedPower == null && RampUpUserInputSettings.UsedMaximumRegenerativeOrBrakingPower == null)
        return null;

      var motorPower = RampUpUserInputSettings.UsedMaximumInfeedPower?.Value;
      var regenerativePower = RampUpUserInputSettings.UsedMaximumRegenerativeOrBrakingPower?.Value;

      return new PowerTorqueLimitProvider(motorPower, regenerativePower);
    }

    /// <summary>
    /// Without a gearbox there is no chain. Links are numbered by stage: 4 for the gearbox, 3 for
    /// the optional adapter and 1 for the motor. Other methods convert values between stages 4 and
    /// 1.
    /// </summary>
    private static TransmissionChain CreateTransmissionChain(MotorProductDataWithThermalParameter motorProductData,
      double totalMotorInertia, GearBoxProductData gearBoxProductData, GearBoxAdapterProductData adapterProductData)
    {
      if (gearBoxProductData == null)
        return null;

      var transChain = new TransmissionChain();

      // create etaCalculator
      var thermalModelSwitch = new ThermalModelSwitch(motorProductData, gearBoxProductData);
      GearBoxCalculations.IGearBoxEtaProvider gearBoxEtaProvider = new GearBoxCalculations.GearBoxEtaCalculation(
        gearBoxProductData.GeneralData.TypeId,
        gearBoxProductData.MechanicalData.Ratio,
        gearBoxProductData.MechanicalData.Eta,
        gearBoxProductData.WormEtaData,
        thermalModelSwitch.UseThermalModel());

      // Gearbox
      var gearBoxLink = new TransmissionLinkGearbox(4,
                                                    gearBoxProductData.MechanicalData.Ratio,
                                                    gearBoxProductData.MechanicalData.Inertia.Value,
                                                    gearBoxEtaProvider);
      // The gearbox link uses the gearbox ratio and inertia and an efficiency provider, whereas
      // the adapter and motor links use fixed efficiency values.
      transChain.AddLink(gearBoxLink);

      // Adapter
      if (adapterProductData != null)
      {
        // The adapter does not change speed, so its ratio is 1.0; it adds its own inertia and
        // efficiency.
        var adapterLink = new TransmissionLink(3,
                                               1.0,
                                               adapterProductData.MechanicalData.Inertia.Value,
                                               adapterProductData.MechanicalData.Eta.Value);
        transChain.AddLink(adapterLink);
      }

      // Motor
      var motorLink = new TransmissionLink(1,
                                           1.0, // motor ratio is always 1
                                           totalMotorInertia,
                                           1.0
      );
      // The motor link has ratio 1 and efficiency 1, so it only carries the motor-side inertia.
      transChain.AddLink(motorLink);

      return transChain;
    }

    /// <summary>
    /// Loads the most asymmetric load case for the motor's rated torque and speed and turns it into
    /// a counter-torque curve at the motor shaft.
    /// </summary>
    internal CounterTorqueProvider CreateCounterTorqueProvider(MotorProductDataWithThermalParameter motorProductDataWithThermalParams,
      GearBoxProductData gearBoxProductData, GearBoxAdapterProductData adapterProductData, ITransmissionChain transmissionChain)
    {
      var thermalModelSwitch = new ThermalModelSwitch(motorProductDataWithThermalParams, gearBoxProductData);

      ILoadDataProviderForRotaryMotors ldp = DataProviders.LoadDataProvider;
      var allLoads = ldp.GetMostAsymmetricLoadData(
        motorProductDataWithThermalParams.MotorProductData.OperationalData.RatedTorque.Value,
        motorProductDataWithThermalParams.MotorProductData.OperationalData.RatedSpeed.Value,
        gearBoxProductData,
        adapterProductData, thermalModelSwitch.UseThermalModel());

      var loadCurve  = CreateLoadCurveFromLoadCharacteristics(transmissionChain, allLoads);
      // The user's constant counter torque is combined with the load curve, which may be null.
      return new CounterTorqueProvider(RampUpUserInputSettings.CounterTorqueAtMotorShaft?.Value, loadCurve);
    }

    internal CounterTorqueProvider CreateCounterTorqueProviderSimple()
    {
      // Same provider with no load curve, used when the load is not used as extra counter torque.
      return new CounterTorqueProvider(RampUpUserInputSettings.CounterTorqueAtMotorShaft?.Value, null);
    }

    /// <summary>
    /// Builds a load torque-over-speed curve at the motor shaft. It returns null for missing or
    /// simple load characteristics and for fewer than two points.
    /// </summary>
    private static Curve2D CreateLoadCurveFromLoadCharacteristics(ITransmissionChain transmissionChain, 
      AllLoadsAtStage allLoads)
    {
      if (allLoads?.LoadCharacteristics == null)
        return null;
      if (allLoads.LoadCharacteristics.IsSimpleSelection)
        return null;

      // Overload points take priority; base-load points are used only when there are no overload
      // points.
      var points = allLoads.LoadCharacteristics.RelevantOverloadCurvePoints;
      if (points == null || points.Count == 0)
        points = allLoads.LoadCharacteristics.RelevantBaseloadCurvePoints;
      if (points == null || points.Count == 0)
        return null;
      // A single point cannot form a curve, so one point is treated like no points.
      if (points.Count == 1)
        return null;

      // The curve is created with room for exactly the number of source points.
      var loadCurve = new Curve2D(points.Count);
      foreach (var point in points)
      {
        if (transmissionChain != null)
        {
          // Each load point is converted from the load side at stage 4 back to the motor shaft at
          // stage 1, with friction, in motoring mode.
          var motorShaft = transmissionChain.CalculateInput(
            new ValuesToTransmit(point.X, point.Y, 0, OperationMode.Motoring),
            isPause: false, applyFriction: true, fromStage: 4, toStage: 1);

          loadCurve.AddPoint(motorShaft.Speed, motorShaft.Torque);
        }
        else
          loadCurve.AddPoint(point);
      }

      return loadCurve;
    }

    /// <summary>
    /// Takes the lowest of all speed limits that apply: motor max speed with VPM, gearbox max input
    /// speed, adapter and brake max speeds, the configuration speed limit, the end of the max
    /// curve, and the user maximum. Example: motor 6000, gearbox 4500, brake 5000, curve 5500 give
    /// 4500, and a user maximum of 3000 gives 3000.
    /// </summary>
    internal static double GetMaxRampUpSpeed(MotorDataAdjusted motorData, GearBoxProductData gearBoxProductData,
      GearBoxAdapterProductData adapterProductData, MechanicalBrakeProductData brakeProductData,
      MotorConfigurationConsequences motorConfigConsequences, double? maxSpeedFromMaxCurve, SZDouble? maxUserSpeed)
    {
      // The VPM speed is read with .Value and has to be present; every other limit can only lower
      // this start value.
      double maxSpeed = motorData.MaxSpeedWithVpm.Value;
      if (gearBoxProductData != null)
        maxSpeed = Math.Min(maxSpeed, gearBoxProductData.MechanicalData.InputSpeedMax.Value);
      if (adapterProductData != null)
      {
        if (adapterProductData.MechanicalData.MaxInputSpeed.HasValue)
          maxSpeed = Math.Min(maxSpeed, adapterProductData.MechanicalData.MaxInputSpeed.Value.Value);
      }
      if (brakeProductData != null)
      {
        if (brakeProductData.CatalogData.MaxSpeed.HasValue)
          maxSpeed = Math.Min(maxSpeed, brakeProductData.CatalogData.MaxSpeed.Value.Value);
      }
      if (motorConfigConsequences != null)
      {
        if (motorConfigConsequences.SpeedLimit.HasValue)
          maxSpeed = Math.Min(maxSpeed, motorConfigConsequences.SpeedLimit.Value.Value);
      }
      if (maxSpeedFromMaxCurve.HasValue)
        maxSpeed = Math.Min(maxSpeed, maxSpeedFromMaxCurve.Value);

      if (maxUserSpeed.HasValue)
        maxSpeed = Math.Min(maxSpeed, maxUserSpeed.Value.Value);

      return maxSpeed;
    }

    /// <summary>
    /// Collects the six torque limit curves from the torque calculator and adds the counter-torque
    /// curve up to the given speed, here the end of the adjusted max curve.
    /// </summary>
    private static RampUpLimits GetRampUpLimitCurves(RampUpTorqueCalculator torqueCalculator,
      RampUpTimeCalculator timeCalculator, double maxSpeed)
    {
      var torqueLimits = torqueCalculator.GetRampUpLimitCurves();
      return new RampUpLimits(torqueLimits.MotorMaxTorque, torqueLimits.GearboxMaxTorque,
        torqueLimits.TorqueFromConverterMaxCurrent, torqueLimits.TorqueFromConverterMaxRegenerativeCurrent,
        torqueLimits.TorqueFromInfeedPower, torqueLimits.TorqueFromRegenerativeInfeedPower,
        timeCalculator.GetCounterTorqueCurve(maxSpeed));
    }

    private static RampUpLimits GetLimitsAtTransmissionOutputSide(RampUpLimits limits, 
      ITransmissionChain transmissionChain)
    {
      // Each limit curve is mapped on its own, so a null limit stays null without affecting the
      // others.
      return new RampUpLimits(
        GetSingleLimitAtTransmissionOutputSide(limits.MotorMaxTorque, transmissionChain),
        GetSingleLimitAtTransmissionOutputSide(limits.GearboxMaxTorque, transmissionChain),
        GetSingleLimitAtTransmissionOutputSide(limits.TorqueFromConverterMaxCurrent, transmissionChain),
        GetSingleLimitAtTransmissionOutputSide(limits.TorqueFromConverterMaxRegenerativeCurrent, transmissionChain),
        GetSingleLimitAtTransmissionOutputSide(limits.TorqueFromInfeedPower, transmissionChain),
        GetSingleLimitAtTransmissionOutputSide(limits.TorqueFromRegenerativeInfeedPower, transmissionChain),
        GetSingleLimitAtTransmissionOutputSide(limits.CounterTorque, transmissionChain));
    }

    private static Curve2D GetSingleLimitAtTransmissionOutputSide(ICurve2DAccessor limit, 
      ITransmissionChain transmissionChain)
    {
      // With no limit or no transmission chain there is nothing to map, and null is returned.
      if (limit == null)
        return null;
      if (transmissionChain == null)
        return null;

      var resultCurve = new Curve2D();
      foreach (var point in limit.GetPoints())
      {
        // Shaft of the load ==> swap input and output
        var loadShaft =  transmissionChain.CalculateOutput(
          new ValuesToTransmit(point.X, point.Y, 0, OperationMode.Motoring),
          isPause: false, applyFriction: true, fromStage: 1, toStage: 4);
      
        // Points keep the order of the source curve, converted to speed and torque at the load
        // shaft.
        resultCurve.AddPoint(loadShaft.Speed, loadShaft.Torque);
      }

      return resultCurve;
    }

    private (double? maxInfeedPowerRampUp, double? maxInfeedPowerRampDown) GetMaxInfeedPowers(
      ICurve2DAccessor rampUpTorqueOverSpeed, ICurve2DAccessor rampDownTorqueOverSpeed, MotorProductData motorProductData,
      ICurrentCalculatorForOneSegment currentCalculator, CurrentCalculationStrategy strategy)
    {
      // Both the strategy and the calculator must allow current calculation; otherwise both infeed
      // powers stay null.
      if (strategy == CurrentCalculationStrategy.NoCalculation)
        return (null, null);
      if (currentCalculator == null)
        return (null, null);

      // The power provider adds motor losses from the current calculator and the motor's current,
      // stall, resistance and efficiency data; the stall and resistance values may be null.
      var powerProvider = new PowerWithLossesProvider(currentCalculator,
        motorProductData.OperationalData.MaxCurrent.Value,
        motorProductData.OperationalData.StallCurrent?.Value,
        motorProductData.OperationalData.StallTorque?.Value,
        motorProductData.BasicData.StrandResistanceCold?.Value,
        motorProductData.OperationalData.Efficiency.Value);

      // The peak electrical motor power is taken over the ramp-up torque curve for motoring and
      // over the ramp-down torque curve for braking.
      var maxElectricalMotorPowerRampUp = powerProvider.GetMaxElectricalRampUpMotorPower(rampUpTorqueOverSpeed);
      var maxElectricalMotorPowerRampDown = powerProvider.GetMaxElectricalRampDownMotorPower(rampDownTorqueOverSpeed);
      // The converter data provider turns the two peak motor powers into the infeed powers
      // returned as the tuple.
      var requiredInfeedPower = DataProviders.ConverterDataProvider.GetRequiredInfeedPower(
        maxElectricalMotorPowerRampUp, maxElectricalMotorPowerRampDown);
      return requiredInfeedPower;
    }
  }
}
