/*
 * Reads motor module catalog data and related tables (pulse frequencies, cable lengths, reactors,
 * voltage protection modules, limitations, derating curves, capacitor combinations) through EF
 * Core and maps the rows into domain objects. Each public method gets its own context from a
 * provider, queries without change tracking and disposes the context before returning. Product
 * lookups check the series feature filter after the query, so a matching row from an unavailable
 * series is dropped or yields null. Power stack data comes from a second, encrypted context;
 * everything else uses the main context.
 */
using Microsoft.EntityFrameworkCore;

using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Curves.DataClasses;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.ProductFilter;
using Shared.Common.Infrastructure.Commons;
using Shared.Converter.DomainModel.Common;
using Shared.Converter.DomainModel.Common.Enums;
using Shared.Converter.DomainModel.Common.ProductData;
using Shared.Converter.DomainModel.MotorModule;
using Shared.Converter.DomainModel.MotorModule.ProductData;
using Shared.Converter.DomainServices.Interfaces.Database;
using Shared.Database.Infrastructure.Adapters.Common;
using Shared.Database.Infrastructure.Compare;
using Shared.Database.Infrastructure.DbContext;
using Shared.Database.Infrastructure.Entities.Common;
using Shared.Database.Infrastructure.Entities.FrequencyConverter;
using Shared.Database.Infrastructure.Enums;

using Siemens.Sizer.Significance;
using Siemens.Sizer.Significance.Compare;
using OrderNumberOperations = Shared.Database.Infrastructure.Compare.OrderNumberOperations;

namespace Shared.Database.Infrastructure.Adapters.MotorModule;

/// <summary>
/// Adapter behind the motor module database interface; it keeps no state between calls except the
/// three injected dependencies.
/// </summary>
public class MotorModuleDbAdapter(IDbContextProvider<SizerContext> dbContextProvider, IDbContextProvider<SizerDtbeContext> dbEncryptedContextProvider, IProductSeriesFeatureFilter seriesFilter) : IDBAdapterForMotorModules
{
    private readonly IDbContextProvider<SizerContext> _dbContextProvider = dbContextProvider;
    private readonly IDbContextProvider<SizerDtbeContext> _dbEncryptedContextProvider = dbEncryptedContextProvider;
    /// <summary>
    /// Consulted after the database query in the product and series lookups, never inside the query
    /// itself.
    /// </summary>
    private readonly IProductSeriesFeatureFilter _seriesFilter = seriesFilter;

    /// <summary>
    /// Takes the first product whose order number passes the question-mark matcher and the control
    /// unit generation filter. The series check comes after FirstOrDefault, so if that first row's
    /// series is unavailable the result is null and later matching rows are not tried.
    /// </summary>
    public MotorModuleProductData? GetConverter(string orderNumber, ControlUnitGeneration controlUnitGeneration)
    {
        using var ctx = _dbContextProvider.GetDbContext();
        var motorModuleDb = ctx.MotorModuleProducts
            .AsNoTracking()
            .Where(x => SizerDbFunctions.MatchOrderNumbersWithQuestionMark(orderNumber, x.OrderNumber))
            .QueryMode(controlUnitGeneration)
            .FirstOrDefault();
        // Null covers both cases: no matching row, or a row whose series the feature filter
        // rejects.
        return motorModuleDb is not null && _seriesFilter.IsAvailable(motorModuleDb.SeriesId) ? BuildMotorModuleProductData(motorModuleDb) : null;
    }

    /// <summary>
    /// Same lookup as the overload above, narrowed to one series id before the first row is taken.
    /// </summary>
    public MotorModuleProductData? GetConverter(string orderNumber, int seriesId, ControlUnitGeneration controlUnitGeneration)
    {
        using var ctx = _dbContextProvider.GetDbContext();
        var motorModuleDb = ctx.MotorModuleProducts
            .AsNoTracking()
            .Where(x => SizerDbFunctions.MatchOrderNumbersWithQuestionMark(orderNumber, x.OrderNumber))
            .Where(x => x.SeriesId == seriesId)
            .QueryMode(controlUnitGeneration)
            .FirstOrDefault();
        return
            motorModuleDb is not null && _seriesFilter.IsAvailable(motorModuleDb.SeriesId) ? BuildMotorModuleProductData(motorModuleDb) : null;
    }

