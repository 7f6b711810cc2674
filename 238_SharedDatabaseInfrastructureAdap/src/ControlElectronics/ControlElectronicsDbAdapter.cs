/*
 * Reads control-electronics catalogue data from a SizerContext database and maps entity rows into
 * domain data objects for control units, CPUs, terminal modules, DriveCliqHub components,
 * CPU-dependent control unit data and encoder limits. Each public method that queries gets a fresh
 * context from the provider and runs a no-tracking query. The `using` declaration disposes that
 * context when the method returns, so no state is kept between calls apart from the two injected
 * services. Several lookups fall back to a second query when the first finds nothing, such as
 * default-flagged rows, the last CPU combination, or an order-number-only match. The private Build
 * helpers turn a null row into null, and the series filter then drops CPUs and terminal modules
 * that are not available.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.InteropServices;
using Microsoft.EntityFrameworkCore;
using Shared.CE.DomainServices.Interfaces.Database;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons;
using Shared.Converter.DomainModel.FrequencyConverter;
using Shared.Database.Infrastructure.Adapters.Common;
using Shared.Database.Infrastructure.Compare;
using Shared.Database.Infrastructure.DbContext;
using Shared.Database.Infrastructure.Entities.FrequencyConverter;
using Shared.Database.Infrastructure.Enums;
using Siemens.Sizer.Significance;

namespace Shared.Database.Infrastructure.Adapters.ControlElectronics;

/// <summary>
/// Implements the database side of IDBAdapterForControlElectronics. It is only queried and never
/// writes, and any lookup that finds no row yields null, an empty collection or fixed defaults
/// rather than throwing.
/// </summary>
public class ControlElectronicsDbAdapter : IDBAdapterForControlElectronics
{
    #region Fields

    /// <summary>
    /// Supplies a new SizerContext on every call; each method owns and disposes the context it
    /// gets, so returned data objects never refer to a live context.
    /// </summary>
    private readonly IDbContextProvider<SizerContext> _dbContextProvider;
    /// <summary>
    /// Applied in memory after the database results are loaded, because the check runs in .NET code
    /// on series IDs and terminal module names.
    /// </summary>
    private readonly IProductSeriesFeatureFilter _seriesFilter;

    #endregion Fields

    #region Constructor

    public ControlElectronicsDbAdapter(IDbContextProvider<SizerContext> dbContextProvider, IProductSeriesFeatureFilter seriesFilter)
    {
        _dbContextProvider = dbContextProvider;
        _seriesFilter = seriesFilter;
    }

    #endregion Constructor

    #region Public

    /// <summary>
    /// Returns the first control unit flagged Default, or null if none is flagged; with no OrderBy,
    /// the database order decides which row wins when several are flagged.
    /// </summary>
    public ControlUnitData GetDefaultControlUnit()
    {
        using var context = _dbContextProvider.GetDbContext();

        var controlUnitData = context.ControlUnitProducts
            .AsNoTracking()
            .FirstOrDefault(x => x.Default);

        return BuildControlUnitData(controlUnitData);
    }

    /// <summary>
    /// Matches on InternalId and returns null when no control unit has that ID.
    /// </summary>
    public ControlUnitData GetControlUnitDataById(int controlUnitId)
    {
        using var context = _dbContextProvider.GetDbContext();

        var controlUnitData = context.ControlUnitProducts
            .AsNoTracking()
            .FirstOrDefault(x => x.InternalId == controlUnitId);

        return BuildControlUnitData(controlUnitData);
    }

    /// <summary>
    /// The ID list becomes a Contains filter in the query, and ToArray loads the rows before
    /// BuildControlUnitData runs in memory; unknown IDs are skipped, repeated IDs give one entry,
    /// and an empty list gives an empty array.
    /// </summary>
    public ControlUnitData[] GetControlUnitDataById(IEnumerable<int> controlUnitIds)
    {
        using var context = _dbContextProvider.GetDbContext();

        var result = context.ControlUnitProducts
            .AsNoTracking()
            .Where(x => controlUnitIds.Contains(x.InternalId))
            .ToArray()
            .Select(x => BuildControlUnitData(x))
            .ToArray();

        return result;
    }

    public ControlUnitData GetControlUnitDataByGeneration(ControlUnitGeneration generation)
    {
        // The domain enum is converted to its database value before the query, so the filter
        // compares the column with a plain captured value.
        var generationDb = generation.ToDbValue();

        using var context = _dbContextProvider.GetDbContext();

        var controlUnitData = context.ControlUnitProducts
            .AsNoTracking()
            .FirstOrDefault(x => x.Generation == generationDb);

        return BuildControlUnitData(controlUnitData);
    }

    /// <summary>
    /// Resolves CPU-dependent data in two steps: first from the CPU combination for this series and
    /// control unit, then from the row flagged DefaultFor2ndGen.
    /// </summary>
    public ControlUnitCpuDependantData GetControlUnitCpuDependantData(int? seriesId, int controlUnitId)
    {
        using var context = _dbContextProvider.GetDbContext();

        CuCpuDependantDataDb cuCpuDependantDb = null;

        if (seriesId.HasValue)
        {
            cuCpuDependantDb = context.CpuCombinations
                .AsNoTracking()
                .Include(x => x.CuCpuDependantData)
                .Where(x => x.CpuSeriesId == seriesId.Value && x.CuId == controlUnitId)
                .Select(x => x.CuCpuDependantData)
                .FirstOrDefault();
        }

        // Reached when seriesId is null, no combination matches, or the matching combination has
        // no CPU-dependent data; this fallback is the 2nd-generation default whatever the control
        // unit's generation, and the result is null only if no such default row exists.
        if (cuCpuDependantDb == null)
        {
            cuCpuDependantDb = context.CuCpuDependantData
                .AsNoTracking()
                .FirstOrDefault(x => x.DefaultFor2ndGen);
        }

        return BuildControlUnitCpuDependantData(cuCpuDependantDb);
    }

    /// <summary>
    /// AddOrder is nullable, so Max yields null when the series has no combinations or only null
    /// orders, and the method then returns 0.
    /// </summary>
    public int GetAddOrderMaxValue(int seriesId)
    {
        using var context = _dbContextProvider.GetDbContext();

        var result = context.CpuCombinations
            .AsNoTracking()
            .Where(x => x.CpuSeriesId == seriesId)
            .Max(x => x.AddOrder);

        return result ?? 0;
    }

    /// <summary>
    /// Picks the control unit of the combination with the smallest AddOrder strictly greater than
    /// addOrder. With orders 1, 3 and 5, addOrder 3 selects the CU at 5, and addOrder 5 finds
    /// nothing and takes the fallback below, which is also the CU at 5.
    /// </summary>
    public ControlUnitData GetControlUnitDataByCpu(int seriesId, int addOrder)
    {
        using var context = _dbContextProvider.GetDbContext();

        var cuId = context.CpuCombinations
            .AsNoTracking()
            .OrderBy(x => x.AddOrder)
            .FirstOrDefault(x => x.CpuSeriesId == seriesId && x.AddOrder > addOrder)
            ?.CuId;

        if (!cuId.HasValue)
        {
            // Maybe the add order target variable of the CPU combination is set too high!
            // Take the last CU for that CPU
            cuId = context.CpuCombinations
                .AsNoTracking()
                .OrderBy(x => x.AddOrder)
                .LastOrDefault(x => x.CpuSeriesId == seriesId)
                ?.CuId;
        }

        // If the series has no combinations, cuId is still null, no InternalId equals null, and
        // the method returns null.
        var controlUnitData = context.ControlUnitProducts
            .AsNoTracking()
            .FirstOrDefault(x => x.InternalId == cuId);

        return BuildControlUnitData(controlUnitData);
    }

    /// <summary>
    /// Returns the series' control units in AddOrder order. A control unit linked by several
    /// combinations appears once per combination, and null navigations are dropped.
    /// </summary>
    public IEnumerable<ControlUnitData> GetAvailableControlUnits(int seriesId)
    {
        using var context = _dbContextProvider.GetDbContext();

        var result = context.CpuCombinations
            .AsNoTracking()
            .Include(x => x.Cu)
            .Where(x => x.CpuSeriesId == seriesId)
            .OrderBy(x => x.AddOrder)
            .Select(x => x.Cu);

        var cuData = new List<ControlUnitData>();

        // The query runs here while the context is still open; it must be enumerated before the
        // method returns and disposes the context.
        foreach (var controlUnitDb in result)
        {
            var data = BuildControlUnitData(controlUnitDb);
            if (data != null)
            {
                cuData.Add(data);
            }
        }

        return cuData;
    }

    /// <summary>
    /// Returns null for a null or empty order number without opening a context.
    /// </summary>
    public CentralProcessingUnitData GetCentralProcessingUnitData(string orderNumber, string cncSoftware)
    {
        if (string.IsNullOrEmpty(orderNumber))
        {
            return null;
        }

        using var context = _dbContextProvider.GetDbContext();

        // The first pass needs both the CNC software and the order number to match with
        // question-mark wildcard matching.
        var result = context.CentralProcessingUnitProducts
            .AsNoTracking()
            .Where(x => SizerDbFunctions.MatchOrderNumbersWithQuestionMark(x.CncSoftware, cncSoftware))
            .Where(x => SizerDbFunctions.MatchOrderNumbersWithQuestionMark(x.OrderNumber, orderNumber))
            .FirstOrDefault();

        // If no CPU matches the CNC software, the second pass ignores it and takes the first CPU
        // that matches the order number.
        if (result == null)
        {
            result = context.CentralProcessingUnitProducts
                .AsNoTracking()
                .FirstOrDefault(x => SizerDbFunctions.MatchOrderNumbersWithQuestionMark(x.OrderNumber, orderNumber));
        }

        // The result carries the caller's order number, not the stored pattern, and is null if its
        // series fails the filter.
        return BuildCentralProcessingUnitData(result, orderNumber);
    }

    /// <summary>
    /// True when at least one stored combination for this control unit matches the converter order
    /// number with dot matching and the short options with basic matching.
    /// </summary>
    public bool IsSupportedCuConverterCombination(int cuInternalId, string converterOrderNumber, string converterShortOptions)
    {
        using var context = _dbContextProvider.GetDbContext();

        var result = context.CuConverterCombinations
            .AsNoTracking()
            .Any(x => x.CuInternalId == cuInternalId &&
                      SizerDbFunctions.MatchOrderNumbersWithDot(converterOrderNumber, x.ConverterOrderNumber) &&
                      SizerDbFunctions.MatchShortOptionsBasic(converterShortOptions, x.ConverterShortOptions));

        return result;
    }

    /// <summary>
    /// Exact, case-sensitive-by-Equals lookup on the module name; null when nothing matches.
    /// </summary>
    public TerminalModuleData GetTerminalModuleData(string terminalModuleName)
    {
        using var context = _dbContextProvider.GetDbContext();

        var result = context.TerminalModuleProducts
            .AsNoTracking()
            .FirstOrDefault(x => x.Name.Equals(terminalModuleName));

        return BuildTerminalModuleData(result);
    }

    public TerminalModuleData GetTerminalModuleDataFromOrderNumber(string orderNumber)
    {
        using var context = _dbContextProvider.GetDbContext();

        var result = context.TerminalModuleProducts
            .AsNoTracking()
            .FirstOrDefault(x => x.OrderNumber.Equals(orderNumber));

        return BuildTerminalModuleData(result);
    }

    /// <summary>
    /// Same load-then-map pattern as the control unit ID overload: unmatched order numbers are
    /// skipped and the result follows database order.
    /// </summary>
    public TerminalModuleData[] GetTerminalModulesByOrderNumber(IEnumerable<string> orderNumbers)
    {
        using var context = _dbContextProvider.GetDbContext();

        var result = context.TerminalModuleProducts
            .AsNoTracking()
            .Where(x => orderNumbers.Contains(x.OrderNumber))
            .ToArray()
            .Select(x => BuildTerminalModuleData(x))
            .ToArray();

        return result;
    }

    public DriveCliqHubData GetDriveCliqHubData(string driveCliqHubName)
    {
        using var context = _dbContextProvider.GetDbContext();

        var result = context.DriveCliqHubs
            .AsNoTracking()
            .FirstOrDefault(x => x.ShortName.Equals(driveCliqHubName));

        return BuildDriveCliqHubData(result);
    }

    public DriveCliqHubData GetDriveCliqHubDataFromOrderNumber(string orderNumber)
    {
        using var context = _dbContextProvider.GetDbContext();

        var result = context.DriveCliqHubs
            .AsNoTracking()
            .FirstOrDefault(x => x.OrderNumber.Equals(orderNumber));

        return BuildDriveCliqHubData(result);
    }

    /// <summary>
    /// Loads every CPU's series ID and order number and then filters in memory, because the series
    /// filter cannot be translated into SQL.
    /// </summary>
    public IList<string> GetSupportedCPUsMLFB()
    {
        using var context = _dbContextProvider.GetDbContext();

        var cpus = context.CentralProcessingUnitProducts
            .Select(x => new { x.SeriesId, x.OrderNumber })
            .ToList();

        if (cpus == null)
        {
            return Enumerable.Empty<string>().ToList();
        }

        return cpus
            .Where(x => _seriesFilter.IsAvailable(x.SeriesId))
            .Select(x => x.OrderNumber)
            .ToList();
    }

    /// <summary>
    /// Only the first matching motor module limitation is used, so the result holds at most one
    /// terminal module and is empty when nothing matches or the match has no unsupported module.
    /// </summary>
    public IList<TerminalModule> GetNonCompatibleTerminalModules(string momoOrderNumber, string shortOptions)
    {
        using var context = _dbContextProvider.GetDbContext();

        // First implementation -> only one possible input -> means also only one possible false output
        var result = context.MotorModuleLimitations
            .AsNoTracking()
            .FirstOrDefault(x => SizerDbFunctions.MatchOrderNumbersWithDot(momoOrderNumber, x.OrderNumber) &&
                                 SizerDbFunctions.MatchShortOptionsBasic(shortOptions, x.ShortOptions))
            ?.NonSupportedTerminalModule;

        if (result.HasValue)
        {
            return [result.Value.ToSizerTerminalModule()];
        }

        return [];
    }

    /// <summary>
    /// Finds the CPU-dependent data ID for the CPU series and control unit, falls back to a
    /// generation-based default, and then returns the terminal module combinations stored under
    /// that ID.
    /// </summary>
    public IEnumerable<ControlUnitCombinationData> GetSupportedTerminalModules(int? cpuSeriesId, int cuId)
    {
        using var context = _dbContextProvider.GetDbContext();

        int? cuCpuDependantDataId = null;

        if (cpuSeriesId.HasValue)
        {
            cuCpuDependantDataId = context.CpuCombinations
                .Where(x => x.CpuSeriesId == cpuSeriesId.Value && x.CuId == cuId)
                .FirstOrDefault()
                ?.CcddId;
        }

        if (!cuCpuDependantDataId.HasValue)
        {
            // SIZERE-2483: use hard-coded default (CU320-2 PN / CBC10)
            var controlUnitDb = context.ControlUnitProducts
                .AsNoTracking()
                .FirstOrDefault(x => x.InternalId == cuId);

            var cuCpuDependantDataDb = context.CuCpuDependantData
                .AsNoTracking();

            // A Gen3 control unit takes the DefaultFor3rdGen row. Any other generation, or a
            // control unit ID that is not found (Generation is null, so the comparison is true),
            // takes the DefaultFor2ndGen row.
            cuCpuDependantDataId = controlUnitDb?.Generation != CuGenerationDb.Gen3
                ? cuCpuDependantDataDb.FirstOrDefault(x => x.DefaultFor2ndGen)?.InternalId
                : cuCpuDependantDataDb.FirstOrDefault(x => x.DefaultFor3rdGen)?.InternalId;
        }

        // Reached only when neither the combination nor the matching default row exists.
        if (!cuCpuDependantDataId.HasValue)
        {
            // No CU Cpu dependant data -> no entries in CubCombinations
            return Array.Empty<ControlUnitCombinationData>();
        }

        // Combinations are built into data objects first, then the terminal module name filter
        // runs in memory after AsEnumerable.
        var result = context.ControlUnitCombinations
            .Where(x => x.CcddId == cuCpuDependantDataId.Value)
            .Select(x => BuildControlUnitCombinationData(x))
            .AsEnumerable()
            .Where(x => _seriesFilter.IsAvailableTerminalModule(x.TerminalModuleName))
            .ToArray();

        return result;
    }

    /// <summary>
    /// Looks up encoder limits for a frequency converter control unit, using fixed defaults when no
    /// row matches.
    /// </summary>
    public MaxEncoderCounts GetMaxEncoderCount(string orderNumber, string shortOptions)
    {
        using var context = _dbContextProvider.GetDbContext();

        FreqConvControlUnitDataDb result = null;
        // Question marks become dots so the stored pattern can be compared with dot matching; a
        // null order number stays null.
        var orderNumberWithDot = orderNumber?.Replace('?', '.');

        // Without short options, the first order-number match is used whatever short options it
        // stores.
        if (string.IsNullOrEmpty(shortOptions))
        {
            // Take just the first entry
            result = context.FreqConvControlUnitDatas
                .AsNoTracking()
                .FirstOrDefault(x => SizerDbFunctions.MatchOrderNumbersWithDot(orderNumberWithDot, x.OrderNumber));
        }
        else
        {
            result = context.FreqConvControlUnitDatas
                .AsNoTracking()
                .FirstOrDefault(x => SizerDbFunctions.MatchOrderNumbersWithDot(orderNumberWithDot, x.OrderNumber) &&
                                     SizerDbFunctions.MatchShortOptionsExtended(shortOptions, x.ShortOptions, string.Empty));
        }

        // With no matching row, each count defaults to 3 and DriveCliq encoders are allowed.
        if (result == null)
        {
            return new MaxEncoderCounts
            {
                EncoderCount = 3,
                EncoderCountDQ = 3,
                EncoderPerAxis = 3,
                DriveCliqEncoderAllowed = true,
            };
        }

        return new MaxEncoderCounts
        {
            EncoderCount = result.MaxEncoderCount,
            EncoderCountDQ = result.MaxEncoderCountForDQ,
            EncoderPerAxis = result.MaxEncoderCountPerAxis,
            DriveCliqEncoderAllowed = result.DriveCliqEncoderAllowed,
        };
    }

    #endregion Public

    #region Private

    /// <summary>
    /// The attribute tells nullable analysis that a non-null row always gives a non-null result.
    /// Missing consumption, power loss and dimensions become 0 before the cast, so those values are
    /// never null.
    /// </summary>
    [return: NotNullIfNotNull(nameof(dbObject))]
    private static ControlUnitData BuildControlUnitData(ControlUnitDb dbObject)
    {
        if (dbObject == null)
        {
            return null;
        }

        return new ControlUnitData(
            dbObject.InternalId,
            dbObject.OrderNumber,
            dbObject.ShortOptions,
            dbObject.SeriesId,
            dbObject.SeriesName,
            (SZDouble?)(dbObject.ElectronicsCurrentConsumption24V ?? 0),
            (SZDouble?)(dbObject.RatedPowerLoss ?? 0),
            dbObject.TemperatureSensorInputs,
            dbObject.MotionControlMaxAxes,
            (SZDouble?)(dbObject.Width ?? 0),
            (SZDouble?)(dbObject.Height ?? 0),
            (SZDouble?)(dbObject.Depth ?? 0),
            dbObject.DISockets,
            dbObject.DOSockets,
            dbObject.DIOSockets,
            dbObject.AISockets,
            dbObject.AOSockets,
            dbObject.FDISockets,
            dbObject.FDOSockets,
            dbObject.Name,
            dbObject.StartUtlization,
            dbObject.AdditionalUtlization,
            dbObject.UtilizationFactor,
            dbObject.HasConfig,
            dbObject.MaxAxesWithoutPerformanceExtensionUF,
            dbObject.MaxAxesWithoutPerformanceExtensionServo,
            dbObject.MaxAxesWithoutPerformanceExtensionVector,
            dbObject.MaxTerminalModuleWithCombi,
            dbObject.MaxTerminalModuleWithoutCombi,
            dbObject.CuType.ToSizerEnum(),
            dbObject.Generation.ToSizerEnum()
            );
    }

    /// <summary>
    /// Each nullable flag column is expanded through its ToSizer conversion, and a null column
    /// becomes an empty collection instead of null.
    /// </summary>
    private static ControlUnitCpuDependantData BuildControlUnitCpuDependantData(CuCpuDependantDataDb dbObject)
    {
        if (dbObject == null)
        {
            return null;
        }

        return new ControlUnitCpuDependantData(
            dbObject.InternalId,
            dbObject.DriveControlSupportedMethods == null ? [] : dbObject.DriveControlSupportedMethods.Value.ToSizerControlMode(),
            dbObject.FunctionModulesDriveControlled == null ? [] : dbObject.FunctionModulesDriveControlled.Value.ToSizerFunctionModule(),
            dbObject.FunctionModulesCPUControlled == null ? [] : dbObject.FunctionModulesCPUControlled.Value.ToSizerFunctionModule(),
            dbObject.AxisTypes == null ? [] : dbObject.AxisTypes.Value.ToSizerAxisType(),
            dbObject.FieldbusInterfaces == null ? [] : dbObject.FieldbusInterfaces.Value.ToSizerFieldbusInterface(),
            dbObject.SupportsCombi,
            dbObject.HighPerformanceAxisPerCU);
    }

    /// <summary>
    /// This is an instance method because it needs the series filter; it returns null both for a
    /// missing row and for a CPU whose series is not available.
    /// </summary>
    private CentralProcessingUnitData BuildCentralProcessingUnitData(CentralProcessingUnitDb dbObject, string orderNumber)
    {
        if (dbObject == null || !_seriesFilter.IsAvailable(dbObject.SeriesId))
        {
            return null;
        }

        return new CentralProcessingUnitData
        {
            OrderNumber = orderNumber,
            SeriesId = dbObject.SeriesId,
            SeriesName = dbObject.SeriesName,
            CpuType = dbObject.CpuType.ToSizerEnum(),
            MaxNxModules = dbObject.MaxNxModules,
            MaxNx10 = dbObject.MaxNx10,
            MaxNx15 = dbObject.MaxNx15,
            MaxCU3x0 = dbObject.MaxCU3x0,
            MaxCU = dbObject.MaxCU,
            CUIntegratedGen = GetCuGenerationEnum(dbObject.CUIntegratedGen),
            MaxCombiProducts = dbObject.MaxCombiProducts,
            CncSoftware = dbObject.CncSoftware,
            HighPerformanceAxisPerCPU = dbObject.HighPerformanceAxisPerCPU,
            CombiExpansionPulseFrequencyLimit = dbObject.CombiExpansionPulseFrequencyLimit,
        };
    }

    /// <summary>
    /// Maps the stored integer to a generation: 2 gives Gen2 and 3 gives Gen3, while null or any
    /// other value, such as 1, gives None.
    /// </summary>
    private ControlUnitGeneration GetCuGenerationEnum(int? generation)
    {
        if (!generation.HasValue)
        {
            return ControlUnitGeneration.None;
        }

        return generation switch
        {
            2 => ControlUnitGeneration.Gen2,
            3 => ControlUnitGeneration.Gen3,
            _ => ControlUnitGeneration.None,
        };
    }

    /// <summary>
    /// Unlike BuildControlUnitData, null dimensions, consumption and power loss become the SZDouble
    /// default value instead of an explicit 0.
    /// </summary>
    [return: NotNullIfNotNull(nameof(dbObject))]
    private static TerminalModuleData BuildTerminalModuleData(TerminalModuleDb dbObject)
    {
        if (dbObject == null)
        {
            return null;
        }

        return new TerminalModuleData(
            dbObject.OrderNumber,
            dbObject.ShortOptions,
            dbObject.ProductDescription,
            dbObject.SeriesName,
            dbObject.Name,
            dbObject.Type,
            dbObject.Width == null ? default : (SZDouble)dbObject.Width,
            dbObject.Height == null ? default : (SZDouble)dbObject.Height,
            dbObject.Depth == null ? default : (SZDouble)dbObject.Depth,
            dbObject.TemperatureSensorInputs,
            dbObject.ElectronicsCurrentConsumption24V == null ? default : (SZDouble)dbObject.ElectronicsCurrentConsumption24V,
            dbObject.PowerLoss == null ? default : (SZDouble)dbObject.PowerLoss,
            dbObject.DISockets,
            dbObject.DOSockets,
            dbObject.DIOSockets,
            dbObject.AISockets,
            dbObject.AOSockets,
            dbObject.FDISockets,
            dbObject.FDOSockets);
    }

    /// <summary>
    /// Null consumption and dimensions become the SZDouble default, and a missing hub gives null.
    /// </summary>
    private DriveCliqHubData BuildDriveCliqHubData(DriveCliqHubDb dbObject)
    {
        if (dbObject == null)
        {
            return null;
        }

        return new DriveCliqHubData(
            dbObject.OrderNumber,
            dbObject.ShortOptions,
            dbObject.Description,
            dbObject.ShortName,
            dbObject.ElectronicsCurrentConsumption24V == null ? default : (SZDouble)dbObject.ElectronicsCurrentConsumption24V,
            dbObject.Width == null ? default : (SZDouble)dbObject.Width,
            dbObject.Height == null ? default : (SZDouble)dbObject.Height,
            dbObject.Depth == null ? default : (SZDouble)dbObject.Depth);
    }

    /// <summary>
    /// Expects a non-null row; null CuCpuDependantData or TerminalModule navigations pass through
    /// the nested builders as null entries.
    /// </summary>
    private static ControlUnitCombinationData BuildControlUnitCombinationData(ControlUnitCombinationDb dbObject)
    {
        return new ControlUnitCombinationData(
            dbObject.CcddId,
            BuildControlUnitCpuDependantData(dbObject.CuCpuDependantData),
            dbObject.TerminalModuleName,
            BuildTerminalModuleData(dbObject.TerminalModule),
            dbObject.MaxAmountWithCombi,
            dbObject.MaxAmountWithoutCombi);
    }

    #endregion Private
}
