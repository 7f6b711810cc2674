using Microsoft.EntityFrameworkCore;
using Shared.Axis.DomainModel.PortfolioSelection;
using Shared.Axis.DomainModel.PortfolioSelection.QueryObjects;
using Shared.Axis.DomainModel.GroupDrive;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainServices.Interfaces.Database;
using Shared.Common.Infrastructure.Commons;
using Shared.Database.Infrastructure.Adapters.Common;
using Shared.Database.Infrastructure.DbContext;
using Shared.Database.Infrastructure.Entities.PortfolioSelection;
using Shared.Database.Infrastructure.Enums.Extensions;

namespace Shared.Database.Infrastructure.Adapters.PortfolioSelection;

/// <summary>
/// The 'Driven Adapter' that knows how to map domain concepts into the currently used
/// database specific implementation. In other words, this is an implementation that
/// will be able to save data into the currently used used database.
/// To do this, it implements the Driven Port (<see cref="IDBAdapterForPortfolioSelection"/>) as defined from within the domain.
/// Dependencies are always flowing inwards.
/// </summary>
/// <remarks>This is a 'DbContext per Request per Scope' Adapter Class.</remarks>
public class PortfolioSelectionDbAdapter : IDBAdapterForPortfolioSelection
{
    private readonly IDbContextProvider<SizerContext> _dbContextProvider;
    private readonly IProductSeriesFeatureFilter _seriesFilter;

#region Constructor

    /// <summary>
    /// Initializes a new instance of the <see cref="PortfolioSelectionDbAdapter"/> class.
    /// </summary>
    /// <param name="dbContextProvider">The database context provider.</param>
    /// <param name="seriesFilter">Feature filter that removes series that are not available.</param>
    public PortfolioSelectionDbAdapter(IDbContextProvider<SizerContext> dbContextProvider, IProductSeriesFeatureFilter seriesFilter)
    {
        _dbContextProvider = dbContextProvider;
        _seriesFilter = seriesFilter;
    }

#endregion

#region Public Methods

    /// <summary>
    /// Gets group drive limits for the specified motor series.
    /// </summary>
    /// <param name="selectedSeriesIds">List with selected series ids of motors</param>
    /// <returns><see cref="GroupDriveLimits"/> for the specified motor series.</returns>
    public GroupDriveLimits GetGroupDriveLimits(IReadOnlyList<int> selectedSeriesIds)
    {
        using SizerContext context = _dbContextProvider.GetDbContext();

        IQueryable<MotorSeriesDb> baseQuery = context.PortSelMotorSeries
            .AsNoTracking()
            .Where(motor => selectedSeriesIds.Contains(motor.Id));

        // Missing limits become 0. Because the minimum is taken across series, one series without
        // a value sets that control mode's limit to 0 for the whole selection.
        var maxLimits = baseQuery.Select(motor => new
        {
            maxWarning = motor.MaxNumberParallelMotorsIsWarning == true,
            maxServo = motor.MaxNumberParallelMotorsServo ?? 0,
            maxVector = motor.MaxNumberParallelMotorsVector ?? 0,
            maxUf = motor.MaxNumberParallelMotorsVf ?? 0
        }).ToList();

        // The most restrictive series decides each limit, and the warning flag is set only when
        // every selected series marks its limit as a warning. An empty or unmatched id list leaves
        // maxLimits empty, and then Min throws.
        return new GroupDriveLimits
        {
            MaxParallelMotorsServo = maxLimits.Min(x => x.maxServo),
            MaxParallelMotorsUf = maxLimits.Min(x => x.maxUf),
            MaxParallelMotorsVector = maxLimits.Min(x => x.maxVector),
            MaxParallelMotorsIsWarning = maxLimits.All(x => x.maxWarning)
        };
    }

