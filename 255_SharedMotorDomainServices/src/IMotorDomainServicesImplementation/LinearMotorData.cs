/*
 * Adapts one linear motor, identified by an optional product data id and a primary order number,
 * into the data interfaces that converter, line module, DC link, cable and motor print
 * dimensioning query. Most public methods follow one path: look up the product data for a terminal
 * voltage, fetch or reuse the loads for that motor, then derive currents, frequencies or power
 * from the derated motor data and the secondary section's pole pitch. All calls share two caches:
 * product data per terminal voltage, and a single load set. The load set is filled by the first
 * GetLoadsForMotor call with operating data and is kept from then on. Methods such as
 * GetLoadCycleDeltaT and IsSimpleMotorSelection read that load cache directly, so their answers
 * depend on whether a voltage-based query has already run. Missing data is mostly reported as
 * null, an empty list or a zero pair.
 */
using Shared.Axis.DomainModel;
using Shared.Cable.DomainServices.Interfaces;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Curves.DataClasses;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.Load;
using Shared.Common.DomainModel.Commons.RampUp;
using Shared.Common.DomainServices.Interfaces;
using Shared.Common.DomainServices.Interfaces.Database;
using Shared.Converter.DomainModel;
using Shared.Converter.DomainServices.Interfaces.Common;
using Shared.Converter.DomainServices.Interfaces.LineModule.Combi;
using Shared.DCLink.DomainServices.Interfaces;
using Shared.DCLink.DomainServices.Interfaces.DomainClasses;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.Curves;
using Shared.Motor.DomainModel.LinearMotor;
using Shared.Motor.DomainModel.ProductDataLinear;
using Shared.Motor.DomainServices.CurrentCalculations;
using Shared.Motor.DomainServices.CurveBuilding;
using Shared.Motor.DomainServices.Curves;
using Shared.Motor.DomainServices.EnvironmentalAdjustments;
using Shared.Motor.DomainServices.FrequencyCalculations;
using Shared.Motor.DomainServices.Interfaces;
using Shared.Motor.DomainServices.Interfaces.Database;
using Shared.Motor.DomainServices.Interfaces.DomainClasses;
using Shared.Motor.DomainServices.Interfaces.Loads4MotorDimensioning;
using Shared.Motor.DomainServices.LoadCalculations.Loads4Dimensioning;
using Shared.Motor.DomainServices.LoadCalculations.Loads4Dimensioning.LinearMotor;
using Shared.Motor.DomainServices.MotorCalculationLinear;
using Shared.Motor.DomainServices.PowerCalculations;
using Siemens.Sizer.ConfigurationEngineInterface;
using Siemens.Sizer.Significance;
using static Shared.Common.DomainServices.Commons.Helpers.OrderNumberHelper;
using System.Diagnostics.CodeAnalysis;

namespace Shared.Motor.DomainServices.IMotorDomainServicesImplementation;

/// <summary>
/// Implements all data provider interfaces for use by other dimensioning methods
/// </summary>
public class LinearMotorData : EqualityComparerBase<LinearMotorData>, IMotorDataForLineModuleCombi, IMotorData4DcLink, IMotorDataForPowerCables, IMotorDataForMotorPrint
{
    /// <summary>
    /// Product data cache keyed by the exact terminal voltage. A null database result is stored
    /// too, so a voltage with no matching motor is looked up only once. Voltages that differ only
    /// by rounding, such as 400 and 400.0000001, get separate entries.
    /// </summary>
    private readonly Dictionary<double, LinearMotorProductData?> _motorProductDataDict;
    /// <summary>
    /// Load cache filled by GetLoadsForMotor the first time it runs with product data that has
    /// operating data. It is never replaced afterwards, so every terminal voltage shares the loads
    /// computed for the first one. It stays null until then, which makes GetLoadCycleDeltaT,
    /// GetLoadCycleTotalDuration and IsSimpleMotorSelection depend on call order.
    /// </summary>
    private AllLoadsAtStage? _loads;

    /// <summary>
    /// Only stores the dependencies and starts with empty caches; no database access happens here.
    /// A null motorDataId is accepted and makes every product data lookup by voltage return null,
    /// so such an instance reports no product data at all.
    /// </summary>
    public LinearMotorData(IDBAdapterForLinearMotors dbAdapter,
                           IDBAdapterForMotorSeries dbAdapterForMotorSeries,
                           [AllowNull] LinearMotorProductDataId motorDataId,
                           string primaryOrderNumber,
                           MotorPortfolioSelectionSettings portfolioSettings,
                           LinearMotorDimSpecs dimSpecs,
                           ILoadDataProviderForLinearMotors loadDataProvider,
                           IMotorCurveDataProvider motorCurveDataProvider,
                           IDeraterFactoryProvider deraterFactoryProvider,
                           IConverterDataProvider converterDataProvider,
                           IMotorConfigConsequenceProvider configConseqProvider)
    {
        DbAdapter = dbAdapter;
        DbAdapterForMotorSeries = dbAdapterForMotorSeries;
        MotorDataId = motorDataId;
        PrimaryOrderNumber = primaryOrderNumber;
        PortfolioSettings = portfolioSettings;
        DimSpecs = dimSpecs;
        LoadDataProvider = loadDataProvider;
        MotorCurveDataProvider = motorCurveDataProvider;
        DeraterFactoryProvider = deraterFactoryProvider;
        ConverterDataProvider = converterDataProvider;
        ConfigConseqProvider = configConseqProvider;
        _motorProductDataDict = [];
    }

    /// <summary>
    /// These dependencies are read-only after construction. CloneInternal passes the Clone result
    /// of the configuration consequence provider and hands all the others to the copy by reference.
    /// </summary>
    private IDBAdapterForLinearMotors DbAdapter { get; }
    private IDBAdapterForMotorSeries DbAdapterForMotorSeries { get; }
    private LinearMotorProductDataId? MotorDataId { get; }
    private string PrimaryOrderNumber { get; }
    private MotorPortfolioSelectionSettings PortfolioSettings { get; }
    private LinearMotorDimSpecs DimSpecs { get; }
    private ILoadDataProviderForLinearMotors LoadDataProvider { get; }
    private IMotorCurveDataProvider MotorCurveDataProvider { get; }
    private IDeraterFactoryProvider DeraterFactoryProvider { get; }
    private IConverterDataProvider ConverterDataProvider { get; }
    private IMotorConfigConsequenceProvider ConfigConseqProvider { get; }

