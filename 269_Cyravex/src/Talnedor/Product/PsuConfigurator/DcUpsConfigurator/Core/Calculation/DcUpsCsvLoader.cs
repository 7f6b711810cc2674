/*
 * Reads a semicolon-separated CSV into a DataTable, checks that every expected column is present,
 * turns each row into a BatteryConfigurationData record and then merges rows that share battery,
 * category, count, buffer voltage and main-module set into one EditableBatteryConfiguration. Each
 * merged row adds its capacity-over-age values, keyed by that row's temperature and current, to
 * the configuration's capacity map. Reading and column checking run as soon as GetConfigurations
 * is called. Parsing and merging are lazy iterators, so a number-format error in a row surfaces
 * only during enumeration, and each new enumeration parses the table again.
 */
using System.Data;
using System.Globalization;
using System.IO;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.IO;
using Cyravex.Shared.Units;

namespace Cyravex.Talnedor.Product.PsuConfigurator.DcUpsConfigurator.Core.Calculation;

internal class DcUpsCsvLoader : IBatteryConfigurationLoader
{
    /// <summary>
    /// Only stores the path; the file is opened when GetConfigurations is called, and its file name
    /// is also attached to every capacity entry added.
    /// </summary>
    public DcUpsCsvLoader(string filePath)
    {
        _filePath = filePath;
    }

    public IEnumerable<IBatteryConfiguration> GetConfigurations()
    {
        // Columns are later looked up by header name, so the file needs a header line carrying
        // exactly those names.
        var csvReader = CsvReader.CreateCsvReader(_filePath, true, ";");
        var dataTable = csvReader.GetCsvContent();
        // Throws FormatException before any row is parsed if a required column is missing, so the
        // column indexers in ParseToBatConfigData never meet an absent column.
        VerifyTableContents(dataTable);

        var batConfigData = ParseToBatConfigData(dataTable);

        return CreateBatteryConfigurationsFrom(batConfigData);
    }

    private IEnumerable<IBatteryConfiguration> CreateBatteryConfigurationsFrom(IEnumerable<BatteryConfigurationData> batConfigData)
    {
        // Sorting by every grouping key puts all rows of one configuration next to each other,
        // which the single-pass merge below depends on; unsorted, one configuration spread over
        // the file would be emitted more than once.
        var ordered = batConfigData
            .OrderBy(bcd => bcd.Mlfb)
            .ThenBy(bcd => bcd.Category)
            .ThenBy(bcd => bcd.Count)
            .ThenBy(bcd => bcd.BufferVoltage)
            .ThenBy(bcd => AsAlphabeticallySortedString(bcd.SuitableForMainModuleMlfbs));

        // Placeholder with an empty Mlfb; the IsNullOrEmpty checks keep it from ever being
        // yielded.
        var configuration = new EditableBatteryConfiguration();
        foreach (var dataSet in ordered)
        {
            if (IsDataForDifferentConfiguration(dataSet, configuration))
            {
                if (!string.IsNullOrEmpty(configuration.Mlfb))
                    yield return configuration;

                // TotalCapacity and Priority come from the first row of each group, since they are
                // not part of the grouping key; later rows of the group only add capacity points.
                configuration = new EditableBatteryConfiguration
                {
                    Mlfb = dataSet.Mlfb,
                    Category = dataSet.Category,
                    Count = dataSet.Count,
                    MinimumBufferVoltage = dataSet.BufferVoltage.As(Unit.Volt),
                    SuitableForMainModuleMlfbs = dataSet.SuitableForMainModuleMlfbs,
                    TotalCapacity = dataSet.TotalCapacity.As(Unit.MilliAmpereHour),
                    Priority = dataSet.Priority
                };
            }

            AddCapacityData(configuration, dataSet, _filePath);
        }

        // Emits the last group, for which the loop never sees a following key change.
        if (!string.IsNullOrEmpty(configuration.Mlfb))
            yield return configuration;
    }

    /// <summary>
    /// Sets have no order, so their sorted entries are concatenated into one sort key that places
    /// equal sets side by side; for example {"b", "a"} becomes "ab".
    /// </summary>
    private string AsAlphabeticallySortedString(IEnumerable<string> mlfbs) => mlfbs
        .OrderBy(s => s)
        .Aggregate(string.Empty, (result, next) => result + next);