    /// <summary>
    /// Gets manufacturer information for a motor series identified by the seriesId or null when no result was found.
    /// </summary>
    /// <param name="seriesId">motor series identifier.</param>
    /// <returns><see cref="ManufacturerInfo"/> for motor series identified by the seriesId.</returns>
    public ManufacturerInfo? GetMotorSeriesManufacturerInfo(int seriesId)
    {
        using SizerContext context = _dbContextProvider.GetDbContext();

        var manufacturerInfo = context.PortSelMotorSeries.AsNoTracking().Where(x => x.Id == seriesId)
            .Select(x => new
            {
                isSiemens = x.IsSiemens,
                manufacturerName = x.ManufacturerName

            }).FirstOrDefault();

        // Null means that no motor series has this id.
        if (manufacturerInfo is null)
        {
            return null;
        }

        return new ManufacturerInfo(manufacturerInfo.isSiemens, manufacturerInfo.manufacturerName);
    }

    /// <summary>
    /// Gets manufacturer information for a gearbox series identified by the seriesId or null when no result was found.
    /// </summary>
    /// <param name="seriesId">gearbox series identifier.</param>
    /// <returns><see cref="ManufacturerInfo"/> for gearbox series identified by the seriesId.</returns>
    public ManufacturerInfo? GetGearboxSeriesManufacturerInfo(int seriesId)
    {
        using SizerContext context = _dbContextProvider.GetDbContext();

        var manufacturerInfo = context.PortSelGearboxSeries.AsNoTracking()
            .Where(x => x.Id == seriesId).Select(x => new
            {
                isSiemens = x.IsSiemens,
                manufacturerName = x.ManufacturerName
            }).FirstOrDefault();

        if (manufacturerInfo is null)
        {
            return null;
        }

        return new ManufacturerInfo(manufacturerInfo.isSiemens, manufacturerInfo.manufacturerName);
    }

    /// <summary>
    /// Gets the motors for the givens query values. If the result set is empty, all possible Motor settings must be returned.
    /// </summary>
    /// <param name="queryValues">session related query values</param>
    /// <returns>List of motor series</returns>
    public IList<IPortSelMotorSeries> GetMotorSeriesForPortfolioSelection(MotorQueryValues queryValues)
    {
        IList<IPortSelMotorSeries> motorSeriesCollection = new List<IPortSelMotorSeries>();

        // A null request gives an empty list, not an exception.
        if (queryValues == null) { return motorSeriesCollection; }

        using (SizerContext context = _dbContextProvider.GetDbContext())
        {
            // Every filter narrows the same query, so the results have to satisfy all requirements
            // at once. An empty result is returned as it is, and nothing here widens it again.
            motorSeriesCollection = context.PortSelMotorSeries
                .AsNoTracking()
                .QueryMotorPortfolio(queryValues)
                .QueryGearboxPortfolio(queryValues)
                .QueryExplosionProtectionGas(queryValues)
                .QueryExplosionProtectionDust(queryValues)
                .QuerySpeedControl(queryValues)
                .QueryAmbientTemperatureAndInstallationAltitude(queryValues)
                .QueryCertificates(queryValues)
                .QueryInstallation(queryValues)
                .QuerySupplySystem(queryValues)
                .QueryIntegratedOrNot(queryValues)
                .QuerySafetyIntegrityLevel(queryValues)
                .AsEnumerable()
                .Where(x => _seriesFilter.IsAvailable(x.Id))
                .Select(x => (IPortSelMotorSeries)new PortSelMotorSeries(
                    x.Id,
                    x.Description,
                    x.Type.ToDbString(),
                    x.GearboxRequired,
                    x.GearboxCoupling?.ToDbString(),
                    (int)x.MaxExplosionProtectionGas, // GAS
                    (int)x.MaxExplosionProtectionDust, // DUST
                    x.SupportedControlMethods.ToDbString(),
                    x.AmbientTemperatureMax,
                    x.InstallationAltitudeMax,
                    x.RatedPowerMin,
                    x.RatedPowerMax,
                    x.Certificates?.ToDbString(),
                    x.SupplySystems?.ToDbString(),
                    x.LimitSpeedForVectorControl,
                    x.ProductOrder,
                    x.IsSiemens,
                    x.ManufacturerName
                ))
                .ToList();
        }
        return motorSeriesCollection;
    }