    /// <summary>
    /// Needs no order number: returns the first product of the series left after the portfolio and
    /// generation filters, or null when none remains or the series is filtered out.
    /// </summary>
    public MotorModuleProductData? GetConverter(int seriesId, BasePortfolioSelectionSettings? portfolioSelectionSettings, ControlUnitGeneration controlUnitGeneration)
    {
        using var ctx = _dbContextProvider.GetDbContext();
        var motorModuleDb = ctx.MotorModuleProducts
            .AsNoTracking()
            .QueryPortfolioSelectionSettingsBasic(portfolioSelectionSettings)
            .QueryMode(controlUnitGeneration)
            .Where(x => x.SeriesId == seriesId)
            .FirstOrDefault();
        return motorModuleDb is not null && _seriesFilter.IsAvailable(motorModuleDb.SeriesId) ? BuildMotorModuleProductData(motorModuleDb) : null;
    }

    /// <summary>
    /// Collects every product that passes the filter settings, portfolio settings, generation and
    /// series availability. It then optionally narrows the list by the configuration criterion.
    /// </summary>
    public List<MotorModuleProductData> GetRelevantConverters(ProductFilterSettings? productFilterSettings, BasePortfolioSelectionSettings? portfolioSelectionSettings, ControlUnitGeneration controlUnitGeneration)
    {
        var list = new List<MotorModuleProductData>();

        using (var ctx = _dbContextProvider.GetDbContext())
        {
            // The query is enumerated inside the using block, so rows are read while the context
            // is still open; BuildMotorModuleProductData works only on the returned entity.
            foreach (var x in ctx.MotorModuleProducts
                .AsNoTracking()
                .QueryProductFilterSettings(productFilterSettings)
                .QueryPortfolioSelectionSettingsBasic(portfolioSelectionSettings)
                .QueryMode(controlUnitGeneration))
            {
                if (_seriesFilter.IsAvailable(x.SeriesId))
                {
                    list.Add(BuildMotorModuleProductData(x));
                }
            }
        }

        // Only the first criterion with id "ID_Configuration" is used, and only its first selected
        // value counts. Example: selected values ["ID_MotorModule_Double",
        // "ID_MotorModule_Single"] keeps only double modules. Any other first value, or no
        // criterion, returns the full list.
        var selectionFilterCriteria = productFilterSettings?.SelectionFilter?.FirstOrDefault(x => x?.CriteriaId == "ID_Configuration");
        if (selectionFilterCriteria?.SelectedValues is not null)
        {
            if ("ID_MotorModule_Single".Equals(selectionFilterCriteria.SelectedValues.FirstOrDefault()))
            {
                return list
                    .Where(x => !IsOrderNumberForDoubleMotorModule(x.GeneralData.OrderNumber))
                    .ToList();
            }

            if ("ID_MotorModule_Double".Equals(selectionFilterCriteria.SelectedValues.FirstOrDefault()))
            {
                return list
                    .Where(x => IsOrderNumberForDoubleMotorModule(x.GeneralData.OrderNumber))
                    .ToList();
            }
        }

        return list;
    }

    /// <summary>
    /// Returns distinct (series id, series name) pairs for the selected series. With no series
    /// selected it returns an empty list without touching the database.
    /// </summary>
    public List<ConverterSeriesInfo> GetRelevantConvertersSeriesInformation(BasePortfolioSelectionSettings? portfolioSelectionSettings)
    {
        var data = new List<ConverterSeriesInfo>();

        if (portfolioSelectionSettings?.Series is null || portfolioSelectionSettings.Series.Count == 0)
        {
            return data;
        }

        using var ctx = _dbContextProvider.GetDbContext();
        // Distinct runs in the database on the projected pair; the series feature filter is
        // applied afterwards in memory.
        var result = ctx.MotorModuleProducts.AsNoTracking()
            .QueryPortfolioSelectionSettingsBasic(portfolioSelectionSettings).Select(x => new { x.SeriesId, x.SeriesName }).Distinct().ToList();

        var list = result.Select(y => new ConverterSeriesInfo(y.SeriesId, y.SeriesName)).ToList();

        return list.Where(y => _seriesFilter.IsAvailable(y.SeriesId)).ToList();
    }

