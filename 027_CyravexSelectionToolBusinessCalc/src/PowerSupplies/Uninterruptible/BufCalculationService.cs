/*
 * Answers the same selection queries as the battery service, but for buffer modules, whose table
 * rows carry only a part number, a count, a load and a buffer time in seconds. The constructor
 * drops rows according to a module limit and keeps the rest in one list. Matching picks the lowest
 * listed load level at or above the request, then the shortest buffer time there that is still
 * long enough. It then returns every row that shares that load and buffer time.
 */
using Cyravex.Business.Configuration;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Business.Calculation.PowerSupplies.Uninterruptible;

internal class BufCalculationService : IBatteryCalculationService
{
    private readonly IList<BufConfiguration> _allPossibleConfigurations;

    public BufCalculationService(IEnumerable<BufConfiguration> configurations, int maxAmountOfModules)
    {
        var filteredConfigurations = FilterThroughMaxAmountOfModules(configurations, maxAmountOfModules);
        _allPossibleConfigurations = filteredConfigurations.ToList();
    }

    /// <summary>
    /// Rows are grouped by buffer time and load; a group with more rows than maxAmountOfModules is
    /// dropped whole, and in the kept groups any row whose Count exceeds the limit is dropped too.
    /// With a limit of 3, a group of four rows vanishes, while in a group of two rows with counts 2
    /// and 5 only the count-2 row stays.
    /// </summary>
    private IEnumerable<BufConfiguration> FilterThroughMaxAmountOfModules(IEnumerable<BufConfiguration> configurations, int maxAmountOfModules)
    {
        return configurations
            .GroupBy(x => (string)$"{x.BufferTime};{x.Load}")
            .Where(x => x.Count() <= maxAmountOfModules)
            .SelectMany(x => x)
            .Where(x => x.Count <= maxAmountOfModules);
    }

    public static BufCalculationService CreateFromCsv(int maxAmountOfModules, IConfiguration config)
    {
        var indexByOneCsvLoader = new BufConfigurationCsvLoader(config);
        return new BufCalculationService(indexByOneCsvLoader.LoadFromFile(), maxAmountOfModules);
    }
    
    public IEnumerable<Tuple<string, int>> GetClosestMatchingConfigurations(
        ValueWithUnit environmentalTemperature,
        ValueWithUnit loadToBuffer,
        ValueWithUnit bufferTimeInMinutes,
        bool? longServiceLife = null)
    {
        // oneMatch only fixes the load and buffer time; the answer is every row at that pair, so
        // several part numbers and counts can come back.
        var oneMatch = GetBestMatch(loadToBuffer, bufferTimeInMinutes, _allPossibleConfigurations);

        if (oneMatch is null)
        {
            yield break;
        }

        var otherMatches = _allPossibleConfigurations.Where(x =>
            x.BufferTime == oneMatch.BufferTime &&
            x.Load == oneMatch.Load
        );

        foreach (var otherMatch in otherMatches)
        {
            yield return Tuple.Create(otherMatch.Mlfb, otherMatch.Count);
        }
    }

    public IEnumerable<ValueWithUnit> GetTemperatureValues()
    {
        // BufConfiguration has no temperature, so this always yields an empty sequence.
        yield break;
    }

    public IEnumerable<ValueWithUnit> GetLoadValues()
    {
        return _allPossibleConfigurations.Select(config => config.Load).Distinct();
    }

    public ValueWithUnit GetMinBufferTime()
    {
        // Fallbacks here carry seconds, matching the unit the loader gives buffer times.
        return _allPossibleConfigurations.Min(cfg => cfg.BufferTime) ?? ValueWithUnit.CreateNull(Unit.Second);
    }

    public ValueWithUnit GetMinBufferTime(ValueWithUnit loadConstraint, ValueWithUnit temperatureConstraint)
    {
        return ConfigurationsWithNextHigherLoadLevel(loadConstraint, _allPossibleConfigurations).Min(cfg => cfg.BufferTime) ??
               ValueWithUnit.CreateNull(Unit.Second);
    }

    public ValueWithUnit GetMaxBufferTime()
    {
        return _allPossibleConfigurations.Max(cfg => cfg.BufferTime) ?? ValueWithUnit.CreateNull(Unit.Second);
    }

    public ValueWithUnit GetMaxBufferTime(ValueWithUnit loadConstraint, ValueWithUnit temperatureConstraint, bool? longServiceLife = null)
    {
        return ConfigurationsWithNextHigherLoadLevel(loadConstraint, _allPossibleConfigurations).Max(cfg => cfg.BufferTime) ??
               ValueWithUnit.CreateNull(Unit.Second);
    }

    public ValueWithUnit GetBufferTime(string mlfb, int count, ValueWithUnit environmentalTemperature, ValueWithUnit loadToBuffer)
    {
        return _allPossibleConfigurations
            .FirstOrDefault(c => c.Mlfb == mlfb && c.Count == count && c.Load == loadToBuffer)
            ?.BufferTime ?? ValueWithUnit.CreateNull(Unit.Second);
    }
    /// <summary>
    /// Always false, because BufConfiguration has no long-service flag.
    /// </summary>
    public bool HasLongServiceLife(string mlfb)
    {
        return false;
    }

    private BufConfiguration? GetBestMatch(
        ValueWithUnit loadToBuffer,
        ValueWithUnit bufferTimeInMinutes,
        IList<BufConfiguration> configurations)
    {
        var closestLoadViableConfiguration = ConfigurationsWithNextHigherLoadLevel(loadToBuffer, configurations);
        var configsWithMatchingConstraints = closestLoadViableConfiguration?.Where(config => config.BufferTime >= bufferTimeInMinutes);

        // Unlike the battery service, this orders by buffer time, not module count, so the
        // shortest sufficient time wins; a null result ends GetClosestMatchingConfigurations with
        // no items.
        return configsWithMatchingConstraints?.OrderBy(config => config.BufferTime).FirstOrDefault();
    }

    private static IEnumerable<BufConfiguration> ConfigurationsWithNextHigherLoadLevel(ValueWithUnit loadToBuffer,
        IEnumerable<BufConfiguration> configurations)
    {
        var filteredConfigs =
            configurations
                .Where(cfg => cfg.Load >= loadToBuffer)
                .GroupBy(cfg => cfg.Load)
                .OrderBy(grp => grp.Key)
                .FirstOrDefault();

        return filteredConfigs ?? Enumerable.Empty<BufConfiguration>();
    }
}