    /// <summary>
    /// Gets a value indicating whether any motor series from <paramref name="motorSeries"/> is limited for vector control.
    /// </summary>
    /// <param name="motorSeries">The motor series identifier.</param>
    public bool IsAnyMotorSeriesLimitedForVectorControl(IReadOnlyList<int> motorSeries)
    {
        if (motorSeries is null)
        {
            return false;
        }

        if (motorSeries.Count == 0)
        {
            return false;
        }

        using SizerContext context = _dbContextProvider.GetDbContext();

        IQueryable<int> limitedSeriesIds = context.PortSelMotorSeries.AsNoTracking()
            .Where(x => x.LimitSpeedForVectorControl == true)
            .Select(x => x.Id);

        // The limited ids are fetched as a whole list and intersected in memory, so the database
        // query does not depend on the caller's ids.
        return motorSeries.Intersect(limitedSeriesIds.ToList()).Any();
    }

    /// <summary>
    /// Gets all control modes supported by the specified motor series.
    /// </summary>
    /// <param name="motorSeriesId">The motor series identifier.</param>
    /// <returns><see cref="IList{ControlMode}"/> supported by the motor.</returns>
    public IList<ControlMode> GetSupportedControlModesForMotorSeries(int motorSeriesId)
    {
        using SizerContext context = _dbContextProvider.GetDbContext();

        List<ControlMode>? supportedControlMethods = context.PortSelMotorSeries.AsNoTracking()
                                                            .QueryMotorSeriesId(motorSeriesId)
                                                            .AsEnumerable()
                                                            .SelectMany(x => x.SupportedControlMethods.ToSizerControlMode()).Distinct().ToList();

        return supportedControlMethods;
    }

    /// <summary>
    /// Gets supported control modes for given Frequency Converter series.
    /// </summary>
    /// <param name="seriesIds">List of Frequency Converter series identifiers.</param>
    public IReadOnlyList<ControlMode> GetSupportedControlModesForConverterSeries(IReadOnlyList<int> seriesIds)
    {
        using SizerContext context = _dbContextProvider.GetDbContext();

        // Control modes come from the control units reachable through the combinations of the
        // given series. Duplicate units and modes are removed.
        var controlUnitIds = context.FreqConvCombinations
            .AsNoTracking()
            .Where(x => seriesIds.Contains(x.SeriesId))
            .Select(x => x.ControlUnitId)
            .Distinct()
            .ToList();

        var supportedControlModes = context.ControlUnits
            .AsNoTracking()
            .Where(x => controlUnitIds.Contains(x.Id))
            .AsEnumerable()
            .SelectMany(x => x.SupportedControlMethods.ToSizerControlMode())
            .Distinct()
            .ToList();

        return supportedControlModes;
    }

    /// <summary>
    /// Gets the gearbox series matching the given filters from the database.
    /// </summary>
    /// <returns>List of gearbox series.</returns>
    public IList<IPortSelGearboxSeries> GetGearboxSeries(GearboxCategory gbType, GearboxOutputDirection gearboxOutputDirection, GearboxPlanetaryCategory gearboxPlanetaryCategory, ExplosionProtectionGasPortfolio reqExProtectionGas, ExplosionProtectionDustPortfolio reqExProtectionDust)
    {
        IList<IPortSelGearboxSeries> collection = new List<IPortSelGearboxSeries>();

        using (SizerContext context = _dbContextProvider.GetDbContext())
        {
            IQueryable<GearboxSeriesDb> query = context.PortSelGearboxSeries.AsNoTracking();

            // For planetary gearboxes the type filter is skipped. They are filtered by output
            // direction and planetary category instead, and each of these is applied only when it
            // is not set to All.
            if (gbType != GearboxCategory.Planetary) { query = query.QueryGearboxSeriesType(gbType); }
            if (gbType == GearboxCategory.Planetary)
            {
                // Both sides are compared as int so that the domain value converted to the
                // database enum can be matched against the stored column.
                if (gearboxOutputDirection != GearboxOutputDirection.Any) { query = query.Where(x => (int)x.OutputDirection == (int)gearboxOutputDirection.ToDbEnum()); }
                if (gearboxPlanetaryCategory != GearboxPlanetaryCategory.Any) { query = query.Where(x => x.PlanetaryCategory == gearboxPlanetaryCategory.ToDbEnum()); }
            }

            // Explosion protection filters every gearbox category.
            query = query.QueryGearboxSeriesExProtection(reqExProtectionGas, reqExProtectionDust);

            // Like the motors, the gearbox series are checked for availability in memory after the
            // database query.
            collection = query.AsEnumerable()
                              .Where(x => _seriesFilter.IsAvailable(x.Id))
                              .Select(CreatePortSelGearboxSeries)
                              .Cast<IPortSelGearboxSeries>()
                              .ToList();
        }

        return collection;
    }