    private static void AddCapacityData(EditableBatteryConfiguration configuration, BatteryConfigurationData dataSet, string filePath)
    {
        var fileName = Path.GetFileName(filePath);
        // Each entry maps a battery age to a remaining capacity percentage; together with the
        // row's temperature and current it forms one lookup point, so a configuration merged from
        // several rows holds a grid over temperature, current and age.
        foreach (var kvp in dataSet.CapacityReductionMapping)
        {
            var parameters = new BatteryParameters(dataSet.AmbientTemperature.As(Unit.DegreeCentiGrade),
                dataSet.Current.As(Unit.Ampere),
                kvp.Key.AsUnit(Unit.Year));
            configuration.Capacities.Add(parameters, kvp.Value.AsUnit(Unit.Percent), fileName);
        }
    }

    /// <summary>
    /// Compares the sets with SetEquals, so sets equal in content count as the same configuration
    /// regardless of the order in which they were built.
    /// </summary>
    private static bool IsDataForDifferentConfiguration(BatteryConfigurationData dataSet, EditableBatteryConfiguration configuration)
    {
        return dataSet.Mlfb != configuration.Mlfb ||
               !dataSet.SuitableForMainModuleMlfbs.SetEquals(configuration.SuitableForMainModuleMlfbs) ||
               dataSet.Category != configuration.Category ||
               dataSet.Count != configuration.Count ||
               dataSet.BufferVoltage.As(Unit.Volt) != configuration.MinimumBufferVoltage;
    }

    private static IEnumerable<BatteryConfigurationData> ParseToBatConfigData(DataTable dataTable)
    {
        foreach (DataRow row in dataTable.Rows)
        {
            // Only the text before the first space of the battery cell is kept, so "X Y" yields
            // "X".
            var mlfb = row[BatteryColumn].ToString()!.Split(' ')[0];
            var data = new BatteryConfigurationData
            {
                Category = ParseCategory(row[CategoryColumn].ToString()!),
                Mlfb = Mlfbs.FormatMlfbForTst(mlfb),
                SuitableForMainModuleMlfbs = MainModulesEntryToMlfbs(row[BasicUnitColumn].ToString()!).ToHashSet(),
                Count = int.Parse(row[BatteryCountColumn].ToString()!, CultureInfo.InvariantCulture),
                AmbientTemperature = int.Parse(row[TemperatureColumn].ToString()!, CultureInfo.InvariantCulture),
                BufferVoltage = int.Parse(row[VoltageColumn].ToString()!, CultureInfo.InvariantCulture),
                TotalCapacity = double.Parse(row[TotalCapacityColumn].ToString()!, NumberStyles.Any, CultureInfo.InvariantCulture),
                Current = double.Parse(row[DischargeCurrentColumn].ToString()!, NumberStyles.Any, CultureInfo.InvariantCulture),
                Priority = int.Parse(row[PriorityColumn].ToString()!, CultureInfo.InvariantCulture)
            };
            // Ages 0 to MaxAge inclusive, matching the J0 to J8 capacity columns listed in
            // _requiredColumns.
            for (var i = 0; i <= MaxAge; i++)
            {
                // Other characters are stripped first; a cell left empty fails TryParse, and a
                // value below double.Epsilon is dropped too, so that age is absent from the map
                // rather than stored as zero capacity.
                if (double.TryParse(ExtractNumber(row[$"J{i}_{CapacityColumn}"].ToString()!), NumberStyles.Any,
                        CultureInfo.InvariantCulture, out var capacity) &&
                    !(capacity < double.Epsilon))
                {
                    data.CapacityReductionMapping.Add(i.As(Unit.Year), capacity.As(Unit.Percent));
                }
            }

            yield return data;
        }
    }

    /// <summary>
    /// Keeps digits, '.' and ',' and drops everything else, including any minus sign, so "80 %"
    /// becomes "80".
    /// </summary>
    private static string ExtractNumber(string fromString) =>
        new(fromString.Where(c => char.IsDigit(c) || c.Equals('.') || c.Equals(',')).ToArray());