    /// <summary>
    /// Checks only whether any product row carries the series id; the series feature filter is not
    /// consulted here.
    /// </summary>
    public bool IsConverterSeriesAvailable(int seriesId)
    {
        using var ctx = _dbContextProvider.GetDbContext();
        return ctx.MotorModuleProducts.AsNoTracking().Any(x => x.SeriesId == seriesId);
    }

    /// <summary>
    /// Finds rows for the product at exactly the requested pulse frequency and reports one row's
    /// control mode and pulse frequency together with the highest output frequency among the rows.
    /// Null when the order number is empty or no row matches.
    /// </summary>
    public PulseFrequencyCatalogData? GetPulseFrequencyDataWithMaximumPossibleOutputFrequency(string? orderNumber, string? shortOptions, SZDouble pulseFrequency, int seriesId, ControlMode? controlMode)
    {
        if (string.IsNullOrEmpty(orderNumber))
        {
            return null;
        }

        using var ctx = _dbContextProvider.GetDbContext();

        // This stays an unexecuted query; each ToList below sends it to the database separately.
        var pulseFrequencies = ctx.PulseFrequencies.AsNoTracking()
            .Where(x => SizerDbFunctions.MatchOrderNumbersWithDot(orderNumber, x.OrderNumber) && SizerDbFunctions.MatchShortOptionsBasic(shortOptions, x.ShortOptions) && x.SeriesId == seriesId && SizerDbFunctions.IsDoubleEqual(x.PulseFrequency, pulseFrequency.Value));

        // With a control mode, picks the first row whose control method flags overlap the
        // requested mode by containment. Without one, it picks the row at the lowest pulse
        // frequency. Here every row already shares one pulse frequency, so that case yields the
        // first row.
        var pulseFrequencyDb = GetPulseFrequencyDbWithBestOutputFrequency(pulseFrequencies.ToList(), controlMode.ToDbEnum());
        if (pulseFrequencyDb is not null)
        {
            // A row's flag set can expand to several control modes; LastOrDefault takes the last
            // of them.
            return new PulseFrequencyCatalogData(pulseFrequencyDb.ControlMethod.ToSizerControlMode().LastOrDefault(), (SZDouble)pulseFrequencyDb.PulseFrequency, (SZDouble)(GetMaxOutputFrequency(pulseFrequencies.ToList(), controlMode.ToDbEnum())));
        }

        return null;
    }

    /// <summary>
    /// Lists the distinct whole-number pulse frequencies for a product, optionally limited to one
    /// control mode and a minimum frequency, sorted ascending. Empty when the order number is
    /// empty.
    /// </summary>
    public IEnumerable<int> GetPossiblePulseFrequenciesByControlMode(string? orderNumber, string? shortOptions, int seriesId, ControlMode? selectedControlMode, double? minimumPermissiblePulseFrequency)
    {
        if (string.IsNullOrEmpty(orderNumber))
        {
            return [];
        }

        using var ctx = _dbContextProvider.GetDbContext();

        // Declaring the variable as IEnumerable makes the later Where calls bind to LINQ to
        // Objects. The base query runs once at ToList, and the control mode and minimum filters
        // run in memory. That lets them use ToSizerControlMode and the SZDouble comparison.
        IEnumerable<PulseFrequencyDb> pulseFrequencies = ctx.PulseFrequencies.AsNoTracking()
            .Where(x => SizerDbFunctions.MatchOrderNumbersWithDot(orderNumber, x.OrderNumber) && SizerDbFunctions.MatchShortOptionsBasic(shortOptions, x.ShortOptions) && x.SeriesId == seriesId);

        if (selectedControlMode.HasValue)
        {
            pulseFrequencies = pulseFrequencies.Where(x => x.ControlMethod.ToSizerControlMode().Contains(selectedControlMode.Value));
        }

        if (minimumPermissiblePulseFrequency.HasValue)
        {
            // Rows below the minimum are dropped before rounding. A null minimum keeps every
            // frequency.
            pulseFrequencies = pulseFrequencies.Where(x => ((SZDouble)x.PulseFrequency).IsGreaterOrEqual(minimumPermissiblePulseFrequency.Value));
        }


        // Convert.ToInt32 rounds half to even, so 2.5 becomes 2 and 4.0 becomes 4. Distinct then
        // merges rows that round to the same value, for example the same frequency listed under
        // several control methods.
        return pulseFrequencies
            .Select(x => Convert.ToInt32(x.PulseFrequency))
            .Distinct()
            .OrderBy(x => x)
            .ToList();
    }