    /// <summary>
    /// Gets all gearbox series from the database.
    /// </summary>
    /// <returns>List of all gearbox series.</returns>
    public IList<IPortSelGearboxSeries> GetAllGearboxSeries()
    {
        IList<IPortSelGearboxSeries> collection = new List<IPortSelGearboxSeries>();

        using (SizerContext context = _dbContextProvider.GetDbContext())
        {
            // Unlike GetGearboxSeries, this list skips the availability filter and returns every
            // series.
            collection = context.PortSelGearboxSeries.AsNoTracking()
                                .AsEnumerable()
                                .Select(CreatePortSelGearboxSeries)
                                .Cast<IPortSelGearboxSeries>()
                                .ToList();
        }

        return collection;
    }

    /// <summary>
    /// Creates a new instance of <see cref="PortSelGearboxSeries"/> based on the given <see cref="GearboxSeriesDb"/> object.
    /// </summary>
    /// <param name="x">The <see cref="GearboxSeriesDb"/> object.</param>
    /// <returns>The created <see cref="PortSelGearboxSeries"/> object.</returns>
    private static PortSelGearboxSeries CreatePortSelGearboxSeries(GearboxSeriesDb x) => new()
    {
        SeriesId = x.Id,
        SeriesDescription = x.Description,
        Type = x.Type.ToDbString(),
        Category = x.PlanetaryCategory?.ToDbString() ?? "",
        Aligment = x.OutputDirection.ToDbString(),
        OutputDirection = x.OutputDirection.ToDbString(),
        Installation = x.PlanetaryInstallation?.ToDbString() ?? "",
        OutputTorqueMax = x.OutputTorqueMax,
        OutputTorqueMin = x.OutputTorqueMin,
        Image = x.Image,
        PlanetaryRatingBacklash = x.PlanetaryRatingBacklash,
        PlanetaryRatingBearingLoad = x.PlanetaryRatingBearingLoad,
        PlanetaryRatingOutputTorque = x.PlanetaryRatingOutputTorque,
        PlanetaryRatingPrice = x.PlanetaryRatingPrice,
        PlanetaryRatingTorsionalStiffness = x.PlanetaryRatingTorsionalStiffness,
        PlanetaryProductOrder = x.PlanetaryProductOrder,
        IsSiemens = x.IsSiemens,
        ManufacturerName = x.ManufacturerName
    };

    /// <summary>
    /// Gets the all available motor series and freq. conv series combinations.
    /// </summary>
    /// <returns>List with motor and frequency converter series ids</returns>
    public IList<MotorFreqConvSeriesIdCombination> GetMotorSeriesAndFreqConvSeriesCombination()
    {
       return Shared.Database.Infrastructure.Adapters.System.SystemDbAdapter.GetAvailableMotorFreqConvCombinations(_dbContextProvider);
    }

    /// <summary>
    /// Gets the all available motor series and gearbox series combinations.
    /// </summary>
    /// <returns>List with motor and gearbox series ids</returns>
    public IList<MotorGearboxSeriesIdCombination> GetMotorSeriesAndGearboxSeriesCombination()
    {
        return Shared.Database.Infrastructure.Adapters.System.SystemDbAdapter.GetAvailableMotorGearboxCombinations(_dbContextProvider);
    }

