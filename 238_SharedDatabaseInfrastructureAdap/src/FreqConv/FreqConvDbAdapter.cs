/*
 * Reads frequency converter catalog rows, braking modules and resistors, pulse-frequency tables,
 * cable-length limits and derating data through Entity Framework Core, and maps them into domain
 * objects. Each public method that queries opens its own context from the injected provider,
 * builds a no-tracking query (usually matching order number, short options and series id through
 * the shared database match functions), and disposes the context before returning. Converter rows
 * pass through BuildFreqConvProductData, which also turns rows of series that the injected series
 * filter reports as unavailable into null. Portfolio and product-filter narrowing is delegated to
 * query extension methods that are chained in a fixed order. Only GetPowerStackData reads from the
 * second, encrypted context provider.
 */
using System.Linq.Expressions;
using Microsoft.EntityFrameworkCore;
using Siemens.Sizer.Significance;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Curves.DataClasses;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.ProductFilter;
using Shared.Common.Infrastructure.Commons;
using Shared.Converter.DomainModel.Common;
using Shared.Converter.DomainModel.Common.Enums;
using Shared.Converter.DomainModel.Common.ProductData;
using Shared.Converter.DomainModel.FrequencyConverter;
using Shared.Converter.DomainModel.FrequencyConverter.ProductData;
using Shared.Converter.DomainServices.Interfaces.Database;
using Shared.Database.Infrastructure.Adapters.Common;
using Shared.Database.Infrastructure.Compare;
using Shared.Database.Infrastructure.DbContext;
using Shared.Database.Infrastructure.Entities.Common;
using Shared.Database.Infrastructure.Entities.FrequencyConverter;
using Shared.Database.Infrastructure.Enums;
using OrderNumberOperations = Shared.Database.Infrastructure.Compare.OrderNumberOperations;

namespace Shared.Database.Infrastructure.Adapters.FreqConv;

/// <summary>
/// Holds no state besides the three injected dependencies, so no data is carried from one call to
/// the next and every lookup starts from a fresh context.
/// </summary>
public class FreqConvDbAdapter : IDBAdapterForFreqConv
{
    #region private Fields

    /// <summary>
    /// A new context is taken from this provider in each method and released by a using
    /// declaration, so no tracked entity outlives the call that loaded it.
    /// </summary>
    private readonly IDbContextProvider<SizerContext> _dbContextProvider;
    /// <summary>
    /// Source of the encrypted context; only the power stack lookup opens a context from it.
    /// </summary>
    private readonly IDbContextProvider<SizerDtbeContext> _dbEncryptedContextProvider;
    /// <summary>
    /// Decides per series id whether a product may be returned; it is applied after querying, in
    /// memory, so rejected rows are skipped in lists or turned into null results.
    /// </summary>
    private readonly IProductSeriesFeatureFilter _seriesFilter;

    #endregion

    #region Constructor/Destructor