    /// <summary>
    /// Unlike the other lookups, this one matches with the list-aware dot matcher. Null results
    /// from an empty order number, no matching row, or a row without this curve.
    /// </summary>
    public CurveData2D? GetPulseFrequencyFactorContinuousCurrentCurve(string? orderNumber, string? shortOptions, int seriesId)
    {
        if (string.IsNullOrEmpty(orderNumber))
        {
            return null;
        }

        using var ctx = _dbContextProvider.GetDbContext();
        var curveData2DDb = ctx.MotorModuleProducts.AsNoTracking()
            .FirstOrDefault(x => SizerDbFunctions.MatchOrderNumberListWithDot(orderNumber, x.OrderNumber) && SizerDbFunctions.MatchShortOptionsBasic(shortOptions, x.ShortOptions) && x.SeriesId == seriesId)?.PulseFrequencyFactorContinuousCurrent;
        return curveData2DDb?.ToSizerCurve();
    }

    /// <summary>
    /// Maps one product entity into general, electrical and derating parts. Null strings become
    /// empty strings. A missing DC link current or maximum DC link voltage becomes
    /// default(SZDouble) rather than null. The double-module flag is derived from the order number,
    /// not read from a column.
    /// </summary>
    private MotorModuleProductData? BuildMotorModuleProductData(MotorModuleDb? motorModuleDb)
    {
        if (motorModuleDb is null)
        {
            return null;
        }

        var generalData = new MotorModuleGeneralData(
            motorModuleDb.OrderNumber ?? string.Empty,
            motorModuleDb.ShortOptions ?? string.Empty,
            motorModuleDb.SeriesName ?? string.Empty,
            motorModuleDb.SeriesId,
            motorModuleDb.ProductDescription ?? string.Empty,
            motorModuleDb.TypeOfConstruction.ToSizerEnum(),
            motorModuleDb.LoadType.ToSizerEnum(),
            motorModuleDb.FrameSize ?? string.Empty,
            motorModuleDb.CoolingMethod.ToSizerEnum(),
            new ProductDimensions(motorModuleDb.Width, motorModuleDb.Height, motorModuleDb.Depth),
            (SZDouble)motorModuleDb.MaxPulseFrequency,
            (SZDouble)motorModuleDb.MaxPulseFrequencyServo,
            IsOrderNumberForDoubleMotorModule(motorModuleDb.OrderNumber),
            motorModuleDb.SeriesType.ToSizerEnum(),
            motorModuleDb.SeriesNameShort ?? string.Empty,
            motorModuleDb.Mode.ToSizerEnum(),
            motorModuleDb.IgbtType);

        var electricalData = new MotorModuleElectricalData(
            (SZDouble)motorModuleDb.RatedCurrent,
            (SZDouble)motorModuleDb.MaxCurrent,
            (SZDouble?)motorModuleDb.LowOverloadCurrent,
            (SZDouble?)motorModuleDb.HighOverloadCurrent,
            (SZDouble)motorModuleDb.RatedPower,
            (SZDouble?)motorModuleDb.Efficiency,
            (SZDouble?)motorModuleDb.PowerLoss,
            (SZDouble?)motorModuleDb.DcLinkCapacity,
            motorModuleDb.DcLinkCurrent.HasValue ? (SZDouble)motorModuleDb.DcLinkCurrent.Value : default(SZDouble),
            motorModuleDb.MaxDcLinkVoltage.HasValue ? (SZDouble)motorModuleDb.MaxDcLinkVoltage.Value : default(SZDouble),
            motorModuleDb.DcLinkCurrentCarryingCapacity,
            (SZDouble)motorModuleDb.ElectronicsCurrentConsumption24V,
            (SZDouble?)motorModuleDb.RatedCurrentWoOverload);

        // The entity supplies only the ambient, pulse frequency and two output frequency current
        // curves; the remaining curve slots are passed as null.
        var deratingData = new DeratingCurveData(
            motorModuleDb.AmbientConditionFactorCurrent.ToSizerCurve(),
            null,
            null,
            motorModuleDb.PulseFrequencyFactorContinuousCurrent.ToSizerCurve(),
            null,
            motorModuleDb.OutputFrequencyFactorCurrent.ToSizerCurve(),
            motorModuleDb.OutputFrequencyFactorCurrent_2_5kHz.ToSizerCurve(),
            null);

        return new MotorModuleProductData(generalData,
            electricalData,
            deratingData,
            (SZDouble?)motorModuleDb.ThermalTimeConstant);
    }