    /// <summary>
    /// Gets country preselections.
    /// </summary>
    public IList<IPortSelCountryPreselections> GetCountrySelections()
    {
        using SizerContext context = _dbContextProvider.GetDbContext();

        IList<IPortSelCountryPreselections> collection = context.CountryPreselections.AsNoTracking()
            .AsEnumerable()
            .Select(x => new PortSelCountryPreselections(
             x.CountryName,
             x.StandardSupplySystem.ToSizerString(),
             x.StandardSupplySystem?.LowestSupplyVoltage,
             x.Certificates?.ToDbString()))
            .Cast<IPortSelCountryPreselections>().ToList();
        return collection;
    }

    /// <summary>
    /// Gets frequency converter series
    /// </summary>
    /// <param name="queryValues">Frequency converter series related query values</param>
    /// <returns>List of converter series based on given param.</returns>
    public IList<IPortSelFreqConvSeries> GetFreqConvSeriesByCUPMCombination(FrequencyConverterQueryValues queryValues)
    {
        // Unlike the motor query, a null request returns null here, not an empty list.
        if (queryValues == null) { return null; }

        using SizerContext context = _dbContextProvider.GetDbContext();
        return context.FreqConvCombinations.AsNoTracking()
            .Include(x => x.Series)
            .Include(x => x.PowerModule)
            .Include(x => x.ControlUnit)
            .QueryFreqConvSeries(queryValues)
            .QueryControlUnit(queryValues)
            .QueryPowerModule(queryValues)
            .OrderBy(x => x.Series.ProductOrder)
            .AsEnumerable()
            .Select(x => new PortSelFreqConvSeries()
            {
                SeriesID = x.SeriesId,
                SeriesDescription = x.Series.Description,
                MultiaxisSupported = x.Series.MultiAxisSupported,
                DcLinkSupported = x.Series.DcLinkSupported,
                Certificates = x.Series.Certificates?.ToDbString()
            })
            .Cast<IPortSelFreqConvSeries>()
            .Distinct()
            .Where(x => _seriesFilter.IsAvailable(x.SeriesID))
            .ToList();
    }

    /// <summary>
    /// Gets frequency converter series informations
    /// </summary>
    /// <param name="seriesIds">if series ids is null an empty enumerable always will be returned</param>
    /// <returns><see cref="IEnumerable{FrequencyConverterProperties}"/> - IEnumerable with list of <see cref="FrequencyConverterProperties"/></returns>
    public IList<FrequencyConverterProperties> GetFreqConvSeriesInformations(IList<int> seriesIds)
    {
        if (seriesIds == null)
        {
            seriesIds = new List<int>();
        }
        using SizerContext context = _dbContextProvider.GetDbContext();
        return context.FreqConvSeries.AsNoTracking()
            .Include(u => u.Combinations)
            .ThenInclude(x => x.PowerModule)
            .AsEnumerable()
            .Where(row => seriesIds!.Contains(row.Id))
            .Select(x => new FrequencyConverterProperties()
            {
                SeriesId = x.Id,
                SeriesName = x.Description,
                RatedPowerMin = x.Combinations.Min(combination => combination.PowerModule.PowerMin),
                RatedPowerMax = x.Combinations.Max(combination => combination.PowerModule.PowerMax),
                Certificates = x.Certificates?.ToDbString(),
                ProductOrder = x.ProductOrder

            }).ToList();
    }