    /// <summary>
    /// Copies current instance fields into a new IMotorDataForPowerCables instance, not just the reference.
    /// </summary>
    /// <returns>A copy of the current instance</returns>
    public IMotorDataForPowerCables Clone()
    {
        // Returns a fresh instance built from the same dependencies; CloneInternal decides what is
        // carried over.
        return CloneInternal();
    }

    /// <summary>
    /// Every explicit interface implementation routes to CloneInternal, so each interface view
    /// produces the same kind of copy.
    /// </summary>
    IMotorData4ConverterDimensioning ICloneable<IMotorData4ConverterDimensioning>.Clone()
    {
        return CloneInternal();
    }

    IMotorData4Converter ICloneable<IMotorData4Converter>.Clone()
    {
        return CloneInternal();
    }

    IMotorDataForLineModuleCombi ICloneable<IMotorDataForLineModuleCombi>.Clone()
    {
        return CloneInternal();
    }

    /// <summary>
    /// The copy starts with empty caches, so it queries product data and loads again on first use
    /// instead of sharing them. Apart from the configuration consequence provider, whose Clone
    /// result is passed, the adapters and providers are the same objects, so state held inside them
    /// stays shared between original and copy.
    /// </summary>
    private LinearMotorData CloneInternal()
    {
        return new LinearMotorData(DbAdapter,
                                   DbAdapterForMotorSeries,
                                   MotorDataId!,
                                   PrimaryOrderNumber!,
                                   PortfolioSettings,
                                   DimSpecs,
                                   LoadDataProvider,
                                   MotorCurveDataProvider,
                                   DeraterFactoryProvider,
                                   ConverterDataProvider,
                                   ConfigConseqProvider?.Clone()!);
    }