    /// <summary>
    ///     Split comma-separated string and return all not empty sub-strings
    /// </summary>
    /// <param name="commaSeparatedMlfbList">Input string, for example:"   mlfb1, mlfb2, ,mlfb3"</param>
    /// <returns>An enumeration of  comma-separated, non empty and white-spaced removed sub-strings</returns>
    private static IEnumerable<string> MainModulesEntryToMlfbs(string commaSeparatedMlfbList) =>
        commaSeparatedMlfbList
            .Split(',')
            .Select(s => s.Trim())
            .Where(s => !string.IsNullOrWhiteSpace(s))
            .Select(Mlfbs.FormatMlfbForTst);

    /// <summary>
    /// Exact, case-sensitive match; any other text, including an empty cell, falls back to
    /// Standard.
    /// </summary>
    private static ConfigurationType ParseCategory(string categoryString) => categoryString switch
    {
        "Long-Life" => ConfigurationType.LongLifetime,
        "Extreme Temperature" => ConfigurationType.ExtremeTemperature,
        _ => ConfigurationType.Standard
    };

    private void VerifyTableContents(DataTable dataTable)
    {
        // The duration column names include their leading and trailing spaces, so the header must
        // carry them as well.
        if (_requiredColumns.Any(column => !dataTable.Columns.Contains(column)))
            throw new FormatException(
                "CSV-File with UPS1600 battery configurations does not contain all expected columns.");
    }

    /// <summary>
    /// Highest battery age in years read from the capacity columns.
    /// </summary>
    private const int MaxAge = 8;
    private const string CategoryColumn = "Category";
    private const string BasicUnitColumn = "Basic Unit";
    private const string BatteryColumn = "Battery Module";
    private const string BatteryCountColumn = "Battery Anzahl";
    private const string TemperatureColumn = "Temp";
    private const string VoltageColumn = "Entladeschlussspannung";
    private const string DischargeCurrentColumn = "Entladestrom Total";
    private const string CapacityColumn = "Kapazitaetsentnahme";
    private const string DischargeDurationColumn = "Entladedauer";
    private const string PriorityColumn = "Prioritaet";
    private const string TotalCapacityColumn = "Total Kapazitaet";
    private readonly string _filePath;
    private readonly IReadOnlyList<string> _requiredColumns = new List<string>
    {
        CategoryColumn,
        BasicUnitColumn,
        BatteryColumn,
        PriorityColumn,
        BatteryCountColumn,
        TotalCapacityColumn,
        TemperatureColumn,
        VoltageColumn,
        DischargeCurrentColumn,
        $"J0_{CapacityColumn}",
        $"J1_{CapacityColumn}",
        $"J2_{CapacityColumn}",
        $"J3_{CapacityColumn}",
        $"J4_{CapacityColumn}",
        $"J5_{CapacityColumn}",
        $"J6_{CapacityColumn}",
        $"J7_{CapacityColumn}",
        $"J8_{CapacityColumn}",
        $" J0_{DischargeDurationColumn} ",
        $" J1_{DischargeDurationColumn} ",
        $" J2_{DischargeDurationColumn} ",
        $" J3_{DischargeDurationColumn} ",
        $" J4_{DischargeDurationColumn} ",
        $" J5_{DischargeDurationColumn} ",
        $" J6_{DischargeDurationColumn} ",
        $" J7_{DischargeDurationColumn} ",
        $" J8_{DischargeDurationColumn} "
    };

    /// <summary>
    /// Holds one parsed CSV row; CreateBatteryConfigurationsFrom merges several of these into one
    /// EditableBatteryConfiguration.
    /// </summary>
    private sealed class BatteryConfigurationData
    {
        public ConfigurationType Category { get; set; }
        public string Mlfb { get; set; }
        public int Count { get; set; }
        public HashSet<string> SuitableForMainModuleMlfbs { get; set; }
        public int AmbientTemperature { get; set; }
        public int BufferVoltage { get; set; }
        public double Current { get; set; }
        public double TotalCapacity { get; set; }
        public int Priority { get; set; }

        /// <summary>
        /// Battery age in years to remaining capacity in percent; only ages with a positive parsed
        /// value are present.
        /// </summary>
        public Dictionary<ValueWithUnit, ValueWithUnit> CapacityReductionMapping { get; } = new();
    }
}