    /// <summary>
    /// Gets frequency converter series informations
    /// </summary>
    /// <param name="seriesIds">if series ids is null an empty enumerable always will be returned</param>
    /// <param name="lowestSupplyVoltage">The lowest supply voltage.</param>
    /// <returns><see cref="IEnumerable{FrequencyConverterProperties}"/> - IEnumerable with list of <see cref="FrequencyConverterProperties"/></returns>
    public IList<FrequencyConverterProperties> GetFreqConvSeriesInformations(IList<int> seriesIds, int lowestSupplyVoltage)
    {
        if (seriesIds == null)
        {
            seriesIds = new List<int>();
        }
        using SizerContext context = _dbContextProvider.GetDbContext();
        return context.FreqConvSeries.AsNoTracking()
            .Include(u => u.Combinations)
            .ThenInclude(x => x.PowerModule)
            .AsEnumerable()
            .Where(row => seriesIds!.Contains(row.Id))
            .Where(row => row.Combinations.Any(combination => IsBetweenRange(lowestSupplyVoltage, combination)))
            .Select(x => new FrequencyConverterProperties()
            {
                SeriesId = x.Id,
                SeriesName = x.Description,
                RatedPowerMin = x.Combinations.Where(combination => IsBetweenRange(lowestSupplyVoltage, combination)).Min(combination => combination.PowerModule.PowerMin),
                RatedPowerMax = x.Combinations.Where(combination => IsBetweenRange(lowestSupplyVoltage, combination)).Max(combination => combination.PowerModule.PowerMax),
                Certificates = x.Certificates?.ToDbString(),
                ProductOrder = x.ProductOrder
            }).ToList();
    }

    /// <summary>
    /// Gets frequency converter series informations
    /// </summary>
    /// <param name="seriesIds">if series ids is null an empty enumerable always will be returned</param>
    /// <param name="lineModule">Text the power module description must contain.</param>
    /// <param name="lowestSupplyVoltage">The lowest supply voltage.</param>
    /// <returns><see cref="IEnumerable{FrequencyConverterProperties}"/> - IEnumerable with list of <see cref="FrequencyConverterProperties"/></returns>
    public IList<FrequencyConverterProperties> GetFreqConvSeriesInformations(IList<int> seriesIds, string lineModule, int lowestSupplyVoltage)
    {
        if (seriesIds == null)
        {
            seriesIds = new List<int>();
        }
        using SizerContext context = _dbContextProvider.GetDbContext();
        return context.FreqConvSeries.AsNoTracking()
            .Include(u => u.Combinations)
            .ThenInclude(x => x.PowerModule)
            .AsEnumerable()
            .Where(row => seriesIds!.Contains(row.Id))
            .Where(row => row.Combinations.Any(x => x.PowerModule.Description.Contains(lineModule) && IsBetweenRange(lowestSupplyVoltage, x)))
            .Select(x => new FrequencyConverterProperties()
            {
                SeriesId = x.Id,
                SeriesName = x.Description,
                RatedPowerMin = x.Combinations.Where(s => s.PowerModule.Description.Contains(lineModule)).Where(combination => IsBetweenRange(lowestSupplyVoltage, combination)).Min(combination => combination.PowerModule.PowerMin),
                RatedPowerMax = x.Combinations.Where(s => s.PowerModule.Description.Contains(lineModule)).Where(combination => IsBetweenRange(lowestSupplyVoltage, combination)).Max(combination => combination.PowerModule.PowerMax),
                Certificates = x.Certificates?.ToDbString(),
                ProductOrder = x.ProductOrder
            }).ToList();
    }

    public string GetFreqConvSeriesShortName(int seriesId)
    {
        using SizerContext context = _dbContextProvider.GetDbContext();
        // Every series is loaded before searching for the id. An unknown id gives an empty string.
        return context.FreqConvSeries.AsNoTracking().AsEnumerable()
            .FirstOrDefault(x => x.Id == seriesId)?.DescriptionShort ?? string.Empty;
    }

    /// <summary>
    /// A module matches when its line voltage range includes the given voltage at both ends.
    /// Example: a module rated 380 to 480 matches 380, 400 and 480, but not 500. When the module is
    /// left out, the series' Min and Max below lose that combination.
    /// </summary>
    private static bool IsBetweenRange(int lowestSupplyVoltage, FreqConvCombinationDb freq)
        => freq.PowerModule.LineVoltageMin <= lowestSupplyVoltage && !(freq.PowerModule.LineVoltageMax < lowestSupplyVoltage);