    /// <summary>
    /// Equality is decided by the id, order number, portfolio settings, dimensioning specs and the
    /// five providers. The two database adapters and both caches are left out, so two instances
    /// with different cached state still compare equal. Providers are compared with their default
    /// comparers, which for types without their own Equals means reference identity.
    /// </summary>
    public override bool Equals(object? obj)
    {
        if (obj is not LinearMotorData other)
        {
            return false;
        }

        if (ReferenceEquals(this, other))
        {
            return true;
        }

        if (!EqualityComparer<LinearMotorProductDataId?>.Default.Equals(MotorDataId, other.MotorDataId))
        {
            return false;
        }

        if (!string.Equals(PrimaryOrderNumber, other.PrimaryOrderNumber))
        {
            return false;
        }

        if (!EqualityComparer<MotorPortfolioSelectionSettings>.Default.Equals(PortfolioSettings, other.PortfolioSettings))
        {
            return false;
        }

        if (!EqualityComparer<LinearMotorDimSpecs>.Default.Equals(DimSpecs, other.DimSpecs))
        {
            return false;
        }

        if (!EqualityComparer<ILoadDataProviderForLinearMotors>.Default.Equals(LoadDataProvider, other.LoadDataProvider))
        {
            return false;
        }

        if (!EqualityComparer<IMotorCurveDataProvider>.Default.Equals(MotorCurveDataProvider, other.MotorCurveDataProvider))
        {
            return false;
        }

        if (!EqualityComparer<IDeraterFactoryProvider>.Default.Equals(DeraterFactoryProvider, other.DeraterFactoryProvider))
        {
            return false;
        }

        if (!EqualityComparer<IConverterDataProvider>.Default.Equals(ConverterDataProvider, other.ConverterDataProvider))
        {
            return false;
        }

        if (!EqualityComparer<IMotorConfigConsequenceProvider>.Default.Equals(ConfigConseqProvider, other.ConfigConseqProvider))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Hashes exactly the members Equals compares, so equal instances yield equal hash codes; null
    /// members are accepted by HashCode.Add.
    /// </summary>
    public override int GetHashCode()
    {
        var hash = new HashCode();
        hash.Add(MotorDataId);
        hash.Add(PrimaryOrderNumber);
        hash.Add(PortfolioSettings);
        hash.Add(DimSpecs);
        hash.Add(LoadDataProvider);
        hash.Add(MotorCurveDataProvider);
        hash.Add(DeraterFactoryProvider);
        hash.Add(ConverterDataProvider);
        hash.Add(ConfigConseqProvider);

        return hash.ToHashCode();
    }

    public ConverterApplicationRequirements GetConverterApplicationRequirements(CalculatedVoltages? voltage4Selected, IEnumerable<CalculatedVoltages>? possibleVoltages)
    {
        // Prefers voltage4Selected. Only when it is null are both the terminal and the DC link
        // voltage taken from the first entry of possibleVoltages, so the pair always comes from
        // one source.
        var terminalVoltage = voltage4Selected == null ? possibleVoltages?.FirstOrDefault()?.TerminalVoltage : voltage4Selected.TerminalVoltage;
        if (terminalVoltage == null)
        {
            return null!;
        }

        var dcLinkVoltage = voltage4Selected != null ? voltage4Selected.DcLinkVoltage : possibleVoltages?.FirstOrDefault()?.DcLinkVoltage;
        if (dcLinkVoltage == null)
        {
            return null!;
        }

        // Product data must exist and carry operating data, because the current calculation and
        // the I_0 and I_Rated values below read it. Each missing piece ends in null despite the
        // non-nullable return type.
        var productData = GetMotorProductDataForTerminalVoltage(terminalVoltage.Value);
        if (productData == null)
        {
            return null!;
        }

        if (!productData.IsOpDataAvailable)
        {
            return null!;
        }

        var loads = GetLoadsForMotor(productData);
        var motorCurrent = CalculateMotorCurrentsForVoltage(terminalVoltage.Value, dcLinkVoltage.Value, productData, loads);
        // The currents for the loads are merged with the electrical braking current. The result
        // then pairs the merged effective and regenerative currents with the absolute maximum
        // current from the unmerged calculation.
        var maxCurrents = MotorCurrentsForLoad.MergeMotorCurrentsWithBrakingCurrent(motorCurrent.CurrentsForLoads.CurrentsForLoad, motorCurrent.CurrentsForLoads.CurrentForElectricalBraking);
        if (maxCurrents == null)
        {
            return null!;
        }

        return new ConverterApplicationRequirements(maxCurrents.EffectiveCurrentForLoad,
                                                    motorCurrent.CurrentsForLoads.AbsoluteMaxCurrent,
                                                    maxCurrents.MaxRegenerativeCurrent,
                                                    (SZDouble?)(productData.OpData.I_0),
                                                    productData.OpData.I_Rated,
                                                    true);
    }

    /// <summary>
    /// Linear motors are always reported as encoder-based servo speed control, independent of
    /// voltage or load.
    /// </summary>
    public TechnologySpeedControlMode GetSpeedControlMode()
    {
        return TechnologySpeedControlMode.SpeedControlWithEncoderServo;
    }

    /// <summary>
    /// Needs primary product data with operating data plus the secondary section from the database.
    /// The frequency then comes from the cached loads and the secondary part through the results
    /// calculator.
    /// </summary>
    public double? GetMaximumRequiredOutputFrequency(double terminalVoltage, int? converterSeriesId)
    {
        var productData = GetMotorProductDataForTerminalVoltage(terminalVoltage);
        if (productData == null)
        {
            return null;
        }

        if (!productData.IsOpDataAvailable)
        {
            return null;
        }

        var secondaryProductData = DbAdapter.GetSecondaryPartByOrderNumber(productData.BasicData.SecondarySection);
        if (secondaryProductData == null)
        {
            return null; // Can't do anything without secondary product data
        }

        return LinearMotorResultsCalculator.CalculateMaxRequiredOutputFrequency(GetLoadsForMotor(productData), secondaryProductData);
    }

    /// <summary>
    /// Wraps the primary order number as given. The null check covers an order number passed as
    /// null despite the non-nullable parameter.
    /// </summary>
    public IOrderNumberWithShortOptions? GetMotorOrderNumberWithShortOptions()
    {
        if (PrimaryOrderNumber == null)
        {
            return null;
        }

        return new OrderNumberWithShortOptions(PrimaryOrderNumber);
    }

    /// <summary>
    /// Returns null when no product data exists for the voltage, or when GetPowerCurveForLoads
    /// yields nothing, which includes missing operating data. Only the motor power, its load points
    /// and the braking peak power are passed on; the continuous mechanical power is not part of
    /// this converter-facing result.
    /// </summary>
    public MotorPowerDataForConverter? GetPowerCurve(double terminalVoltage, int? converterSeriesId, double dcLinkVoltage, CancellationToken cancellationToken)
    {
        var productData = GetMotorProductDataForTerminalVoltage(terminalVoltage);
        if (productData == null)
        {
            return null;
        }

        var loads = GetLoadsForMotor(productData);
        var powerData4Converter = GetPowerCurveForLoads(terminalVoltage, dcLinkVoltage, loads);
        if (powerData4Converter == null)
        {
            return null;
        }

        return new MotorPowerDataForConverter(powerData4Converter.PowerOnMotor, powerData4Converter.PowerOnMotorLoadPoints, powerData4Converter.ElectricalBrakePeakPower);
    }

    public MotorDataForFreqConvDimensioning GetMotorDataForConverterDimensioning(double terminalVoltage, int? fcSeriesId, CancellationToken cancellationToken)
    {
        // Only means a product data id was supplied, not that product data was found for this
        // voltage.
        var isSizerMotor = MotorDataId != null;
        var productData = GetMotorProductDataForTerminalVoltage(terminalVoltage);

        // Without product data, the returned record has both the next-size flag and the
        // operating-data flag set to false, and no series or power. Otherwise the series id and
        // rated power (null without operating data) are filled in, the reluctance flag stays
        // unknown and a next size is allowed.
        if (productData == null)
        {
            return new MotorDataForFreqConvDimensioning(null,
                                                        null,
                                                        false,
                                                        false,
                                                        isSizerMotor,
                                                        null,
                                                        null,
                                                        null,
                                                        null,
                                                        null);
        }

        bool? isReluctanceMotor = null;
        bool isNextSizeAllowed = true;

        return new MotorDataForFreqConvDimensioning(null,
                                                    isReluctanceMotor,
                                                    isNextSizeAllowed,
                                                    productData.IsOpDataAvailable,
                                                    isSizerMotor,
                                                    productData.BasicData.SeriesId,
                                                    (SZDouble?)(productData.OpData?.P_Rated),
                                                    null,
                                                    null,
                                                    null);
    }

    /// <inheritdoc cref="IMotorData4Converter.GetMotorCurrentsForTerminalVoltage" />
    public MotorCurrentsForConverterDimensioning GetMotorCurrentsForTerminalVoltage(double terminalVoltage, int? converterSeriesId, double dcLinkVoltage, CancellationToken cancellationToken)
    {
        // There are three outcomes. It returns null when no product data exists for the voltage.
        // It returns an object built with the single true flag when operating data is missing.
        // Otherwise it runs the full current calculation over the cached loads.
        var productData = GetMotorProductDataForTerminalVoltage(terminalVoltage);

        if (productData == null)
        {
            return null!;
        }

        if (!productData.IsOpDataAvailable)
        {
            return new MotorCurrentsForConverterDimensioning(true);
        }

        var loads = GetLoadsForMotor(productData);
        var calculatedCurrentData = CalculateMotorCurrentsForConverterDimensioning(terminalVoltage, dcLinkVoltage, productData, loads);
        return calculatedCurrentData;
    }

    /// <summary>
    /// Combines three results: the currents for the loads merged with the electrical braking
    /// current, the raw current course from the same calculation, and one output frequency per load
    /// segment or load point. The last flag is true whenever the merge produced nothing or its
    /// current check was not Ok. I_Rated is read from the operating data, so both callers check
    /// IsOpDataAvailable before coming here.
    /// </summary>
    private MotorCurrentsForConverterDimensioning CalculateMotorCurrentsForConverterDimensioning(double terminalVoltage, double dcLinkVoltage, LinearMotorProductData productData, AllLoadsAtStage loads)
    {
        var currentResult = CalculateMotorCurrentsForVoltage(terminalVoltage, dcLinkVoltage, productData, loads);
        var maxCurrents = MotorCurrentsForLoad.MergeMotorCurrentsWithBrakingCurrent(currentResult.CurrentsForLoads.CurrentsForLoad, currentResult.CurrentsForLoads.CurrentForElectricalBraking);
        var outputFrequenciesPerSpeed = CalculateOutputFrequencies(productData, loads);
        // The current course carries the load cycle's time step, which is null for loads without a
        // load cycle, together with the frequency list from CalculateOutputFrequencies.
        var currentCourse = new CurrentCourse(currentResult.CurrentCourse, loads?.LoadCycleAtStage?.DeltaT, outputFrequenciesPerSpeed);

        return new MotorCurrentsForConverterDimensioning(maxCurrents?.EffectiveCurrentForLoad,
                                                         maxCurrents?.MaxCurrentForLoad,
                                                         maxCurrents?.MaxRegenerativeCurrent,
                                                         currentResult.CurrentsForLoads.CurrentForElectricalBraking,
                                                         maxCurrents?.MotorStallCurrent,
                                                         productData.OpData.I_Rated,
                                                         currentCourse,
                                                         maxCurrents?.Ok_CurrentCalculable != ValidationResult.Ok);
    }

    /// <summary>
    /// A load cycle with segments takes priority and yields one frequency per segment from its
    /// average work speed. Otherwise the load characteristic points are used, base load points
    /// first and overload points after, with the X value of each point taken as the speed. A
    /// frequency the calculator cannot produce is stored as 0, so list positions keep matching the
    /// source segments or points. With neither kind of load the list is empty.
    /// </summary>
    private IReadOnlyList<double> CalculateOutputFrequencies(LinearMotorProductData productData, AllLoadsAtStage loads)
    {
        if (loads == null) { return new List<double>(); } // Can't do anything here without a load

        // Without a known secondary section no frequencies can be calculated, so an empty list is
        // returned.
        var secondaryProductData = DbAdapter.GetSecondaryPartByOrderNumber(productData.BasicData.SecondarySection);
        if (secondaryProductData == null) { return new List<double>(); }
        var outputFrequencies = new List<double>();
        // The explicit null check on LoadCycleAtStage is what lets the loop below dereference it.
        if (loads.HasLoadCycleWithSegments() && loads.LoadCycleAtStage != null)
        {
            foreach (var loadSegment in loads.LoadCycleAtStage.LoadSegments)
            {
                var outputFrequency = FrequencyCalculator.CalculateRequiredOutputFrequencyLinear(loadSegment.AverageWorkSpeed, secondaryProductData.PolePitch);
                outputFrequencies.Add(outputFrequency ?? 0);
            }
        }
        else if (loads.LoadCharacteristics != null)
        {
            // Within each group the relevant curve points come before the additional points, and
            // the overload points below are collected in the same order.
            var baseLoadCurvePoints = new List<CurvePoint2D>();
            if (loads.LoadCharacteristics.RelevantBaseloadCurvePointsForCurrentCalculation != null)
            {
                baseLoadCurvePoints.AddRange(loads.LoadCharacteristics.RelevantBaseloadCurvePointsForCurrentCalculation);
            }

            if (loads.LoadCharacteristics.AdditionalBaseloadPoints != null)
            {
                baseLoadCurvePoints.AddRange(loads.LoadCharacteristics.AdditionalBaseloadPoints);
            }

            foreach (var point in baseLoadCurvePoints)
            {
                var outputFrequency = FrequencyCalculator.CalculateRequiredOutputFrequencyLinear(point.X, secondaryProductData.PolePitch);
                outputFrequencies.Add(outputFrequency ?? 0);
            }

            var overloadpointsPoints = new List<CurvePoint2D>();
            if (loads.LoadCharacteristics.RelevantOverloadCurvePointsForCurrentCalculation != null)
            {
                overloadpointsPoints.AddRange(loads.LoadCharacteristics.RelevantOverloadCurvePointsForCurrentCalculation);
            }

            if (loads.LoadCharacteristics.AdditionalOverloadPoints != null)
            {
                overloadpointsPoints.AddRange(loads.LoadCharacteristics.AdditionalOverloadPoints);
            }

            foreach (var point in overloadpointsPoints)
            {
                var outputFrequency = FrequencyCalculator.CalculateRequiredOutputFrequencyLinear(point.X, secondaryProductData.PolePitch);
                outputFrequencies.Add(outputFrequency ?? 0);
            }
        }

        return outputFrequencies;
    }

    /// <summary>
    /// The null is returned despite the non-nullable return type, so callers of this interface
    /// receive null for every linear motor.
    /// </summary>
    public MotorMaxSpeedDataForConverterDimensioning GetMotorMaxSpeedData(double terminalVoltage, int? fcSeriesId, CancellationToken cancellationToken)
    {
        return null!; // linear motors don't have a speed
    }

    /// <inheritdoc cref="IMotorData4Converter.GetFrequencyAtOperationPoint" />
    public double? GetFrequencyAtOperationPoint(double terminalVoltage, int? converterSeriesId)
    {
        // Null when product data, operating data, the secondary section or the loads are missing.
        // It is also null when there are no load characteristics or they give no operating point
        // speed, so a load cycle alone yields no frequency here.
        var (productData, secondaryProductData, loads) = GetProductDataAndLoads(terminalVoltage);
        if (!AreAllDataAvailable((productData, secondaryProductData, loads)))
        {
            return null;
        }

        var speedAtOperationPoint = loads!.LoadCharacteristics?.GetSpeedAtOperationPoint();
        double? frequencyAtOperationPoint = null;

        if (speedAtOperationPoint != null)
        {
            frequencyAtOperationPoint = FrequencyCalculator.CalculateRequiredOutputFrequencyLinear(speedAtOperationPoint.Value, secondaryProductData!.PolePitch);
        }

        return frequencyAtOperationPoint;
    }

    /// <inheritdoc cref="IMotorData4Converter.GetFrequencyAtOverloadPoint" />
    public (double frequency, double power) GetFrequencyAtOverloadPoint(double terminalVoltage, double dcLinkVoltage, int? converterSeriesId)
    {
        // Returns a zero pair when any data is missing, when the motor series does not allow
        // current calculation, or when the standard loads give no peak point. Otherwise the peak
        // point's X is converted to a frequency through the pole pitch, and the point is passed to
        // the linear current calculator. The first tuple item holds the current and the second the
        // frequency, each 0 when it cannot be computed.
        var (productData, secondaryProductData, loads) = GetProductDataAndLoads(terminalVoltage);
        if (!AreAllDataAvailable((productData, secondaryProductData, loads)))
        {
            return (0d, 0d);
        }

        var seriesId = productData!.BasicData.SeriesId;
        if (!DbAdapterForMotorSeries.IsCurrentCalculationAllowed(seriesId))
        {
            return (0d, 0d);
        }

        var overloadPoint = loads!.GetPeakLoadPointFromStandardLoads();
        if (overloadPoint == null)
        {
            return (0d, 0d);
        }

        var frequency = FrequencyCalculator.CalculateRequiredOutputFrequencyLinear(overloadPoint.X, secondaryProductData!.PolePitch);
        var current = CurrentCalculator4Linear.CalculateCurrent(dcLinkVoltage, overloadPoint, productData);
        return (current ?? 0d, frequency ?? 0d);
    }

    /// <inheritdoc cref="IMotorData4Converter.GetFrequencyAtAdditionalBaseLoadPoints" />
    public IList<(double frequency, double power)> GetFrequencyAtAdditionalBaseLoadPoints(double terminalVoltage, double dcLinkVoltage, int? converterSeriesId)
    {
        // Uses the same guards as the overload point variant but returns an empty list instead of
        // a zero pair. Each additional base load point of the load characteristics becomes one
        // current and frequency pair, in stored order.
        var (productData, secondaryProductData, loads) = GetProductDataAndLoads(terminalVoltage);
        if (!AreAllDataAvailable((productData, secondaryProductData, loads)))
        {
            return new List<(double Current, double Frequency)>();
        }

        var seriesId = productData!.BasicData.SeriesId;
        if (!DbAdapterForMotorSeries.IsCurrentCalculationAllowed(seriesId))
        {
            return new List<(double Current, double Frequency)>();
        }

        var loadPoints = new List<CurvePoint2D>();
        if (loads!.LoadCharacteristics?.AdditionalBaseloadPoints != null)
        {
            loadPoints.AddRange(loads.LoadCharacteristics.AdditionalBaseloadPoints);
        }

        return GetCurrentAndFrequencyList(dcLinkVoltage, loadPoints, productData, secondaryProductData!);
    }

    /// <inheritdoc cref="IMotorData4Converter.GetFrequencyAtAdditionalOverloadPoints" />
    public IList<(double frequency, double power)> GetFrequencyAtAdditionalOverloadPoints(double terminalVoltage, double dcLinkVoltage, int? converterSeriesId)
    {
        // Mirrors the base load variant for the additional overload points. An empty list also
        // results when the characteristics hold no such points.
        var (productData, secondaryProductData, loads) = GetProductDataAndLoads(terminalVoltage);
        if (!AreAllDataAvailable((productData, secondaryProductData, loads)))
        {
            return new List<(double Current, double Frequency)>();
        }

        var seriesId = productData!.BasicData.SeriesId;
        if (!DbAdapterForMotorSeries.IsCurrentCalculationAllowed(seriesId))
        {
            return new List<(double Current, double Frequency)>();
        }

        var loadPoints = new List<CurvePoint2D>();
        if (loads!.LoadCharacteristics?.AdditionalOverloadPoints != null)
        {
            loadPoints.AddRange(loads.LoadCharacteristics.AdditionalOverloadPoints);
        }

        return GetCurrentAndFrequencyList(dcLinkVoltage, loadPoints, productData, secondaryProductData!);
    }

    /// <summary>
    /// True only when all three parts are non-null. GetProductDataAndLoads already returns all
    /// nulls for missing primary or operating data, so this check also catches a secondary section
    /// or loads that are missing on their own.
    /// </summary>
    private static bool AreAllDataAvailable((LinearMotorProductData? Item1, LinearMotorSecondaryData? Item2, AllLoadsAtStage? Item3) dataTuple)
    {
        if (dataTuple.Item1 == null)
        {
            return false;
        }

        if (dataTuple.Item2 == null)
        {
            return false;
        }

        if (dataTuple.Item3 == null)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Pre-sizes the list to the point count and emits one pair per point in input order. A null
    /// current or frequency becomes 0, so the output has exactly as many entries as the input.
    /// </summary>
    private static List<(double Current, double Frequency)> GetCurrentAndFrequencyList(double dcLinkVoltage, List<CurvePoint2D> loadPoints, LinearMotorProductData productData, LinearMotorSecondaryData secondaryProductData)
    {
        var currenAndFrequencyList = new List<(double Current, double Frequency)>(loadPoints.Count);

        foreach (var loadPoint in loadPoints)
        {
            var current = CurrentCalculator4Linear.CalculateCurrent(dcLinkVoltage, loadPoint, productData);
            var frequency = FrequencyCalculator.CalculateRequiredOutputFrequencyLinear(loadPoint.X, secondaryProductData.PolePitch);
            currenAndFrequencyList.Add((current ?? 0, frequency ?? 0));
        }

        return currenAndFrequencyList;
    }

    /// <summary>
    /// Gathers the three inputs the frequency methods need. Missing product data or operating data
    /// returns three nulls before the database is asked for the secondary part. A missing secondary
    /// part or missing loads come back as null in their own slot for AreAllDataAvailable to reject.
    /// </summary>
    private (LinearMotorProductData? ProductData, LinearMotorSecondaryData? SecondaryProductData, AllLoadsAtStage? Loads) GetProductDataAndLoads(double terminalVoltage)
    {
        var productData = GetMotorProductDataForTerminalVoltage(terminalVoltage);
        if (productData == null)
        {
            return (null, null, null);
        }

        if (!productData.IsOpDataAvailable)
        {
            return (null, null, null);
        }

        var secondaryProductData = DbAdapter.GetSecondaryPartByOrderNumber(productData.BasicData.SecondarySection);
        var loads = GetLoadsForMotor(productData);

        return (productData, secondaryProductData, loads);
    }

    /// <inheritdoc cref="IMotorDataForMotorPrint.GetGearboxDataForFreqConvDimensioning" />
    public GearboxDataForFreqConvDimensioning GetGearboxDataForFreqConvDimensioning()
    {
        return null!; // A linear motor is never connected to a gearbox
    }

    /// <inheritdoc cref="IMotorDataForMotorPrint.GetGearboxAdapterDataForFreqConvDimensioning" />
    public GearboxAdapterDataForFreqConvDimensioning GetGearboxAdapterDataForFreqConvDimensioning()
    {
        return null!; // A linear motor is never connected to a gearboxadapter
    }

    /// <summary>
    /// Reads only the cached loads, so it returns null until a voltage-based method has filled the
    /// cache through GetLoadsForMotor.
    /// </summary>
    public double? GetLoadCycleDeltaT()
    {
        return _loads?.LoadCycleAtStage?.DeltaT;
    }

    /// <summary>
    /// Like GetLoadCycleDeltaT, this depends on the load cache having been filled first.
    /// </summary>
    public double? GetLoadCycleTotalDuration()
    {
        return _loads?.LoadCycleAtStage?.TotalDuration;
    }

    /// <summary>
    /// Linear motors are always reported as non-reluctance, alongside GetMotorTechnology reporting
    /// a synchronous motor.
    /// </summary>
    public bool IsReluctanceMotor()
    {
        return false;
    }

    /// <summary>
    /// The series id comes from the primary section's basic data, looked up by the id's order
    /// number. Without an id, or without that basic data, the answer defaults to true; otherwise
    /// the series adapter decides.
    /// </summary>
    public bool IsSiemensMotor()
    {
        int? seriesId = null;
        if (MotorDataId != null)
        {
            seriesId = DbAdapter.GetPrimarySectionsBasicData(MotorDataId.OrderNumber)?.SeriesId;
        }

        if (seriesId == null)
        {
            /* If the seriesId cannot be determined, nothing is known about this motor. We treat it as a Siemens motor and all related cables to default.*/
            return true;
        }

        return DbAdapterForMotorSeries.IsSiemensMotor(seriesId.Value);
    }

    /// <summary>
    /// Always false; no encoder data is evaluated for this motor type.
    /// </summary>
    public bool HasMotorEncoder()
    {
        return false;
    }

    /// <inheritdoc cref="IMotorData4DcLink.GetPowerCurve" />
    public MotorPowerDataForDcLink? GetPowerCurve(double terminalVoltage, int? converterSeriesId, double dcLinkVoltage, (IDiscretizedLoad, ICalculatedLoadPoints) loadForDcLinkTuple, double? thermalTimeConstant, CancellationToken cancellationToken)
    {
        (IDiscretizedLoad? DistributedLoad, ICalculatedLoadPoints? CalculatedLoadPoints) loadForDcLink = loadForDcLinkTuple;
        // Unlike the converter variant, this one can replace the loads with a load built from the
        // DC link's distributed load and calculated points.
        var productData = GetMotorProductDataForTerminalVoltage(terminalVoltage);
        if (productData is null)
        {
            return null;
        }

        // Runs before the check below because that check reads the cached loads. On a fresh
        // instance the replacement load could not be built without this call filling the cache
        // first.
        var loads = GetLoadsForMotor(productData);
        // The replacement is built only when both tuple parts are given and the cached loads
        // contain a load cycle. Segments, sum of squares and average speed come from the
        // distributed load, while the braking ramp and tension torque are carried over from the
        // cached loads. The cache itself is not changed, so the replacement applies to this call
        // only.
        if (loadForDcLink.DistributedLoad is not null && loadForDcLink.CalculatedLoadPoints is not null && _loads?.LoadCycleAtStage is not null)
        {
            var createdSegments = AllLoadsAtStageFactory.CreateLinearLoadCycleSegments(loadForDcLink.DistributedLoad!);
            var loadCycle4MaxValues = AllLoadsAtStageFactory.CreateLinearLoadCycle4MaxValues(loadForDcLink.CalculatedLoadPoints);
            loads = new AllLoadsAtStage(new LinearLoadCycleAtStage(createdSegments.LinearLoadCycleSegments,
                                                                            loadCycle4MaxValues,
                                                                            createdSegments.SumOfSquares,
                                                                            createdSegments.AverageSpeed,
                                                                            loadForDcLink.DistributedLoad.MaxValues.MinimumConstantWorkSpeed,
                                                                            loadForDcLink.DistributedLoad.MaxValues.MaximumStaticWorkLoad,
                                                                            loadForDcLink.DistributedLoad.DeltaT,
                                                                            loadForDcLink.DistributedLoad.DistancePerRotation,
                                                                            loadForDcLink.DistributedLoad.FrictionAtStandStill != 0,
                                                                            new MechanicalModelData(ModelType.LinearModel)),
                                             _loads.ElectricalBrakingRamp,
                                             loadForDcLink.DistributedLoad.MaxValues.SumOfInertiaLoadSide,
                                             loadForDcLink.DistributedLoad.MaxValues.SumOfInertiaLoadSide,
                                             loadForDcLink.DistributedLoad.MaxValues.AdditionalInertiaMotorSide,
                                             _loads.TensionTorqueMotor);
        }

        var powerData = GetPowerCurveForLoads(terminalVoltage, dcLinkVoltage, loads);
        if (powerData == null)
        {
            return null;
        }

        // Ramp-up power is always a newly constructed default RampupPowerDataOnMotor. The
        // continuous mechanical power, absent from the converter variant, is passed through here.
        return new MotorPowerDataForDcLink(powerData.PowerOnMotor, powerData.PowerOnMotorLoadPoints, powerData.ElectricalBrakePeakPower, powerData.ContinuousMechanicalPower, new RampupPowerDataOnMotor());
    }

    /// <summary>
    /// Uses the terminal voltage of the first relevant converter series, so the result depends on
    /// what the converter data provider reports. The tuple is filled with the primary part mass and
    /// the attraction force derated for the configured air gap and cover type, computed the same
    /// way as in GetLoadsForMotor.
    /// </summary>
    public (double? Acceleration, double? Jerk) GetMotorValuesForLoadCalculation()
    {
        var terminalVoltage = GetTerminalVoltage();
        if (terminalVoltage == null)
        {
            return (null, null);
        }

        var productData = GetMotorProductDataForTerminalVoltage(terminalVoltage.Value);
        if (productData == null)
        {
            return (null, null);
        }

        var coverType = GetCoverType();
        var masses = CalculateMasses(productData);

        var attractionForceDerated = LinearMotorEnvironmentalAdjustments.GetAttractionForceDerated(productData.BasicData.DeratingAirGapAttractionForce,
                                                                                                    productData.OpData.F_Attr,
                                                                                                    productData.BasicData.AirGap,
                                                                                                    DimSpecs.AirGap,
                                                                                                    productData.BasicData.AirGapOffsetCover,
                                                                                                    coverType);

        return (masses.MassPrimary, attractionForceDerated);
    }

    /// <summary>
    /// Always false for linear motors.
    /// </summary>
    public bool IsOverloadCurrentNeeded()
    {
        return false;
    }

    /// <summary>
    /// True while the load cache is empty or holds no load cycle, so before the first voltage-based
    /// query every motor looks like a simple selection.
    /// </summary>
    public bool IsSimpleMotorSelection()
    {
        return _loads?.LoadCycleAtStage == null;
    }

    /// <summary>
    /// Always false, independent of whether the cached loads contain load characteristics.
    /// </summary>
    public bool IsLoadCharacteristicLoad()
    {
        return false;
    }

    /// <summary>
    /// Returns the no-load current I_0 from the operating data, not the rated current. It is null
    /// when product or operating data are missing.
    /// </summary>
    public SZDouble? GetRelevantMotorCurrent(double terminalVoltage, int? converterSeriesId)
    {
        var productData = GetMotorProductDataForTerminalVoltage(terminalVoltage);
        if (productData == null)
        {
            return null;
        }

        if (!productData.IsOpDataAvailable)
        {
            return null;
        }

        return new SZDouble(productData.OpData.I_0);
    }

    /// <summary>
    /// Reuses the full current calculation and keeps only the effective current. The
    /// null-conditional covers the null that GetMotorCurrentsForTerminalVoltage returns when no
    /// product data exists.
    /// </summary>
    public double? GetRMSLoadCurrent(double terminalVoltage, double dcLinkVoltage, int? converterSeriesId)
    {
        return GetMotorCurrentsForTerminalVoltage(terminalVoltage, converterSeriesId, dcLinkVoltage, CancellationToken.None)?.EffectiveCurrent;
    }

    /// <summary>
    /// Always synchronous for linear motors.
    /// </summary>
    public MotorTechnology GetMotorTechnology()
    {
        return MotorTechnology.Synchron;
    }

    /// <summary>
    /// Both voltages are required even though only the terminal voltage selects product data. The
    /// powers themselves come from the loads alone through LinearPowerCalculator.
    /// </summary>
    public (double? motoringPower, double? generatingPower) GetMotoringAndGeneratingPower(double? terminalVoltage, double? dcLinkVoltage, int? converterSeriesId)
    {
        if (!terminalVoltage.HasValue || !dcLinkVoltage.HasValue)
        {
            return (null, null);
        }

        var productData = GetMotorProductDataForTerminalVoltage(terminalVoltage.Value);
        if (productData is null)
        {
            return (null, null);
        }

        var loads = GetLoadsForMotor(productData);
        var (motoringPower, generatingPower) = new LinearPowerCalculator().GetMotoringAndGeneratingPowers(loads);

        // The cast only renames the tuple elements; the values are unchanged.
        return ((double? MotoringPower, double? GeneratingPower))(motoringPower, generatingPower);
    }

    /// <summary>
    /// No gearbox data exists for a linear motor, in line with the null gearbox results above.
    /// </summary>
    public Motor.DomainModel.ProductData.GearBoxProductData? GetGearboxProductData(string gearboxFullOrderNo)
    {
        return null;
    }

    /// <summary>
    /// Always false; no brake selection is evaluated for this motor type.
    /// </summary>
    public bool IsBrakeSelectedOnMotor()
    {
        return false;
    }

    /// <summary>
    /// Returns null for a missing id or a NaN voltage before touching the cache, so NaN never
    /// becomes a key. Otherwise the database is queried once per distinct voltage with the id and
    /// dimensioning specs, and the stored result, null included, is returned on every later call.
    /// Example: calls with 400, 600 and 400 cause two database queries and return the same object
    /// for both 400 calls.
    /// </summary>
    internal LinearMotorProductData? GetMotorProductDataForTerminalVoltage(double terminalVoltage)
    {
        if (MotorDataId == null || double.IsNaN(terminalVoltage))
        {
            return null;
        }

        if (!_motorProductDataDict.ContainsKey(terminalVoltage))
        {
            var motorProductData = DbAdapter.GetMotorByConditions(MotorDataId, terminalVoltage, DimSpecs);
            _motorProductDataDict.Add(terminalVoltage, motorProductData);
        }

        return _motorProductDataDict[terminalVoltage];
    }

    /// <summary>
    /// Fills the shared load cache once from the primary part mass, the derated attraction force,
    /// the rated force and the speed at rated force. The cache does not depend on the product data
    /// passed later, so a call with another voltage's product data gets the first loads back
    /// unchanged. If the product data lacks operating data and nothing is cached yet, the method
    /// returns null despite the non-null signature. A later call with operating data still fills
    /// the cache.
    /// </summary>
    internal AllLoadsAtStage GetLoadsForMotor(LinearMotorProductData primaryProductData)
    {
        if (_loads == null && primaryProductData.IsOpDataAvailable)
        {
            var masses = CalculateMasses(primaryProductData);
            var coverType = GetCoverType();
            var attractionForceDerated = LinearMotorEnvironmentalAdjustments.GetAttractionForceDerated(primaryProductData.BasicData.DeratingAirGapAttractionForce,
                                                                                                        primaryProductData.OpData.F_Attr,
                                                                                                        primaryProductData.BasicData.AirGap,
                                                                                                        DimSpecs.AirGap,
                                                                                                        primaryProductData.BasicData.AirGapOffsetCover,
                                                                                                        coverType);

            _loads = LoadDataProvider.GetLoadData(masses.MassPrimary,
                                                  attractionForceDerated,
                                                  primaryProductData.OpData.F_Rated,
                                                  primaryProductData.OpData.V_at_FRated);
        }

        return _loads!;
    }

    /// <summary>
    /// A load counts when it has a segmented load cycle, load characteristics or an electrical
    /// braking ramp; null loads never count.
    /// </summary>
    private static bool HasLoadForCurrentCalculation(AllLoadsAtStage loads4Motor)
    {
        return loads4Motor != null && (loads4Motor.HasLoadCycleWithSegments() || loads4Motor.LoadCharacteristics != null || loads4Motor.ElectricalBrakingRamp != null);
    }

    /// <summary>
    /// Looks up the standard and extended secondary sections and counts how many sections the
    /// traversing distance needs. That count, together with cooling and secondary data, goes into
    /// the mass calculator. Missing secondary parts contribute a length of 0 and a missing
    /// traversing distance is treated as 1, so both calculators still run with partial data.
    /// </summary>
    internal LinearMotorMasses CalculateMasses(LinearMotorProductData primaryProductData)
    {
        var secondaryProductData = DbAdapter.GetSecondaryPartByOrderNumber(primaryProductData?.BasicData?.SecondarySection);
        var secondaryProductDataExtended = DbAdapter.GetSecondaryPartByOrderNumber(primaryProductData?.BasicData?.SecondarySectionExt);
        var tracksCalculator = new SecondarySectionTracksCalculator(DimSpecs.MaxTraversingDistance ?? 1,
                                                                    DimSpecs.SecondarySectionConfig,
                                                                    primaryProductData?.BasicData,
                                                                    secondaryProductData?.Length ?? 0,
                                                                    secondaryProductDataExtended?.Length ?? 0);
        var numberOfSections = tracksCalculator.CalculateNumberOfSections();
        var massCalculator = new LinearMotorMassCalculator(DimSpecs.PrecisionCoolerNeeded,
                                                           numberOfSections,
                                                           primaryProductData?.BasicData,
                                                           primaryProductData?.WaterCoolingData,
                                                           secondaryProductData,
                                                           secondaryProductDataExtended);

        return massCalculator.CalculateMasses();
    }

    /// <summary>
    /// Without any usable load the result has no currents, no course and an empty list. Otherwise
    /// curve data and derater are chosen for this product. The effective air gap is derived from
    /// catalogue gap, configured gap, cover offset and cover type. The motor data are adjusted for
    /// ambient conditions and voltages before the currents and the current course are calculated.
    /// </summary>
    internal MotorCurrentsForLoadsWithCourse CalculateMotorCurrentsForVoltage(double terminalVoltage, double dcLinkVoltage, LinearMotorProductData productData, AllLoadsAtStage loads)
    {
        if (!HasLoadForCurrentCalculation(loads))
        {
            return new MotorCurrentsForLoadsWithCourse(new MotorCurrentsForLoad(null, null, null, null, default),
                                                       null,
                                                       new List<double>());
        }

        var motorCurveDataContent = MotorCurveDataHelper.GetMotorCurveDataProvider2UseForLinearMotor(MotorCurveDataProvider, productData);
        var coverType = GetCoverType();
        var effectiveAirgap = AirGapCalculator.CalculateAirGap(productData.BasicData.AirGap, DimSpecs.AirGap, productData.BasicData.AirGapOffsetCover, coverType);
        // The derater depends on the ambient conditions from the portfolio settings and on the
        // effective air gap, so changing either changes the derated motor data used below.
        var derater = DeraterFactoryHelper.GetDerater2Use(DeraterFactoryProvider, productData, PortfolioSettings.AmbientConditions, effectiveAirgap);
        ILinearMotorEnvironmentalAdjustments environmentalAdjustments = new LinearMotorEnvironmentalAdjustments(new CurveBuilderFactory(), derater);

        var voltageData = new MotorVoltageData(terminalVoltage, dcLinkVoltage);
        var derated = environmentalAdjustments.DetermineAdjustedMotorData(LinearMotorDataForEnvironmentalAdjustments.InitMotorDataForEnvironmentalAdjustments(productData, motorCurveDataContent),
                                                                           motorCurveDataContent,
                                                                           null,
                                                                           voltageData,
                                                                           DimSpecs,
                                                                           coverType);

        // Whether the series allows current calculation is passed to the calculator rather than
        // checked here, so a result object is produced either way.
        var isCurrentCalculationAllowed = DbAdapterForMotorSeries.IsCurrentCalculationAllowed(productData.BasicData.SeriesId);
        return LinearMotorCurrentsCalculator.CalculateMotorCurrentsWithCourse(isCurrentCalculationAllowed,
                                                                               voltageData,
                                                                               loads!,
                                                                               productData,
                                                                               derated,
                                                                               motorCurveDataContent);
    }

    /// <summary>
    /// Looks up the product data again by voltage, which the cache serves, and repeats the current
    /// calculation, so the powers use the currents from
    /// CalculateMotorCurrentsForConverterDimensioning. Missing maximum, regenerative, braking and
    /// effective currents enter the power calculation as 0, and the current course is null when no
    /// course exists.
    /// </summary>
    internal PowerDataOnMotor? GetPowerCurveForLoads(double terminalVoltage, double dcLinkVoltage, AllLoadsAtStage loads)
    {
        var productData = GetMotorProductDataForTerminalVoltage(terminalVoltage);
        if (productData == null)
        {
            return null; // cannot calculate power values without motor data
        }

        if (!productData.IsOpDataAvailable)
        {
            return null;
        }

        var calculatedCurrentData = CalculateMotorCurrentsForConverterDimensioning(terminalVoltage, dcLinkVoltage, productData, loads);
        var powerCalculator = new LinearPowerCalculator();
        var loads4Motor = loads!;
        var efficiency = productData.OpData.Efficiency;
        var frequencyNoLoadOp = productData.OpData.F_0;
        var currentNoLoadOp = productData.OpData.I_0;
        var resistance = productData.BasicData.StrandResistanceCold;
        var currentCourse = calculatedCurrentData.CurrentCourse?.CurrentValues!;
        var maxCurrent = calculatedCurrentData.MaxCurrent ?? 0;
        var maxRegenerativeCurrent = calculatedCurrentData.MaxRegenerativeCurrent ?? 0;
        var maxRegenerativeCurrentFromBrake = calculatedCurrentData.MaxRegenerativeCurrentFromBrake ?? 0;
        var effectiveCurrent = calculatedCurrentData.EffectiveCurrent ?? 0;
        double? fromCurrentCourrentivePowerComponent = null; // data not available
        return powerCalculator.CalculatePowerOnMotorWithMotorEfficiency(loads4Motor,
                                                                        efficiency,
                                                                        frequencyNoLoadOp,
                                                                        currentNoLoadOp,
                                                                        resistance,
                                                                        currentCourse,
                                                                        maxCurrent,
                                                                        maxRegenerativeCurrent,
                                                                        maxRegenerativeCurrentFromBrake,
                                                                        effectiveCurrent,
                                                                        fromCurrentCourrentivePowerComponent);
    }

    /// <summary>
    /// Takes the first relevant converter series and asks for its voltages. The result is null when
    /// there is no series info or no voltages come back.
    /// </summary>
    internal double? GetTerminalVoltage()
    {
        var infos = ConverterDataProvider.GetRelevantConverterSeriesInfos();
        return ConverterDataProvider.GetVoltagesForConverterSeriesId(infos?.FirstOrDefault()?.SeriesId)?.TerminalVoltage;
    }

    /// <summary>
    /// Reads the cover type from the configuration consequences on every call, without caching.
    /// Null means there are no consequences, no cover type entry, or an entry set to null. Any
    /// other value goes through Convert.ToInt32, which throws for values it cannot convert.
    /// </summary>
    internal int? GetCoverType()
    {
        int? coverType = null;
        var configurationConsequences = ConfigConseqProvider.GetConfigurationConsequences(CancellationToken.None);
        if (configurationConsequences != null && configurationConsequences.ContainsKey(ConfigurationConsequenceList.CoverType))
        {
            if (configurationConsequences[ConfigurationConsequenceList.CoverType] == null)
            {
                return null;
            }

            coverType = Convert.ToInt32(configurationConsequences[ConfigurationConsequenceList.CoverType]);
        }

        return coverType;
    }
}