    /// <summary>
    /// Returns 0 for null or empty input. With a control mode, it takes the maximum output
    /// frequency over rows whose flags contain the mode or are contained in it. If no row
    /// qualifies, it falls back to all rows. Example: requested flags {V} and rows {V,S}→50, {S}→80
    /// give 50; requested {T} with the same rows gives 80.
    /// </summary>
    private double GetMaxOutputFrequency(IList<PulseFrequencyDb>? inputs, ControlMethodDb controlMode = default)
    {
        if (inputs is null || inputs.Count == 0)
        {
            return 0;
        }

        if (controlMode != default)
        {
            // Enum.HasFlag with a zero value is always true, so a row whose control method has no
            // flags set always passes this test.
            var filteredInputs = inputs.Where(x => x.ControlMethod.HasFlag(controlMode) || controlMode.HasFlag(x.ControlMethod));
            if (filteredInputs.Any())
            {
                return filteredInputs.Max(x => x.MaxOutputFrequency);
            }
        }

        return inputs.Max(x => x.MaxOutputFrequency);
    }

    /// <summary>
    /// Without a control mode, picks the first row whose pulse frequency equals the minimum under
    /// the Significance comparison. With a control mode, picks the first row in input order whose
    /// flags overlap by containment, or null if none does; input order therefore decides ties.
    /// </summary>
    private PulseFrequencyDb? GetPulseFrequencyDbWithBestOutputFrequency(IList<PulseFrequencyDb>? inputs, ControlMethodDb controlMode = default)
    {
        if (inputs is null || inputs.Count == 0)
        {
            return null;
        }

        if (controlMode == default)
        {
            var minPulseFrequency = inputs.Min(x => x.PulseFrequency);
            return inputs.FirstOrDefault(x => Siemens.Sizer.Significance.Compare.Double.IsEqual(minPulseFrequency, x.PulseFrequency));
        }

        foreach (var item in inputs)
        {
            if (item.ControlMethod.HasFlag(controlMode) || controlMode.HasFlag(item.ControlMethod))
            {
                return item;
            }
        }

        return null;
    }