    /// <summary>
    /// Gets the converter PowerModule line voltage minimum/maximum limits from a given standardSupplySystem.
    /// </summary>
    /// <param name="converterSeriesId">The converter series identifier .</param>
    /// <param name="standardSupplySystem">The <see cref="StandardSupplySystem"/>.</param>
    /// <remarks>first item = line_voltage_min, second item = line_voltage_max</remarks>
    public Tuple<int, int> GetConverterPMLineVoltageLimits(int converterSeriesId, StandardSupplySystem standardSupplySystem)
    {
        // A missing supply system and a voltage that no module covers both give (0, 0), so callers
        // cannot tell the two cases apart.
        if (standardSupplySystem == StandardSupplySystem.UNKNOWN)
        {
            // (0, 0) is also the answer when no combination matches further below.
            return new Tuple<int, int>(0, 0);
        }
        var voltage = standardSupplySystem.GetVoltageFromStandardSupplySystemEnum();
        var phases = standardSupplySystem.GetPhasesFromStandardSupplySystemEnum().ToMainsPhasesDb();

        using SizerContext context = _dbContextProvider.GetDbContext();
        // The first combination whose power module covers the supply voltage and includes its
        // phases gives the limits. Without an ordering, the result depends on the database when
        // several modules match.
        var result = context.FreqConvCombinations
            .Include(x => x.Series).Include(x => x.PowerModule)
            .FirstOrDefault(a => a.SeriesId == converterSeriesId
            && a.PowerModule.LineVoltageMin <= voltage
                            && a.PowerModule.LineVoltageMax >= voltage
                            && a.PowerModule.MainsPhases.HasFlag(phases));

        return result == null ? new Tuple<int, int>(0, 0) : new Tuple<int, int>(result.PowerModule.LineVoltageMin, result.PowerModule.LineVoltageMax);
    }

    /// <summary>
    /// Gets the power module description from series id through combination table
    /// <param name="seriesId">The series identifier .</param>
    /// </summary>
    public string GetPowerModuleDescriptionFromSeriesId(int seriesId)
    {
        using SizerContext context = _dbContextProvider.GetDbContext();
        // Only the first combination of the series is looked at, with -1 as the marker for none.
        // When the series has several power modules, the one returned depends on the database's
        // row order.
        var powerModuleId = context.FreqConvCombinations.Where(x => x.SeriesId == seriesId).Select(x => x.PowerModuleId).AsEnumerable().FirstOrDefault(-1);
        if (powerModuleId != -1)
        {
            return context.PowerModules.Where(x => x.Id == powerModuleId).Select(x => x.Description).AsEnumerable().FirstOrDefault(string.Empty);
        }
        return string.Empty;
    }

    public bool? IsRegenerativeBrakingSupportedForSeriesId(int seriesId)
    {
        using SizerContext context = _dbContextProvider.GetDbContext();
        // Same first-combination lookup as for the description. The result is null when the series
        // has no combination or the power module row is missing, so null means unknown and not
        // false.
        var powerModuleId = context.FreqConvCombinations.Where(x => x.SeriesId == seriesId).Select(x => x.PowerModuleId).AsEnumerable().FirstOrDefault(-1);
        if (powerModuleId != -1)
        {
            var regenBraking = context.PowerModules.Where(x => x.Id == powerModuleId).Select(x => x.RegenerativeBrakingSupported).AsEnumerable();
            if (regenBraking.Any())
            {
                return regenBraking.FirstOrDefault();
            }
        }
        return null;
    }

    /// <summary>
    /// Checks for series id through combination table, in converter table the DQ allowed parameter
    /// </summary>
    public bool IsDQHubAllowedForSeriesId(int seriesId)
    {
        using SizerContext context = _dbContextProvider.GetDbContext();
        var powerModuleId = context.FreqConvCombinations.Where(x => x.SeriesId == seriesId).Select(x => x.ControlUnit).Select(y => y.DQHubAllowed).AsEnumerable();

        if (powerModuleId.Any())
        {
            // All combinations of the series must allow it. One combination that does not allow it
            // makes the whole series false, and a series with no combinations is also false.
            if (powerModuleId.All(x => x)) //if all combinations have dq hub allowed
            {
                return true;
            }
        }
        return false;
    }

#endregion
}