    /// <summary>
    /// Dependencies are stored without null checks; a null provider only fails, with a
    /// NullReferenceException, when a method first asks it for a context.
    /// </summary>
    public FreqConvDbAdapter(
        IDbContextProvider<SizerContext> dbContextProvider,
        IDbContextProvider<SizerDtbeContext> dbEncryptedContextProvider,
        IProductSeriesFeatureFilter seriesFilter)
    {
        _dbContextProvider = dbContextProvider;
        _dbEncryptedContextProvider = dbEncryptedContextProvider;
        _seriesFilter = seriesFilter;
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// A null id returns null without opening a context; a missing row or an unavailable series
    /// also ends as null, through BuildFreqConvProductData.
    /// </summary>
    public FreqConvProductData? GetFrequencyConverterByID(BaseProductDataId id)
    {
        if (id == null)
        {
            return null;
        }

        using var dbContext = _dbContextProvider.GetDbContext();

        // Only General is included explicitly; the builder reads General.SeriesId first and
        // tolerates the other navigations (environment, electrical, derating, portfolio) arriving
        // as null, leaving those parts of the result null.
        var dbObject = dbContext.FreqConvProducts.AsNoTracking()
                                .Include(freqConvProductDb => freqConvProductDb.General)
                                .FirstOrDefault(x => x.DataId.Equals(id.DataIdBaseType));

        return BuildFreqConvProductData(dbObject);
    }

    /// <summary>
    /// Returns the first converter whose stored order number matches the pattern; no ordering is
    /// applied, so with several matches the database decides which row comes first.
    /// </summary>
    public FreqConvProductData? GetConverter(string orderNumber)
    {
        using var dbContext = _dbContextProvider.GetDbContext();

        var dbObject = dbContext.FreqConvProducts.AsNoTracking()
                                .Where(x => SizerDbFunctions.MatchOrderNumbersWithQuestionMark(orderNumber, x.General.OrderNumber))
                                .Include(freqConvProductDb => freqConvProductDb.General)
                                .FirstOrDefault();
        return BuildFreqConvProductData(dbObject);
    }

    /// <summary>
    /// Same pattern match as the single-argument overload, restricted to one series id before the
    /// first row is taken.
    /// </summary>
    public FreqConvProductData? GetConverter(string orderNumber, int seriesId)
    {
        using var dbContext = _dbContextProvider.GetDbContext();

        var dbObject = dbContext.FreqConvProducts.AsNoTracking()
                                .Where(x => SizerDbFunctions.MatchOrderNumbersWithQuestionMark(orderNumber, x.General.OrderNumber))
                                .Where(x => x.General.SeriesId == seriesId)
                                .Include(freqConvProductDb => freqConvProductDb.General)
                                .FirstOrDefault();
        return BuildFreqConvProductData(dbObject);
    }


    /// <summary>
    /// The supply system enum is turned into a phase count and a voltage; a row matches when its
    /// mains phases are equal and the voltage lies inside its line voltage limits, both ends
    /// inclusive.
    /// </summary>
    public FreqConvProductData? GetConverter(string orderNumber, StandardSupplySystem standardSupplySystem)
    {
        using var dbContext = _dbContextProvider.GetDbContext();

        // Only composed here; nothing runs against the database until FirstOrDefault below.
        var divConvs = dbContext.FreqConvProducts.AsNoTracking()
                                .Where(x => SizerDbFunctions.MatchOrderNumbersWithQuestionMark(orderNumber, x.General.OrderNumber));

        var phases = standardSupplySystem.GetPhasesFromStandardSupplySystemEnum();
        var voltage = standardSupplySystem.GetVoltageFromStandardSupplySystemEnum();

        // Example: a derived voltage of 400 matches a row with limits 380 and 480 but not one with
        // limits 500 and 690, even if the phases agree.
        var dbObject = divConvs.Where(x => phases == x.EnvConstraint.MainsPhases)
                               .Where(x=> voltage >= x.EnvConstraint.MinLineVoltage && voltage <= x.EnvConstraint.MaxLineVoltage)
                               .Include(freqConvProductDb => freqConvProductDb.General)
                               .FirstOrDefault();

        return BuildFreqConvProductData(dbObject);
    }

    /// <summary>
    /// Returns the smallest CableLengthMax over all permissible cable length rows that satisfy
    /// every criterion built below, or null when no row satisfies them.
    /// </summary>
    public int? GetCableLengthMax(string orderNumber, string shortOptions, int lineVoltage, InternalFilterTypes internalFilter,
        ExternalFilterTypes externalFilter, IList<OutputOptions> options, bool isShielded)
    {
        using var dbContext = _dbContextProvider.GetDbContext();

        // Starts from an always-true expression so that each And adds one more required condition
        // to a single predicate that EF Core can translate.
        Expression<Func<PermissibleCableLengthDb, bool>> queryPredicate = PredicateBuilder.True<PermissibleCableLengthDb>();

        // Here the stored ArtNum is passed first and the caller's order number second, and an
        // empty string is passed as the third argument of the short option match.
        queryPredicate = queryPredicate.And(x => SizerDbFunctions.MatchOrderNumbersWithQuestionMark(x.ArtNum, orderNumber))
                                       .And(x => SizerDbFunctions.MatchShortOptionsExtended(shortOptions, x.ArtNumAdd, string.Empty));

        // Each group starts from an always-false expression so it holds only when one of its Or
        // terms holds; a null voltage limit counts as no limit. Example with lineVoltage 400: a
        // row with minimum 380 and no maximum passes, a row with maximum 240 fails. The last group
        // has one term, so it reduces to ShieldedCable equal to isShielded.
        queryPredicate = queryPredicate.And(PredicateBuilder.False<PermissibleCableLengthDb>()
                                                            .Or(x => x.LineVoltageMax == null)
                                                            .Or(x => x.LineVoltageMax >= lineVoltage))
                                       .And(PredicateBuilder.False<PermissibleCableLengthDb>()
                                                            .Or(x => x.LineVoltageMin == null)
                                                            .Or(x => x.LineVoltageMin <= lineVoltage))
                                       .And(PredicateBuilder.Or(PredicateBuilder.False<PermissibleCableLengthDb>(), x => x.ShieldedCable == isShielded));

        // NoInternalFilter selects rows whose InternalFilter column is null; any other value
        // selects rows storing that enum's integer value.
        if (internalFilter != InternalFilterTypes.NoInternalFilter)
        {
            queryPredicate = queryPredicate.And(x => x.InternalFilter == (int)internalFilter);
        }
        else
        {
            queryPredicate = queryPredicate.And(x => x.InternalFilter == null);
        }

        // Same rule for the external filter: NoExternalFilter means a null column, otherwise the
        // integer value must be equal.
        if (externalFilter != ExternalFilterTypes.NoExternalFilter)
        {
            queryPredicate = queryPredicate.And(x => x.ExternalFilter == (int)externalFilter);
        }
        else
        {
            queryPredicate = queryPredicate.And(x => x.ExternalFilter == null);
        }

        // Collects the accepted output option conditions; it starts false, so when neither branch
        // below adds a term (for example an empty options list) no row matches and the method
        // returns null.
        var any4Convert = PredicateBuilder.False<PermissibleCableLengthDb>();

        // As soon as one real option is present, the whole list is converted to database values
        // and a row matches when its non-null OutPutOptionsDb is among them.
        if (options.Any(x => x != OutputOptions.NotRelevant))
        {
            var optionsDb = options.Select(x => x.ToDbEnum()).ToList();

            any4Convert = any4Convert.Or(x => x.OutPutOptionsDb != null && optionsDb.Contains(x.OutPutOptionsDb.Value));
        }

        // NotRelevant additionally accepts rows with no output option, so a list holding
        // NotRelevant and one real option accepts both the null rows and the rows with that
        // option.
        if (options.Contains(OutputOptions.NotRelevant))
        {
            any4Convert = any4Convert.Or(x => x.OutPutOptionsDb == null);
        }

        queryPredicate = queryPredicate.And(any4Convert);

        var givenCables = dbContext.PermissibleCableLength.AsNoTracking()
                                   .Where(queryPredicate);

        // Any and Min run as two separate database queries on the same predicate; checking Any
        // first keeps Min from running on an empty set and turns that case into null.
        return !givenCables.Any() ? null : givenCables.Min(x => x.CableLengthMax);
    }

    /// <summary>
    /// Gets the frequency converter by identifier.
    /// </summary>
    /// <param name="productId">The catalog number.</param>
    /// <returns>The catalog data of the frequency converter.</returns>
    public FreqConvProductData? GetConverter(FreqConvProductId productId)
    {
        // A null id returns null before any context is opened.
        if (productId == null)
        {
            return null;
        }

        using var dbContext = _dbContextProvider.GetDbContext();

        // Every part of the id must match: order number pattern, series, exact short options,
        // cooling method converted to its database value, IP protection, mains phases, reference
        // voltage within the double tolerance, and mains frequency. ReferenceVoltage must have a
        // value; reading Value on an empty nullable throws InvalidOperationException when the
        // query is evaluated.
        var dbObject = dbContext.FreqConvProducts.AsNoTracking()
                                .Where(x => SizerDbFunctions.MatchOrderNumbersWithQuestionMark(productId.OrderNumber, x.General.OrderNumber))
                                .Where(x => x.General.SeriesId == productId.SeriesId)
                                .Where(x => SizerDbFunctions.MatchShortOptionsExactly(productId.ShortOptions, x.General.ShortOptions))
                                .Where(x => x.General.CoolingMethod == productId.CoolingMethod.ToDbEnum())
                                .Where(x => x.General.IpProtection == productId.IpProtection)
                                .Where(x => x.EnvConstraint.MainsPhases == productId.MainPhases)
                                .Where(x => SizerDbFunctions.IsDoubleEqual(x.Electrical.ReferenceVoltage, productId.ReferenceVoltage!.Value))
                                .Where(x => x.Electrical.MainsFrequency == productId.MainsFrequency)
                                .Include(freqConvProductDb => freqConvProductDb.General)
                                .FirstOrDefault();

        return BuildFreqConvProductData(dbObject);
    }
    /// <summary>
    /// The settings are cast to FreqConvPortfolioSelectionSettings, so any other settings subtype
    /// throws InvalidCastException; ignoreProductSeries is false here, unlike in
    /// GetRelevantConverters.
    /// </summary>
    public FreqConvProductData? GetConverter(int seriesId, BasePortfolioSelectionSettings portfolioSelectionSettings)
    {
        using var dbContext = _dbContextProvider.GetDbContext();

        var baseConverterQuery = dbContext.FreqConvProducts.AsNoTracking();

        var queryWithEnumPortfolio = baseConverterQuery.QueryPortfolioSelectionSettingsBasic((FreqConvPortfolioSelectionSettings)portfolioSelectionSettings, ignoreProductSeries: false, includeMotorIntegrated: false).QueryPortfolioSelectionSettingsEnum((FreqConvPortfolioSelectionSettings)portfolioSelectionSettings);

        // Returns the first row of the requested series among those the basic and enum portfolio
        // filters keep, mapped through the same builder, which may still return null for an
        // unavailable series.
        var converterDb = queryWithEnumPortfolio.Where(x => x.General.SeriesId == seriesId)
                                                .FirstOrDefault();

        return BuildFreqConvProductData(converterDb);
    }

    /// <summary>
    /// Returns all converters that pass the reluctance technology, product filter and portfolio
    /// filters and whose series is available; without any selected series an empty list is returned
    /// and nothing is queried.
    /// </summary>
    public List<FreqConvProductData> GetRelevantConverters(ProductFilterSettings? productFilterSettings, BasePortfolioSelectionSettings portfolioSelectionSettings, bool isReluctance)
    {
        var converters = new List<FreqConvProductData>();

        // The lifted comparison is false when the settings or their Series list is null, so null
        // settings, a null list and an empty list all take this early exit.
        if (!(portfolioSelectionSettings?.Series?.Count > 0))
        {
            return converters;
        }

        using var dbContext = _dbContextProvider.GetDbContext();

        var baseConverterQuery = dbContext.FreqConvProducts.AsNoTracking();

        // The filters are chained in a fixed order: motor technology, product filter settings,
        // basic portfolio, then enum portfolio; the whole result is loaded by ToList before the
        // series check.
        var queryWithMotorTechReluctance = baseConverterQuery.QueryMotorTechnologyReluctance(isReluctance);

        var queryWithProductFilter = queryWithMotorTechReluctance.QueryProductFilterSettings(productFilterSettings, isReluctance);

        // ignoreProductSeries is true here, while the single-converter and series-information
        // queries pass false.
        var queryWithBasicPortfolio = queryWithProductFilter.QueryPortfolioSelectionSettingsBasic((FreqConvPortfolioSelectionSettings)portfolioSelectionSettings,ignoreProductSeries: true, includeMotorIntegrated: false);

        var queryWithEnumPortfolio = queryWithBasicPortfolio.QueryPortfolioSelectionSettingsEnum((FreqConvPortfolioSelectionSettings)portfolioSelectionSettings);

        var convertersDb = queryWithEnumPortfolio.ToList();

        foreach (var convDb in convertersDb)
        {
            // Skipping unavailable series here means the builder's identical check never returns
            // null for these rows, so the returned list holds no null entries.
            if (!_seriesFilter.IsAvailable(convDb.General.SeriesId))
            {
                continue;
            }

            var convData = BuildFreqConvProductData(convDb);
            converters.Add(convData);
        }

        return converters;
    }

    /// <summary>
    /// Returns the distinct series id and name pairs of converters kept by the portfolio filters,
    /// restricted to available series; without a selected series an empty list is returned.
    /// </summary>
    public List<ConverterSeriesInfo> GetRelevantConvertersSeriesInformation(BasePortfolioSelectionSettings? portfolioSelectionSettings)
    {
        var conversions = new List<ConverterSeriesInfo>();

        if (!(portfolioSelectionSettings?.Series?.Count > 0))
        {
            return conversions;
        }

        using var dbContext = _dbContextProvider.GetDbContext();

        var baseConverterQuery = dbContext.FreqConvProducts.AsNoTracking();

        // Compares the integer values of the stored and the domain construction enums, so the
        // query depends on both enums giving VariablePole the same numeric value.
        var queryWithExcludeReluctanceSystem = baseConverterQuery.Where(x => (int)x.General.TypeOfConstruction != (int)TypeOfConstruction.VariablePole);

        // No product filter settings and no reluctance flag are applied in this query, only the
        // exclusion above and the portfolio filters.
        var queryWithProductFilter = queryWithExcludeReluctanceSystem.QueryProductFilterSettings(null, false);

        var queryWithBasicPortfolio = queryWithProductFilter.QueryPortfolioSelectionSettingsBasic((FreqConvPortfolioSelectionSettings)portfolioSelectionSettings, ignoreProductSeries: false, includeMotorIntegrated: false);

        var queryWithEnumPortfolio = queryWithBasicPortfolio.QueryPortfolioSelectionSettingsEnum((FreqConvPortfolioSelectionSettings)portfolioSelectionSettings);

        // Distinct leaves each series id and name pair once, however many converters share it.
        conversions = queryWithEnumPortfolio.Select(x =>
                                      new ConverterSeriesInfo(x.General.SeriesId, x.General.Series))
                                  .Distinct()
                                  .ToList();

        // The availability check runs in memory on the distinct pairs, after the database query
        // has completed.
        return conversions.Where(x => _seriesFilter.IsAvailable(x.SeriesId)).ToList();
    }

    /// <summary>
    /// A null or empty pattern returns an empty list without opening a context.
    /// </summary>
    public List<FreqConvProductData> GetFrequencyConvertersWithMatchingOrderNumber(string matchOrderNumber)
    {
        var freqConvProductDatas = new List<FreqConvProductData>();

        if (string.IsNullOrEmpty(matchOrderNumber))
        {
            return freqConvProductDatas;
        }

        using var dbContext = _dbContextProvider.GetDbContext();

        var dbObjects = dbContext.FreqConvProducts.AsNoTracking()
                                 .Where(x => SizerDbFunctions.MatchOrderNumbersWithQuestionMark(matchOrderNumber, x.General.OrderNumber))
                                 .Include(freqConvProductDb => freqConvProductDb.General)
                                 .ToList();

        // Rows of unavailable series are skipped before mapping, so the builder's own check never
        // adds null to the list.
        foreach (var presentObject in dbObjects)
        {
            if (!_seriesFilter.IsAvailable(presentObject.General.SeriesId))
            {
                continue;
            }

            var freqConvProductData = BuildFreqConvProductData(presentObject);

            freqConvProductDatas.Add(freqConvProductData);
        }

        return freqConvProductDatas;
    }

    public List<AuxCurrentConsumption> GetAuxCurrentConsumptionsForFreqConv(string orderNumber, string shortOptions)
    {
        // Only null is rejected; empty strings are still passed on to the shared consumption
        // query.
        if (orderNumber is null || shortOptions is null)
        {
            return new List<AuxCurrentConsumption>();
        }

        using var dbContext = _dbContextProvider.GetDbContext();

        var result = CommonQueries.GetAuxCurrentConsumptions(dbContext.FreqConvAuxCurrentConsumptions.AsNoTracking(), orderNumber, shortOptions);

        return result;
    }

    /// <summary>
    /// Reports for each order number and short options pair whether any auxiliary current
    /// consumption row of type "24V" exists; a null or empty set gives an empty dictionary.
    /// </summary>
    public IDictionary<(string orderNumber, string shortOptions), bool> GetIntrinsicCurrentConsumptionInfo4FcProducts(HashSet<(string orderNumber, string shortOptions)>? products)
    {
        if (products is null)
        {
            return new Dictionary<(string OrderNumber, string ShortOptions), bool>();
        }

        if (products.Count == 0)
        {
            return new Dictionary<(string OrderNumber, string ShortOptions), bool>();
        }

        // Capacity is set to the product count; keys come from a HashSet, so they are unique and
        // Add never meets a duplicate key.
        var result = new Dictionary<(string OrderNumber, string ShortOptions), bool>(products.Count);

        using var dbContext = _dbContextProvider.GetDbContext();

        var baseQuery = dbContext.FreqConvAuxCurrentConsumptions.AsNoTracking();

        // Runs one consumption query per product on the same context, so the number of database
        // round trips equals the set size.
        foreach (var product in products)
        {
            var auxCurrentConsumptions = CommonQueries.GetAuxCurrentConsumptions(baseQuery, product.orderNumber, product.shortOptions);
            // Example: a product whose rows have the types "24V" and one other type maps to true;
            // a product with no rows maps to false.
            result.Add(product, auxCurrentConsumptions.Any(x => x.Type == "24V"));
        }

        return result;
    }

    /// <summary>
    /// Picks a pulse-frequency row for the device at exactly the given pulse frequency that fits
    /// the requested control mode, and returns that row's control mode and pulse frequency together
    /// with the highest output frequency reachable in that mode.
    /// </summary>
    public PulseFrequencyCatalogData? GetPulseFrequencyDataWithMaximumPossibleOutputFrequency(string orderNumber, string shortOptions, SZDouble pulseFrequency, int seriesId, ControlMode? controlMode)
    {
        // An empty order number returns null; shortOptions is not checked and goes straight into
        // the short option match.
        if (string.IsNullOrEmpty(orderNumber))
        {
            return null;
        }

        using var dbContext = _dbContextProvider.GetDbContext();

        // The query is composed here and executed by each ToList below, so the same rows are read
        // from the database twice.
        var freqConvPulseFrequencies = dbContext.PulseFrequencies.AsNoTracking()
                                                .Where(x => SizerDbFunctions.MatchOrderNumbersWithDot(orderNumber, x.OrderNumber) &&
                                                            SizerDbFunctions.MatchShortOptionsBasic(shortOptions, x.ShortOptions) &&
                                                            x.SeriesId == seriesId &&
                                                            SizerDbFunctions.IsDoubleEqual(x.PulseFrequency, pulseFrequency.Value));

        // The rows are handed over in the order the database returns them, and the first
        // compatible one is taken.
        var foundPulseFrequencyDb = GetPulseFrequencyDbWithBestOutputFrequency(freqConvPulseFrequencies.ToList(), controlMode.ToDbEnum());

        // Null means no row exists at this pulse frequency or none is compatible with the
        // requested control mode.
        if (foundPulseFrequencyDb is null)
        {
            return null;
        }

        // The stored control method flags are expanded into a sequence of control modes and the
        // last one is taken; an empty sequence gives the enum's default value.
        var foundControlMode = foundPulseFrequencyDb.ControlMethod
                                                    .ToSizerControlMode()
                                                    .LastOrDefault();

        // The highest output frequency among rows compatible with the mode, or among all rows when
        // none is compatible, as GetMaxOutputFrequency decides.
        SZDouble maxOutputFrequency = (SZDouble)(GetMaxOutputFrequency(freqConvPulseFrequencies.ToList(), controlMode.ToDbEnum()));

        return new PulseFrequencyCatalogData(foundControlMode, (SZDouble)foundPulseFrequencyDb.PulseFrequency, maxOutputFrequency);
    }

    /// <summary>
    /// Returns the control modes the device supports in some pulse-frequency row but cannot use up
    /// to maxOutputFrequency in any row; an empty order number gives an empty list.
    /// </summary>
    public IEnumerable<TechnologySpeedControlMode> GetNotSupportedControlModes(string orderNumber, string shortOptions, int seriesId, double maxOutputFrequency,
        MotorSolution motorSolution)
    {
        if (string.IsNullOrEmpty(orderNumber))
        {
            return new List<TechnologySpeedControlMode>();
        }

        using var dbContext = _dbContextProvider.GetDbContext();

        var controlModes = new List<TechnologySpeedControlMode>();

        // All rows of the device in this series, regardless of their output frequency.
        var freqConvPulseFrequencies = dbContext.PulseFrequencies.AsNoTracking()
                                                .Where(x => SizerDbFunctions.MatchOrderNumbersWithDot(orderNumber, x.OrderNumber) &&
                                                            SizerDbFunctions.MatchShortOptionsBasic(shortOptions, x.ShortOptions) &&
                                                            x.SeriesId == seriesId);

        // The distinct stored control method values, used below to tell whether the device offers
        // a mode at all.
        var controlMethods = freqConvPulseFrequencies.Select(x => x.ControlMethod).Distinct();

        // Rows whose maximum output frequency reaches the requested value, equal within tolerance
        // or greater.
        var pulseFrequenciesForOutputFrequency = freqConvPulseFrequencies.Where(x => SizerDbFunctions.IsDoubleEqual(x.MaxOutputFrequency, maxOutputFrequency) ||
                                                                                     SizerDbFunctions.IsDoubleGreater(x.MaxOutputFrequency, maxOutputFrequency));

        // Rows usable for frequency control, recognised by the FrequencyControlled flag.
        var pulseFrequenciesForU_fControl = pulseFrequenciesForOutputFrequency.Where(x => x.ControlMethod.HasFlag(ControlMethodDb.FrequencyControlled));

        // Rows usable for sensorless speed control; either sensorless flag counts.
        var pulseFrequenciesForI_fControl = pulseFrequenciesForOutputFrequency.Where(x => x.ControlMethod.HasFlag(ControlMethodDb.SpeedControlledSensorless) ||
                                                                                          x.ControlMethod.HasFlag(ControlMethodDb.SpeedControlledSensorless_FW64));

        // By default the encoder group holds only rows with the plain vector flag.
        var pulseFrequenciesForVectorControl = pulseFrequenciesForOutputFrequency.Where(x => x.ControlMethod.HasFlag(ControlMethodDb.SpeedControlledWithEncoderVector));

        // For the Rm, Servo and ExtraLowVoltageBrushless motor solutions the encoder group keeps
        // the plain vector flag only; for every other solution it is widened just below to the
        // servo and FW64 vector flags as well.
        var vectorControlOnlyMotorSelected = (motorSolution == MotorSolution.Rm) ||
            (motorSolution == MotorSolution.Servo) ||
            (motorSolution == MotorSolution.ExtraLowVoltageBrushless);

        if (!vectorControlOnlyMotorSelected)
        {
            pulseFrequenciesForVectorControl = pulseFrequenciesForOutputFrequency.Where(x => x.ControlMethod.HasFlag(ControlMethodDb.SpeedControlledWithEncoderServo) ||
                                                                                             x.ControlMethod.HasFlag(ControlMethodDb.SpeedControlledWithEncoderVector_FW64) ||
                                                                                             x.ControlMethod.HasFlag(ControlMethodDb.SpeedControlledWithEncoderVector));
        }

        // A mode is reported only when no row reaches the frequency and the device supports the
        // mode. Contains compares whole stored values, so a row whose value combines several flags
        // counts as support only if it equals the named flag. Example: frequency-controlled rows
        // with maxima of 100 and 150 and a request of 200 leave the group empty, so
        // FrequencyControlled is added.
        if (!pulseFrequenciesForU_fControl.Any())
        {
            if (controlMethods.Contains(ControlMethodDb.FrequencyControlled))
            {
                controlModes.Add(TechnologySpeedControlMode.FrequencyControlled);
            }
        }

        // Sensorless control is reported when no row reaches the frequency and either sensorless
        // value is stored for the device.
        if (!pulseFrequenciesForI_fControl.Any())
        {
            if (controlMethods.Contains(ControlMethodDb.SpeedControlledSensorless) ||
                controlMethods.Contains(ControlMethodDb.SpeedControlledSensorless_FW64))
            {
                controlModes.Add(TechnologySpeedControlMode.SensorlessSpeedControl);
            }
        }

        // For other motor solutions, support is shown by any of the three encoder values, matching
        // the widened group.
        if (!pulseFrequenciesForVectorControl.Any() && 
            !vectorControlOnlyMotorSelected)
        {
            if (controlMethods.Contains(ControlMethodDb.SpeedControlledWithEncoderServo) ||
                controlMethods.Contains(ControlMethodDb.SpeedControlledWithEncoderVector_FW64) ||
                controlMethods.Contains(ControlMethodDb.SpeedControlledWithEncoderVector))
            {
                controlModes.Add(TechnologySpeedControlMode.SpeedControlWithEncoder);
            }
        }

        // For the three vector-only motor solutions, only the plain vector value counts as encoder
        // support, matching the narrow group.
        if (!pulseFrequenciesForVectorControl.Any() &&
            vectorControlOnlyMotorSelected)
        {
            if (controlMethods.Contains(ControlMethodDb.SpeedControlledWithEncoderVector))
            {
                controlModes.Add(TechnologySpeedControlMode.SpeedControlWithEncoder);
            }
        }

        // Empty when every supported mode reaches the requested frequency or the device has no
        // pulse-frequency rows.
        return controlModes;
    }

    /// <summary>
    /// A null or empty id returns null; otherwise the id must be exactly equal, and a missing row
    /// also gives null.
    /// </summary>
    public BrakingModuleData? GetBrakingModuleDataById(string id)
    {
        if (string.IsNullOrEmpty(id))
        {
            return null;
        }

        using var dbContext = _dbContextProvider.GetDbContext();

        var dbObject = dbContext.FreqConvBrakingModules.AsNoTracking()
                                .FirstOrDefault(x => x.Id == id);

        return BuildBrakingModuleData(dbObject);
    }

    /// <summary>
    /// Matches the order number by plain equality, without the pattern matching used for
    /// converters.
    /// </summary>
    public BrakingModuleData? GetBrakingModuleDataByOrderNumber(string orderNumber)
    {
        if (string.IsNullOrEmpty(orderNumber))
        {
            return null;
        }

        using var dbContext = _dbContextProvider.GetDbContext();

        var dbObject = dbContext.FreqConvBrakingModules.AsNoTracking()
                                .FirstOrDefault(x => x.OrderNumber == orderNumber);

        return BuildBrakingModuleData(dbObject);
    }

    /// <summary>
    /// Returns the braking modules compatible with the given line and motor modules whose voltage
    /// range contains lineVoltage; with a null lineVoltage neither comparison holds, so no module
    /// is returned.
    /// </summary>
    public IReadOnlyList<BrakingModuleData> GetBrakingModules(IEnumerable<string> lineModuleOrderNumbers, IEnumerable<string> motorModuleOrderNumbers, double? lineVoltage)
    {
        using var dbContext = _dbContextProvider.GetDbContext();

        // AsEnumerable moves the rest into memory, where DistinctBy keeps one module per Id when
        // it is reached through several combination rows.
        var brakingModules = QueryCompatibleBrakingModules(dbContext.FreqConvBrakingModuleCombinations.AsNoTracking(), lineModuleOrderNumbers, motorModuleOrderNumbers)
                            .Where(x => x.MinLineVoltage <= lineVoltage && x.MaxLineVoltage >= lineVoltage)
                            .AsEnumerable()
                            .DistinctBy(x => x.Id)
                            .Select(x => BuildBrakingModuleData(x));

        // ToArray runs the deferred query while the context is still open; returning the lazy
        // sequence would run it after the using declaration has disposed the context.
        return brakingModules.ToArray();
    }

    /// <summary>
    /// Turns combination rows into the braking modules they reference, selected by the device order
    /// numbers of the line and motor modules.
    /// </summary>
    private static IQueryable<BrakingModuleDb> QueryCompatibleBrakingModules(IQueryable<BrakingModuleCombinationDb> combinations,
                                                                                                                  IEnumerable<string> lineModuleOrderNumbers,
                                                                                                                  IEnumerable<string> motorModuleOrderNumbers)
    {
        // Each list is joined with '|' into one string for the list match function; an empty input
        // gives an empty string.
        var lineModuleList = string.Join('|', lineModuleOrderNumbers);
        var motorModuleList = string.Join('|', motorModuleOrderNumbers);

        // When both kinds of module are given, a braking module must appear in combinations with a
        // line module and also with a motor module.
        if (lineModuleList.Length > 0 && motorModuleList.Length > 0)
        {
            // Both line module and motor module are present -> find intersection
            var lineModules = combinations.Where(x => SizerDbFunctions.MatchOrderNumberListWithDot(lineModuleList, x.DeviceOrderNumber))
                                    .Select(x => x.BrakingModule);
            var motorModules = combinations.Where(x => SizerDbFunctions.MatchOrderNumberListWithDot(motorModuleList, x.DeviceOrderNumber))
                                     .Select(x => x.BrakingModule);
            // Find only braking modules that exist in both sets
            return lineModules.Intersect(motorModules);
        }

        // With only one list non-empty that list is used; when both are empty, the empty motor
        // list string is passed to the match function.
        var deviceList = lineModuleList.Length > 0 ? lineModuleList : motorModuleList;
        return combinations.Where(x => SizerDbFunctions.MatchOrderNumberListWithDot(deviceList, x.DeviceOrderNumber))
                           .Select(x => x.BrakingModule);
    }

    /// <summary>
    /// Returns the continuous-current pulse frequency factor curve of the first matching converter;
    /// null for an empty order number, no matching row, or a row without derating data.
    /// </summary>
    public CurveData2D? GetPulseFrequencyFactorContinuousCurrentCurve(string orderNumber, string shortOptions, int seriesId)
    {
        if (string.IsNullOrEmpty(orderNumber))
        {
            return null;
        }

        using var dbContext = _dbContextProvider.GetDbContext();

        var freqConvProduct = dbContext.FreqConvProducts.AsNoTracking()
                                       .FirstOrDefault(x => SizerDbFunctions.MatchOrderNumberListWithDot(orderNumber, x.General.OrderNumber)
                                           && SizerDbFunctions.MatchShortOptionsBasic(shortOptions, x.General.ShortOptions)
                                           && x.General.SeriesId == seriesId);

        // The null-conditional chain turns a missing product, derating record or curve into null
        // before conversion.
        var curveDb = freqConvProduct?.DeratingCurve?.PulseFrequencyFactorContinuousCurrent;

        return curveDb?.ToSizerCurve();
    }

    /// <summary>
    /// Returns the distinct whole-number pulse frequencies of the device in ascending order,
    /// optionally limited to one control mode and a minimum; an empty order number gives an empty
    /// sequence.
    /// </summary>
    public IEnumerable<int> GetPossiblePulseFrequenciesByControlMode(string orderNumber, string shortOptions, int seriesId, ControlMode? selectedControlMode, double? minimumPermissiblePulseFrequency)
    {
        if (string.IsNullOrEmpty(orderNumber))
        {
            return Enumerable.Empty<int>();
        }

        using var dbContext = _dbContextProvider.GetDbContext();

        // ToList loads all rows of the device first, so both optional filters below run in memory.
        IEnumerable<PulseFrequencyDb> pulseFrequencies = dbContext.PulseFrequencies.AsNoTracking()
                                                                  .Where(x => SizerDbFunctions.MatchOrderNumbersWithDot(orderNumber, x.OrderNumber) &&
                                                                              SizerDbFunctions.MatchShortOptionsBasic(shortOptions, x.ShortOptions) &&
                                                                              x.SeriesId == seriesId)
                                                                  .ToList();

        // Keeps rows whose stored flags, expanded into control modes, include the selected mode.
        if (selectedControlMode.HasValue)
        {
            pulseFrequencies = pulseFrequencies.Where(x => x.ControlMethod.ToSizerControlMode().Contains(selectedControlMode.Value));
        }

        // The minimum is inclusive and compared with the tolerance-aware double comparison.
        if (minimumPermissiblePulseFrequency.HasValue)
        {
            pulseFrequencies = pulseFrequencies.Where(x => Siemens.Sizer.Significance.Compare.Double.IsGreaterOrEqual(x.PulseFrequency, minimumPermissiblePulseFrequency.Value));
        }

        // Convert.ToInt32 rounds to the nearest integer with ties to even, so 2.5 becomes 2 and
        // 4.0 becomes 4; rows of 8, 4 and 4 give the list 4, 8.
        return pulseFrequencies.Select(x => Convert.ToInt32(x.PulseFrequency))
                               .Distinct()
                               .OrderBy(x => x)
                               .ToList();
    }

    /// <summary>
    /// Gets the converter portfolio by ProduckCatalogData identifier.
    /// </summary>
    /// <returns>The freqConvPortfolioData of based on the ProduckCatalogData identifier</returns>
    public ProductPortfolioData? GetFrequencyConverterPortfolioByID(FreqConvProductDataId? id)
    {
        // A null id returns null; only the portfolio part is projected, and no series availability
        // check is applied on this path.
        if (id == null)
        {
            return null;
        }

        using var dbContext = _dbContextProvider.GetDbContext();

        var divConvPortfolioDb = dbContext.FreqConvProducts.AsNoTracking()
                                          .Where(x => x.DataId.Equals(id.DataIdBaseType))
                                          .Select(x => x.Portfolio)
                                          .FirstOrDefault();

        return BuildProductPortfolioData(divConvPortfolioDb);
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// Maps a converter row to its domain object; a null row or an unavailable series gives null,
    /// and each optional part is left null when its navigation is missing.
    /// </summary>
    private FreqConvProductData? BuildFreqConvProductData(FreqConvProductDb? freqConvProductDb)
    {
        if (freqConvProductDb is null)
        {
            return null;
        }

        if (!_seriesFilter.IsAvailable(freqConvProductDb.General.SeriesId))
        {
            return null;
        }

        // The domain id wraps the row's DataId, so it can be used again with
        // GetFrequencyConverterByID and GetFrequencyConverterPortfolioByID.
        var id = new FreqConvProductDataId(freqConvProductDb.DataId);

        GeneralData? generalData = null;

        if (freqConvProductDb.General != null)
        {
            // Null strings become empty strings. CoolingMethod and Configuration are converted by
            // member name through ToString and a case-sensitive Enum.Parse, so every stored name
            // must exist in the domain enum or ArgumentException is thrown. A missing power
            // derating factor becomes 0 rather than null.
            generalData = new GeneralData(
                freqConvProductDb.General.OrderNumber ?? string.Empty,
                freqConvProductDb.General.ShortOptions ?? string.Empty,
                freqConvProductDb.General.Series ?? string.Empty,
                freqConvProductDb.General.SeriesId,
                freqConvProductDb.General.SeriesDescription ?? string.Empty,
                freqConvProductDb.General.TypeOfConstruction.ToSizerEnum(),
                freqConvProductDb.General.FrameSize ?? string.Empty,
                (CoolingMethod)Enum.Parse(typeof(CoolingMethod), freqConvProductDb.General.CoolingMethod.ToString()),
                (Configuration)Enum.Parse(typeof(Configuration), freqConvProductDb.General.Configuration.ToString()),
                freqConvProductDb.General.CompactDeviceWithConverter,
                (SZDouble)freqConvProductDb.General.PulseFrequencyFactorySetting,
                (SZDouble?)(freqConvProductDb.General.PowerDeratingFactor != null ? freqConvProductDb.General.PowerDeratingFactor.Value : 0),
                freqConvProductDb.General.IpProtection,
                freqConvProductDb.General.IgbtType,
                new ProductDimensions(freqConvProductDb.General.Width, freqConvProductDb.General.Height, freqConvProductDb.General.Depth)
            );
        }

        // Delegated to a helper that returns null when the row has no environmental constraints.
        var environmentalConstraints = BuildFreqConvEnvironmentalConstraints(freqConvProductDb.EnvConstraint);

        ElectricalData? electricalData = null;

        if (freqConvProductDb.Electrical != null)
        {
            // Non-nullable columns are cast straight to SZDouble and nullable ones to SZDouble?,
            // so missing optional values stay null.
            electricalData = new ElectricalData(
                (SZDouble)freqConvProductDb.Electrical.RatedCurrent,
                (SZDouble?)freqConvProductDb.Electrical.RatedCurrent4ReluctanceSystem,
                (SZDouble)freqConvProductDb.Electrical.MaxCurrent,
                (SZDouble?)freqConvProductDb.Electrical.MaxRegenerativeCurrent,
                (SZDouble?)freqConvProductDb.Electrical.LowOverloadCurrent,
                (SZDouble?)freqConvProductDb.Electrical.HighOverloadCurrent,
                (SZDouble)freqConvProductDb.Electrical.ReferenceVoltage,
                (SZDouble)freqConvProductDb.Electrical.OutputVoltageWithoutPulseEdgeModulation,
                (SZDouble?)freqConvProductDb.Electrical.OutputVoltageWithPulseEdgeModulation,
                (SZDouble)freqConvProductDb.Electrical.DcLinkVoltage,
                (SZDouble)freqConvProductDb.Electrical.MaxDcLinkVoltage,
                freqConvProductDb.Electrical.DcLinkControlled,
                (SZDouble)freqConvProductDb.Electrical.RatedPower,
                (SZDouble?)freqConvProductDb.Electrical.Efficiency,
                freqConvProductDb.Electrical.MainsFrequency,
                (SZDouble?)freqConvProductDb.Electrical.BrakingPowerMax,
                (SZDouble?)freqConvProductDb.Electrical.BrakingPowerRated,
                (SZDouble?)freqConvProductDb.Electrical.BrakingChopperCycleTime
            );
        }

        DeratingCurveData? deratingCurveData = null;

        if (freqConvProductDb.DeratingCurve != null)
        {
            // Each stored curve is converted individually; the second-to-last argument is left
            // null on purpose.
            deratingCurveData = new DeratingCurveData(
                freqConvProductDb.DeratingCurve.AmbientConditionFactorCurrent.ToSizerCurve(),
                freqConvProductDb.DeratingCurve.WaterCoolingFactorCurrent.ToSizerCurve(),
                freqConvProductDb.DeratingCurve.LineVoltageFactorCurrent.ToSizerCurve(),
                freqConvProductDb.DeratingCurve.PulseFrequencyFactorContinuousCurrent.ToSizerCurve(),
                freqConvProductDb.DeratingCurve.PulseFrequencyFactorMaxCurrent.ToSizerCurve(),
                freqConvProductDb.DeratingCurve.OutputFrequencyFactorCurrent.ToSizerCurve(),
                null, // IntakeTemperatureCurve is not used here
                freqConvProductDb.DeratingCurve.BrakingChopper.ToSizerCurve()
            );
        }

        ProductPortfolioData? productPortfolioData = null;

        if (freqConvProductDb.Portfolio != null)
        {
            // The same mapping as BuildProductPortfolioData; safety functions and certificates are
            // parsed by name ignoring case and stay null when not stored, and a missing reluctance
            // flag becomes its type's default.
            productPortfolioData = new ProductPortfolioData(
                freqConvProductDb.Portfolio.Fieldbus.ToSizerEnumList(),
                freqConvProductDb.Portfolio.Installation.ToSizerEnum(),
                freqConvProductDb.Portfolio.MotionControl.ToSizerEnumList(),
                freqConvProductDb.Portfolio.RegenerativeBrake.ToTechnologyRegenerativeBrake(),
                freqConvProductDb.Portfolio.ControlMethod.ToSizerControlMode(),
                freqConvProductDb.Portfolio.SafetyFunctions != null ? (SafetyFunctions)Enum.Parse(typeof(SafetyFunctions), freqConvProductDb.Portfolio.SafetyFunctions.ToString(), true) : null,
                freqConvProductDb.Portfolio.Certificates != null ? (ProductCertificates)Enum.Parse(typeof(ProductCertificates), freqConvProductDb.Portfolio.Certificates.ToString(), true) : null,
                freqConvProductDb.Portfolio.ReluctanceSystem.GetValueOrDefault()
            );
        }

        return new FreqConvProductData(id, generalData, environmentalConstraints, electricalData, deratingCurveData, productPortfolioData);
    }

    /// <summary>
    /// Returns null when no constraint row is present; otherwise every column is carried over, the
    /// coolant temperatures as nullable values.
    /// </summary>
    private EnvironmentalConstraints? BuildFreqConvEnvironmentalConstraints(FreqConvEnvironmentalConstraintsDb? environmentalConstraintsDb)
    {
        EnvironmentalConstraints? environmentalConstraints = null;

        if (environmentalConstraintsDb is not null)
        {
            environmentalConstraints = new EnvironmentalConstraints(
                (SZDouble)environmentalConstraintsDb.MaxAltitude,
                (SZDouble)environmentalConstraintsDb.MaxAmbientTemperature,
                (SZDouble?)environmentalConstraintsDb.MinCoolantTemperature,
                (SZDouble?)environmentalConstraintsDb.MaxCoolantTemperature,
                (SZDouble)environmentalConstraintsDb.MinLineVoltage,
                (SZDouble)environmentalConstraintsDb.MaxLineVoltage,
                environmentalConstraintsDb.MainsPhases,
                (SZDouble)environmentalConstraintsDb.ThermalTimeConstant);
        }

        return environmentalConstraints;
    }

    /// <summary>
    /// This function requires a sorted collection.
    /// </summary>
    private PulseFrequencyDb? GetPulseFrequencyDbWithBestOutputFrequency(IList<PulseFrequencyDb> inputs, ControlMethodDb controlMode = default)
    {
        if (inputs == null || inputs.Count == 0)
        {
            return null;
        }

        if (controlMode == default(ControlMethodDb))
        {
            return inputs.FirstOrDefault();
        }

        foreach (var input in inputs)
        {
            if (input.ControlMethod.HasFlag(controlMode) || controlMode.HasFlag(input.ControlMethod))
            {
                return input;
            }
        }

        return null;
    }

    /// <summary>
    /// Uses the same compatibility test as the row picker. Example: rows for mode A at 100 and mode
    /// B at 200: requesting A gives 100, a mode matching neither row gives 200, and an empty list
    /// gives 0.
    /// </summary>
    private double GetMaxOutputFrequency(IList<PulseFrequencyDb> inputs, ControlMethodDb controlMode = default)
    {
        if (inputs == null || inputs.Count == 0)
        {
            return 0;
        }

        if (controlMode != default(ControlMethodDb))
        {
            var filteredOutputs = inputs.Where(x => x.ControlMethod.HasFlag(controlMode) ||
                                                    controlMode.HasFlag(x.ControlMethod));
            if (filteredOutputs.Any())
            {
                return filteredOutputs.Max(x => x.MaxOutputFrequency);
            }
        }

        return inputs.Max(x => x.MaxOutputFrequency);
    }

    /// <summary>
    /// Null means the converter row had no portfolio; otherwise enum fields are converted by name,
    /// safety functions and certificates ignoring case.
    /// </summary>
    private ProductPortfolioData? BuildProductPortfolioData(FreqConvPortfolioDb? dbObject)
    {

        if (dbObject is null)
        {
            return null;
        }

        return new ProductPortfolioData(
           dbObject.Fieldbus.ToSizerEnumList(),
           dbObject.Installation.ToSizerEnum(),
           dbObject.MotionControl.ToSizerEnumList(),
           dbObject.RegenerativeBrake.ToTechnologyRegenerativeBrake(),
           dbObject.ControlMethod.ToSizerControlMode(),
           dbObject.SafetyFunctions != null ? (SafetyFunctions)Enum.Parse(typeof(SafetyFunctions), dbObject.SafetyFunctions.ToString(), true) : null,
           dbObject.Certificates != null ? (ProductCertificates)Enum.Parse(typeof(ProductCertificates), dbObject.Certificates.ToString(), true) : null,
           dbObject.ReluctanceSystem.GetValueOrDefault());
    }

    /// <summary>
    /// Each missing nullable measurement becomes a new SZDouble instead of null; only the required
    /// capacitance keeps null for a missing value.
    /// </summary>
    private static BrakingModuleData? BuildBrakingModuleData(BrakingModuleDb? dbObject)
    {
        if (dbObject is null)
        {
            return null;
        }

        var idRef = dbObject.Id;
        var orderNumber = dbObject.OrderNumber;
        var shortOptions = dbObject.ShortOptions;
        var name = dbObject.Name;
        var seriesId = dbObject.SeriesId;
        var integratedBrakingResistor = dbObject.IntegratedBrakingResistor;
        var typeOfConstruction = dbObject.TypeOfConstruction.ToSizerEnum();
        var electronicsCurrentConsumption24V = dbObject.ElectronicsCurrentConsumption24V.HasValue ? (SZDouble)dbObject.ElectronicsCurrentConsumption24V.Value : new SZDouble();
        var powerLoss = dbObject.PowerLoss.HasValue ? (SZDouble)dbObject.PowerLoss.Value : new SZDouble();
        var capacitance = dbObject.Capacitance.HasValue ? (SZDouble)dbObject.Capacitance.Value : new SZDouble();
        var dcLinkCurrentCarryingCapacity = dbObject.DcLinkCurrentCarryingCapacity;
        var activationThreshold = dbObject.ActivationThreshold;
        var continuousPower = dbObject.ContinuousPower.HasValue ? (SZDouble)dbObject.ContinuousPower.Value : new SZDouble();
        var peakPower = dbObject.PeakPower.HasValue ? (SZDouble)dbObject.PeakPower.Value : new SZDouble();
        var minimumRequiredResistance = dbObject.MinimumRequiredResistance.HasValue ? (SZDouble)dbObject.MinimumRequiredResistance.Value : new SZDouble();
        var maxCableLength = dbObject.MaxCableLength;
        var thermostaticSwitchInput = dbObject.ThermostaticSwitchInput;
        var width = dbObject.Width.HasValue ? (SZDouble)dbObject.Width.Value : new SZDouble();
        var height = dbObject.Height.HasValue ? (SZDouble)dbObject.Height.Value : new SZDouble();
        var depth = dbObject.Depth.HasValue ? (SZDouble)dbObject.Depth.Value : new SZDouble();
        var mass = dbObject.Mass.HasValue ? (SZDouble)dbObject.Mass.Value : new SZDouble();
        var currentCarryingCapacity24V = dbObject.CurrentCarryingCapacity24V.HasValue ? (SZDouble)dbObject.CurrentCarryingCapacity24V.Value : new SZDouble();
        var requiredCapacitance = dbObject.RequiredCapacitance.HasValue ? new SZDouble(dbObject.RequiredCapacitance.Value) : (SZDouble?)null;

        return new BrakingModuleData(idRef, orderNumber, shortOptions, name, seriesId, integratedBrakingResistor, typeOfConstruction,
            electronicsCurrentConsumption24V, powerLoss, capacitance, dcLinkCurrentCarryingCapacity, activationThreshold, continuousPower,
            peakPower, minimumRequiredResistance, maxCableLength, thermostaticSwitchInput, width, height, depth, mass, currentCarryingCapacity24V, requiredCapacitance);
    }

    /// <summary>
    /// Non-nullable columns are cast directly; a missing weight becomes a new SZDouble, a null
    /// thermostatic switch reads as false, missing voltage limits become 0 and the required
    /// capacitance stays null.
    /// </summary>
    private BrakingResistorData? BuildBrakingResistorData(BrakingResistorDb? dbObject)
    {
        if (dbObject is null)
        {
            return null;
        }

        var idRef = dbObject.Id;
        var orderNumber = dbObject.OrderNumber;
        var shortOptions = dbObject.ShortOptions;
        var continuousPower = (SZDouble)dbObject.ContinuousPower;
        var peakPower = (SZDouble)dbObject.PeakPower;
        var strainPeriod = (SZDouble)dbObject.StrainPeriod;
        var cycleTime = (SZDouble)dbObject.CycleTime;
        var manufacturerName = dbObject.ManufacturerName;
        var resistance = (SZDouble)dbObject.Resistance;
        var weight = dbObject.Weight == null ? new SZDouble() : (SZDouble)dbObject.Weight.Value;
        var thermostaticSwitch = dbObject.ThermostaticSwitch == true;
        var minVoltageLimit = dbObject.MinVoltageLimit ?? 0;
        var maxVoltageLimit = dbObject.MaxVoltageLimit ?? 0;
        var requiredCapacitance = dbObject.RequiredCapacitance.HasValue ? (SZDouble?)dbObject.RequiredCapacitance.Value : null;

        return new BrakingResistorData(idRef, orderNumber, shortOptions, continuousPower, peakPower, strainPeriod, cycleTime, manufacturerName,
            resistance, weight, thermostaticSwitch, minVoltageLimit, maxVoltageLimit, requiredCapacitance);
    }

    /// <summary>
    /// Only null returns early; an empty id is still queried and matched by exact equality.
    /// </summary>
    public BrakingResistorData? GetBrakingResistorDataByID(string id)
    {
        if (id is null)
        {
            return null;
        }

        using var dbContext = _dbContextProvider.GetDbContext();

        var dbObject = dbContext.FreqConvBrakingResistors.AsNoTracking()
                                .FirstOrDefault(x => x.Id.Equals(id));
        return BuildBrakingResistorData(dbObject);
    }

    /// <summary>
    /// Only null returns early; the order number is compared by exact equality, not by pattern.
    /// </summary>
    public BrakingResistorData? GetBrakingResistorDataByOrderNumber(string orderNumber)
    {
        if (orderNumber is null)
        {
            return null;
        }

        using var dbContext = _dbContextProvider.GetDbContext();

        var dbObject = dbContext.FreqConvBrakingResistors.AsNoTracking()
                                .FirstOrDefault(x => x.OrderNumber.Equals(orderNumber));
        return BuildBrakingResistorData(dbObject);
    }

    /// <summary>
    /// One entry per converter series name, holding the distinct series ids stored under it
    /// (as GetDistinctMotorModuleSeriesInformation does for motor modules).
    /// </summary>
    public List<SeriesInformation> GetDistinctFreqConvSeriesInformation()
    {
        // Distinct series name and id pairs are fetched from the database and grouped in memory.
        // Example: pairs ("A", 1), ("A", 2) and ("B", 3) give two entries, A with ids 1 and 2, and
        // B with id 3. No availability filter is applied.
        using var dbContext = _dbContextProvider.GetDbContext();
        return dbContext.FreqConvProducts.AsNoTracking()
                        .Select(x => new { x.General.Series, x.General.SeriesId })
                        .Distinct()
                        .AsEnumerable()
                        .GroupBy(x => x.Series, x => x.SeriesId, (series, ids) => new SeriesInformation(series, ids.ToList()))
                        .ToList();
    }

    /// <summary>
    /// Returns the data id and stored order number of the first converter matching an order number
    /// that may carry short options; null for an empty input or no match, and no series
    /// availability check is applied.
    /// </summary>
    public FreqConvDataIdAndBaseType? GetFreqConvDataIdWithOrderNumber(string orderNumber, FreqConvPortfolioSelectionSettings? freqConvPortfolioSelSettings)
    {
        if (string.IsNullOrEmpty(orderNumber))
        {
            return null;
        }

        // The order number is split into its short options and the pure order number, and the
        // short options are joined back into one string for the exact match.
        var (shortOptionList, pureOrderNumber) = OrderNumberOperations.SplitShortOptionsFromOrderNumber(orderNumber);
        var shortOptions = OrderNumberOperations.ShortOptionListToString(shortOptionList);

        using var dbContext = _dbContextProvider.GetDbContext();

        // Here the stored order number is passed as the list argument and the caller's pure order
        // number as the second argument.
        var query = dbContext.FreqConvProducts.AsNoTracking()
                             .Where(x => SizerDbFunctions.MatchOrderNumberListWithDot(x.General.OrderNumber, pureOrderNumber));

        // Without short options in the input, rows are not narrowed by short options at all.
        if (!string.IsNullOrEmpty(shortOptions))
        {
            query = query.Where(x => SizerDbFunctions.MatchShortOptionsExactly(shortOptions, x.General.ShortOptions));
        }

        // Portfolio settings are optional; when given, only the basic portfolio filter is applied,
        // with the settings' series selection respected.
        if (freqConvPortfolioSelSettings != null)
        {
            query = query.QueryPortfolioSelectionSettingsBasic(freqConvPortfolioSelSettings, ignoreProductSeries: false, includeMotorIntegrated: false);
        }

        return query.Select(x =>
                        new FreqConvDataIdAndBaseType(new FreqConvProductDataId(x.DataId), x.General.OrderNumber))
                    .FirstOrDefault();
    }

    /// <summary>
    /// The stored flag values are loaded by ToArray, then each is expanded in memory into control
    /// modes, duplicates are removed and the modes are sorted by enum value; an empty order number
    /// gives an empty sequence.
    /// </summary>
    public IEnumerable<ControlMode> GetSupportedControlModes(string orderNumber, string shortOptions, int seriesId)
    {
        if (string.IsNullOrEmpty(orderNumber))
        {
            return Enumerable.Empty<ControlMode>();
        }

        using var dbContext = _dbContextProvider.GetDbContext();

        return dbContext.PulseFrequencies.AsNoTracking()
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
    /// Maps every row of the given IGBT type; an unknown type gives an empty list.
    /// </summary>
    public IReadOnlyList<LowOutputFrequencyDeratingData> GetLowOutputFrequencyDeratingByIgbtType(int igbtType)
    {
        using var dbContext = _dbContextProvider.GetDbContext();

        var dbObjects = dbContext.LowOutputFrequencyDerating.AsNoTracking()
                                 .Where(x => x.IgbtType == igbtType).ToList();

        var result = new List<LowOutputFrequencyDeratingData>();

        foreach (var dbObject in dbObjects)
        {
            result.Add(dbObject.ToSizerObject());
        }

        return result;
    }

    /// <summary>
    /// The first row of the type, or null when there is none, is handed to the conversion
    /// extension.
    /// </summary>
    public IgbtDeratingCurves? GetIgbtDeratingCurvesByType(int igbtType)
    {
        using var dbContext = _dbContextProvider.GetDbContext();

        var dbObject = dbContext.IgbtDeratingCurves.AsNoTracking()
                                .FirstOrDefault(x => x.IgbtType == igbtType);

        return dbObject.ToSizerObject();
    }

    /// <summary>
    /// The power stack row is read from the encrypted context through the shared query, and a null
    /// result is passed through as null.
    /// </summary>
    public PowerStackData? GetPowerStackData(string orderNumber, string shortOptions, int seriesId, MotorTechnology motorTechnology, double supplyVoltage)
    {
        using var dbContext = _dbContextProvider.GetDbContext();
        using var encryptedDbContext = _dbEncryptedContextProvider.GetDbContext();

        var dbResult = CommonQueries.GetPowerStackData(encryptedDbContext, orderNumber, shortOptions, seriesId, motorTechnology, supplyVoltage);
        return dbResult?.ToSizerObject();
    }
    #endregion
}