    #region CABLE_LENGTH_MAX
    /// <summary>
    /// Finds the shortest permissible maximum cable length over all rows matching the product,
    /// options, voltage, filters, output options and shielding. Returns null when no row matches.
    /// </summary>
    public int? GetCableLengthMax(string? orderNumber, string shortOptions, int lineVoltage, InternalFilterTypes internalFilter, ExternalFilterTypes externalFilter, IList<OutputOptions> options, bool isShielded)
    {
        int? lengthMax = null;

        using (var ctx = _dbContextProvider.GetDbContext())
        {
            var filterConditionLineVoltage = PredicateBuilder.True<PermissibleCableLengthDb>();
            var filterCondition = PredicateBuilder.And(
                PredicateBuilder.And(filterConditionLineVoltage,
                    x => SizerDbFunctions.MatchOrderNumbersWithQuestionMark(x.ArtNum, orderNumber)),
                x => SizerDbFunctions.MatchShortOptionsExtended(shortOptions, x.ArtNumAdd, string.Empty)
            );
            var predicateMin = PredicateBuilder.False<PermissibleCableLengthDb>();
            // A row passes when its upper voltage bound is missing or at least the line voltage.
            // Together with the lower-bound predicate, a null bound means open-ended. Example: 400
            // V passes a row with 380–480 and a row with null–480, but fails a row with null–240.
            predicateMin = PredicateBuilder.Or(predicateMin, x => x.LineVoltageMax == null);
            predicateMin = PredicateBuilder.Or(predicateMin, x => x.LineVoltageMax >= lineVoltage);
            filterCondition = PredicateBuilder.And(filterCondition, predicateMin);

            var predicateMax = PredicateBuilder.False<PermissibleCableLengthDb>();
            predicateMax = PredicateBuilder.Or(predicateMax, x => x.LineVoltageMin == null);
            predicateMax = PredicateBuilder.Or(predicateMax, x => x.LineVoltageMin <= lineVoltage);

            // The Or with a false seed reduces to plain equality on the shielded flag.
            filterCondition = PredicateBuilder.And(PredicateBuilder.And(filterCondition, predicateMax),
                PredicateBuilder.Or(PredicateBuilder.False<PermissibleCableLengthDb>(),
                    x => x.ShieldedCable == isShielded));

            // With a filter type, only rows with that exact filter code pass; with none, only rows
            // with no filter recorded pass.
            if (internalFilter != InternalFilterTypes.NoInternalFilter)
            {
                filterCondition = PredicateBuilder.And(filterCondition, x => x.InternalFilter == (int)internalFilter);
            }
            else
            {
                filterCondition = PredicateBuilder.And(filterCondition, x => x.InternalFilter == null);
            }

            if (externalFilter != ExternalFilterTypes.NoExternalFilter)
            {
                filterCondition = PredicateBuilder.And(filterCondition, x => x.ExternalFilter == (int)externalFilter);
            }
            else
            {
                filterCondition = PredicateBuilder.And(filterCondition, x => x.ExternalFilter == null);
            }

            // The output option predicate starts false and only gains alternatives from the list.
            // An empty options list therefore matches no row and the method returns null.
            // [NotRelevant] matches rows with no output option; [X, NotRelevant] matches rows with
            // option X or none.
            var expressionContainsOutputOptions = PredicateBuilder.False<PermissibleCableLengthDb>();
            if (options.Any(x => x != OutputOptions.NotRelevant))
            {
                var outputOptionsDb = options.Select(x => x.ToDbEnum()).ToList();
                expressionContainsOutputOptions = PredicateBuilder.Or(expressionContainsOutputOptions,
                    x => x.OutPutOptionsDb.HasValue && outputOptionsDb.Contains(x.OutPutOptionsDb.Value));
            }

            if (options.Contains(OutputOptions.NotRelevant))
            {
                expressionContainsOutputOptions = PredicateBuilder.Or(expressionContainsOutputOptions,
                    x => x.OutPutOptionsDb == null);
            }
            filterCondition = PredicateBuilder.And(filterCondition, expressionContainsOutputOptions);
            var result = ctx.PermissibleCableLength.AsNoTracking().Where(filterCondition);

            // Any and Min run as two separate queries; Min is reached only when a row exists.
            if (result.Any())
            {
                lengthMax = result.Min(x => x.CableLengthMax);
            }
        }

        return lengthMax;
    }
    #endregion

    #region MOTOR_REACTOR

    /// <summary>
    /// First reactor matching the order number by the dot matcher and the short options; null when
    /// none matches.
    /// </summary>
    public MotorReactorData? GetMotorReactor(string orderNumber, string? shortOptions)
    {
        using var ctx = _dbContextProvider.GetDbContext();
        var motorReactorDb = ctx.MotorReactors.AsNoTracking()
            .FirstOrDefault(x => SizerDbFunctions.MatchOrderNumbersWithDot(orderNumber, x.OrderNumber) && SizerDbFunctions.MatchShortOptionsBasic(shortOptions, x.ShortOptions));
        return BuildMotorReactorData(motorReactorDb);
    }

