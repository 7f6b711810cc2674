/*
 * Selects battery module configurations for an uninterruptible supply from a table of rows, each
 * giving a part number, a module count, an ambient temperature, a load, a buffer time and a
 * long-service-life flag. The constructor materializes the rows once and splits them into
 * long-life and regular lists, and every query only reads those lists. Matching first narrows to
 * the lowest listed load level at or above the requested load, then to the requested temperature
 * and enough buffer time, and finally takes the fewest modules. The min and max buffer-time
 * queries reuse the same load-level step.
 */
using System.Diagnostics.CodeAnalysis;
using Cyravex.Business.Configuration;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Business.Calculation.PowerSupplies.Uninterruptible;

internal class BatteryCalculationService : IBatteryCalculationService
{
    private readonly IList<BatteryConfiguration> _possibleLongServiceConfigurations;
    private readonly IList<BatteryConfiguration> _possibleRegularConfigurations;
    private readonly IList<BatteryConfiguration> _allPossibleConfigurations;

    public BatteryCalculationService(IEnumerable<BatteryConfiguration> configurations)
    {
        // ToList enumerates the source once here, so a lazily loaded CSV is read and parsed during
        // construction and any parse error surfaces from this constructor.
        _allPossibleConfigurations = configurations.ToList();
        _possibleLongServiceConfigurations = _allPossibleConfigurations.Where(config => config.LongServiceLife).ToList();
        _possibleRegularConfigurations = _allPossibleConfigurations.Where(config => !config.LongServiceLife).ToList();
    }

    public static BatteryCalculationService CreateFromCsv(IConfiguration config)
    {
        var csvLoader = new BatteryConfigurationCsvLoader(config);
        return new BatteryCalculationService(csvLoader.LoadFromFile());
    }

    public IEnumerable<Tuple<string, int>> GetClosestMatchingConfigurations(
        ValueWithUnit environmentalTemperature,
        ValueWithUnit loadToBuffer,
        ValueWithUnit bufferTimeInMinutes,
        bool? longServiceLife = null)
    {
        // null asks for both kinds: a long-life match comes first, then a regular one, so up to
        // two tuples result; true stops after the long-life match, and false goes straight to the
        // regular one.
        if (longServiceLife is null or true)
        {
            var battery = GetBestMatch(environmentalTemperature, loadToBuffer, bufferTimeInMinutes, _possibleLongServiceConfigurations);
            if (battery is not null)
            {
                yield return new (battery.Mlfb, battery.Count);
            }
        }

        if (longServiceLife == true)
        {
            yield break;
        }

        var match = GetBestMatch(environmentalTemperature, loadToBuffer, bufferTimeInMinutes, _possibleRegularConfigurations);
        if (match is not null)
        {
            yield return new Tuple<string, int>(match.Mlfb, match.Count);
        }
    }

    public IEnumerable<ValueWithUnit> GetTemperatureValues()
    {
        return _allPossibleConfigurations.Select(config => config.EnvironmentalTemperature).Distinct();
    }

    public IEnumerable<ValueWithUnit> GetLoadValues()
    {
        return _allPossibleConfigurations.Select(config => config.Load).Distinct();
    }

    public ValueWithUnit GetMinBufferTime()
    {
        // Min returns null on an empty list, so with no rows the result is a null value in minutes
        // rather than an exception.
        return _allPossibleConfigurations.Min(cfg => cfg.BufferTime) ?? ValueWithUnit.CreateNull(Unit.Minute);
    }

    public ValueWithUnit GetMinBufferTime(ValueWithUnit loadConstraint, ValueWithUnit temperatureConstraint)
    {
        var validConfigs = _allPossibleConfigurations.Where(config => config.EnvironmentalTemperature == temperatureConstraint);

        return ConfigurationsWithNextHigherLoadLevel(loadConstraint, validConfigs).Min(cfg => cfg.BufferTime) ??
               ValueWithUnit.CreateNull(Unit.Minute);
    }

    public ValueWithUnit GetMaxBufferTime()
    {
        return _allPossibleConfigurations.Max(cfg => cfg.BufferTime) ?? ValueWithUnit.CreateNull(Unit.Minute);
    }

    public ValueWithUnit GetMaxBufferTime(ValueWithUnit loadConstraint, ValueWithUnit temperatureConstraint, bool? longServiceLife = null)
    {
        // true picks the long-life rows, false the regular rows, null all rows.
        var configBase = longServiceLife.HasValue
            ? longServiceLife.Value ? _possibleLongServiceConfigurations : _possibleRegularConfigurations
            : _allPossibleConfigurations;

        var validConfigs = configBase.Where(config => config.EnvironmentalTemperature == temperatureConstraint);

        return ConfigurationsWithNextHigherLoadLevel(loadConstraint, validConfigs).Max(cfg => cfg.BufferTime) ??
               ValueWithUnit.CreateNull(Unit.Minute);
    }

    public ValueWithUnit GetBufferTime(string mlfb, int count, ValueWithUnit environmentalTemperature,
        ValueWithUnit loadToBuffer)
    {
        return _allPossibleConfigurations
            .FirstOrDefault(c => c.Mlfb == mlfb && c.Count == count && c.EnvironmentalTemperature == environmentalTemperature && c.Load == loadToBuffer)
            ?.BufferTime ?? ValueWithUnit.CreateNull(Unit.Minute);
    }

    [SuppressMessage("Style", "IDE0046:Konvertieren in bedingten Ausdruck")]
    public bool HasLongServiceLife(string mlfb)
    {
        // The long-life list is checked first, so a part number in both lists reports true; one in
        // neither throws.
        if (_possibleLongServiceConfigurations.Any(c => c.Mlfb == mlfb))
        {
            return true;
        }

        if (_possibleRegularConfigurations.Any(c => c.Mlfb == mlfb))
        {
            return false;
        }

        throw new ArgumentOutOfRangeException($"No data available for {mlfb}. Is it a BAT8600 battery module?");
    }

    private BatteryConfiguration? GetBestMatch(
        ValueWithUnit environmentalTemperature,
        ValueWithUnit loadToBuffer,
        ValueWithUnit bufferTimeInMinutes,
        IList<BatteryConfiguration> configurations)
    {
        var closestLoadViableConfiguration = ConfigurationsWithNextHigherLoadLevel(loadToBuffer, configurations);
        // Temperature must match exactly, not the nearest listed value; for a 150 W load with rows
        // at 100, 200 and 400 W only the 200 W rows remain, and of those only rows at this
        // temperature with at least the requested buffer time are kept.
        var configsWithMatchingConstraints = closestLoadViableConfiguration?.Where(config => environmentalTemperature == config.EnvironmentalTemperature && config.BufferTime >= bufferTimeInMinutes);

        // Fewest modules wins, ties keep the first row in table order, and an empty set gives
        // null.
        return configsWithMatchingConstraints?.OrderBy(config => config.Count).FirstOrDefault();
    }

    private static IEnumerable<BatteryConfiguration> ConfigurationsWithNextHigherLoadLevel(ValueWithUnit loadToBuffer, IEnumerable<BatteryConfiguration> configurations)
    {
        // Rows below the requested load are dropped, the rest are grouped by load and the smallest
        // group is taken, so a load above every listed level yields an empty sequence.
        var filteredConfigs =
            configurations
                .Where(cfg => cfg.Load >= loadToBuffer)
                .GroupBy(cfg => cfg.Load)
                .OrderBy(grp => grp.Key)
                .FirstOrDefault();

        return filteredConfigs ?? Enumerable.Empty<BatteryConfiguration>();
    }
}