    #endregion

    #region VOLTAGE_PROTECTION_MODULE

    /// <summary>
    /// First voltage protection module matching order number and short options; null when none
    /// matches.
    /// </summary>
    public VoltageProtectionModuleData? GetVoltageProtectionModule(string? orderNumber, string? shortOptions)
    {
        using var ctx = _dbContextProvider.GetDbContext();
        var voltageProtectionModuleData = ctx.VoltageProtectionModules.AsNoTracking()
            .FirstOrDefault(x => SizerDbFunctions.MatchOrderNumbersWithDot(orderNumber, x.OrderNumber) && SizerDbFunctions.MatchShortOptionsBasic(shortOptions, x.ShortOptions));
        return BuildVoltageSensingModuleData(voltageProtectionModuleData);
    }

    #endregion

    /// <summary>
    /// Distinct pairs are formed in memory, then grouped by series name. A name stored under
    /// several series ids yields one entry listing all of them.
    /// </summary>
    public List<SeriesInformation> GetDistinctMotorModuleSeriesInformation()
    {
        using var ctx = _dbContextProvider.GetDbContext();
        return ctx.MotorModuleProducts.AsNoTracking().Select(x => new
        {
            x.SeriesName,
            x.SeriesId
        })
        .AsEnumerable()
        .Distinct()
        .GroupBy(x => x.SeriesName, x => x.SeriesId, (series, id) => new SeriesInformation(series, id.ToList()))
        .ToList();
    }

    /// <summary>
    /// Reads the control method flag sets from the database, expands each into its control modes in
    /// memory, and returns them distinct and sorted. No rows give an empty array.
    /// </summary>
    public IEnumerable<ControlMode> GetSupportedControlModes(string? orderNumber, string? shortOptions, int seriesId)
    {
        using var ctx = _dbContextProvider.GetDbContext();
        return ctx.PulseFrequencies.AsNoTracking()
            .Where(x => SizerDbFunctions.MatchOrderNumbersWithDot(orderNumber, x.OrderNumber) &&
                        SizerDbFunctions.MatchShortOptionsBasic(shortOptions, x.ShortOptions) &&
                        x.SeriesId == seriesId)
            .Select(x => x.ControlMethod)
            .ToArray()
            .SelectMany(x => x.ToSizerControlMode())
            .Distinct()
            .OrderBy(x => x)
            .ToArray();
    }

    /// <summary>
    /// Used both when building product data and for the single/double configuration filter. It
    /// passes 7 and '2' to the order number character check.
    /// </summary>
    private bool IsOrderNumberForDoubleMotorModule(string? orderNumber)
    {
        return OrderNumberOperations.CheckCharInOrderNumber(orderNumber, 7, '2');
    }

    #region Private Methods

    /// <summary>
    /// Copies the reactor row into the domain object; nullable dimensions stay null.
    /// </summary>
    private MotorReactorData? BuildMotorReactorData(MotorReactorDb? motorReactorDb)
    {
        if (motorReactorDb is null)
        {
            return null;
        }

        return new MotorReactorData
        {
            OrderNumber = motorReactorDb.OrderNumber,
            ShortOptions = motorReactorDb.ShortOptions,
            SeriesName = motorReactorDb.SeriesName,
            RatedCurrent = (SZDouble)motorReactorDb.RatedCurrent,
            Width = (SZDouble?)motorReactorDb.Width,
            Height = (SZDouble?)motorReactorDb.Height,
            Depth = (SZDouble?)motorReactorDb.Depth
        };
    }

    /// <summary>
    /// Same pattern for voltage protection modules, mapping the product description to Description.
    /// </summary>
    private VoltageProtectionModuleData? BuildVoltageSensingModuleData(VoltageProtectionModuleDb? voltageProtectionModuleDb)
    {
        if (voltageProtectionModuleDb is null)
        {
            return null;
        }

        return new VoltageProtectionModuleData
        {
            OrderNumber = voltageProtectionModuleDb.OrderNumber,
            ShortOptions = voltageProtectionModuleDb.ShortOptions,
            SeriesName = voltageProtectionModuleDb.SeriesName,
            Name = voltageProtectionModuleDb.Name,
            Description = voltageProtectionModuleDb.ProductDescription,
            RatedCurrent = (SZDouble)voltageProtectionModuleDb.RatedCurrent,
            Width = (SZDouble?)voltageProtectionModuleDb.Width,
            Height = (SZDouble?)voltageProtectionModuleDb.Height,
            Depth = (SZDouble?)voltageProtectionModuleDb.Depth
        };
    }

    /// <summary>
    /// Uses the caller's context, so the caller owns its lifetime; returns the first limitation row
    /// matched by the dot matcher, or null.
    /// </summary>
    private MotorModuleLimitationDb? GetMotorModuleLimitationsDbRecord(SizerContext context, string? orderNumber)
    {
        return context.MotorModuleLimitations.AsNoTracking()
            .Where(x => SizerDbFunctions.MatchOrderNumbersWithDot(orderNumber, x.OrderNumber))
            .FirstOrDefault();
    }

    #endregion

    /// <summary>
    /// An empty list results when no limitation row exists or its non-supported module value is
    /// null.
    /// </summary>
    public IEnumerable<FunctionModule> GetNonSupportedFunctionModules(string? orderNumber)
    {
        using var ctx = _dbContextProvider.GetDbContext();
        var motorModuleDb = GetMotorModuleLimitationsDbRecord(ctx, orderNumber);
        return motorModuleDb is { NonSupportedFunctionModule: { } } ? motorModuleDb.NonSupportedFunctionModule.Value.ToSizerFunctionModule() :
            new List<FunctionModule>();
    }


    /// <summary>
    /// Converts every derating row for the IGBT type; no rows give an empty list.
    /// </summary>
    public IReadOnlyList<LowOutputFrequencyDeratingData> GetLowOutputFrequencyDeratingByIgbtType(int igbtType)
    {
        using var ctx = _dbContextProvider.GetDbContext();
        var dbResults = ctx.LowOutputFrequencyDerating.AsNoTracking()
            .Where(x => x.IgbtType == igbtType).ToList();
        var curves = new List<LowOutputFrequencyDeratingData>();

        foreach (var db in dbResults)
        {
            curves.Add(db.ToSizerObject());
        }

        return curves;
    }

    /// <summary>
    /// Takes the first curve set stored for the IGBT type and converts it.
    /// </summary>
    public IgbtDeratingCurves GetIgbtDeratingCurvesByType(int igbtType)
    {
        using var ctx = _dbContextProvider.GetDbContext();
        return ctx.IgbtDeratingCurves.AsNoTracking()
            .FirstOrDefault(x => x.IgbtType == igbtType)!.ToSizerObject();
    }

    /// <summary>
    /// The result comes from the encrypted context's power stack query and is null when that query
    /// returns nothing.
    /// </summary>
    public PowerStackData? GetPowerStackData(string? orderNumber, string? shortOptions, int seriesId, MotorTechnology motorTechnology, double supplyVoltage)
    {
        using var ctxSizer = _dbContextProvider.GetDbContext();
        using var ctxDtbe = _dbEncryptedContextProvider.GetDbContext();
        var result = ctxDtbe.GetPowerStackData(orderNumber, shortOptions, seriesId, motorTechnology, supplyVoltage);
        return result?.ToSizerObject();
    }

    /// <summary>
    /// False for a null or empty list. Otherwise it runs one database check per order number and
    /// stops at the first with a capacitor combination row. Each row's device order number is
    /// passed to the matcher as the first argument.
    /// </summary>
    public bool HasCapacitorModuleMatch(IEnumerable<string>? orderNumbers)
    {
        if (orderNumbers is null || !orderNumbers.Any())
        {
            return false;
        }

        using var context = _dbContextProvider.GetDbContext();
        return orderNumbers.Any(orderNumber =>
             context.CapacitorModuleMMCombi.AsNoTracking()
                 .Any(x => SizerDbFunctions.MatchOrderNumbersWithQuestionMark(x.DeviceOrderNumber, orderNumber)));
    }
}
