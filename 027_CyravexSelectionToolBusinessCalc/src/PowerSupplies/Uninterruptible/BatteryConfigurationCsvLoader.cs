/*
 * Builds the path to the battery configuration CSV under the application base directory and the
 * configured data folder, then turns each table row into a BatteryConfiguration after checking
 * that every required column header exists.
 */
using System.Data;
using Cyravex.Business.Configuration;
using Cyravex.IO;
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Business.Calculation.PowerSupplies.Uninterruptible;

internal class BatteryConfigurationCsvLoader
{
    private const string PowerSuppliesFolder = "PowerSupplies";
    private const string Ups8600ConfigurationsCsvFileName = "UPS8600Configurations.csv";
    // Column Names

    private const string Mlfb = "MLFB";
    private const string Count = "Anzahl";
    private const string Temperature = "Umgebungstemperatur";
    private const string Load = "Last";
    private const string BufferTime = "Pufferzeit in Minuten";
    private const string LongLife = "Lange Lebensdauer";
    private readonly string _filePath;
    /// <summary>
    /// Every name here must be present as a column; this is checked before any row is parsed.
    /// </summary>
    private readonly IReadOnlyList<string> _requiredColumns = new List<string>
    {
        Mlfb,
        Count,
        Temperature,
        Load,
        BufferTime,
        LongLife
    };

    public BatteryConfigurationCsvLoader(IConfiguration config)
    {
        var dataFolderPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, config.DataFolderPath);
        _filePath = Path.Combine(dataFolderPath, PowerSuppliesFolder, Ups8600ConfigurationsCsvFileName);
    }

    /// <summary>
    /// As an iterator, nothing is read until enumeration starts, and then the whole table is read
    /// and verified before the first row is yielded.
    /// </summary>
    public IEnumerable<BatteryConfiguration> LoadFromFile()
    {
        var table = CsvReader.CreateCsvReader(_filePath, true, ";").GetCsvContent();
        VerifyTableContents(table);

        foreach (DataRow row in table.Rows)
        {
            yield return ParseConfiguration(row);
        }
    }

    /// <summary>
    /// Count must parse as an integer or int.Parse throws; LongServiceLife is true only when the
    /// cell text is exactly "ja", so any other text, including a different case, counts as regular.
    /// </summary>
    private static BatteryConfiguration ParseConfiguration(DataRow row) => new()
    {
        Mlfb = row[Mlfb].ToString()!,
        Count = int.Parse(row[Count].ToString()!),
        EnvironmentalTemperature = ValueWithUnit.Create(row[Temperature].ToString(), Unit.DegreeCentiGrade),
        LongServiceLife = row[LongLife].ToString() == "ja",
        Load = ValueWithUnit.Create(row[Load].ToString(), Unit.Watt),
        BufferTime = ValueWithUnit.Create(row[BufferTime].ToString(), Unit.Minute)
    };

    private void VerifyTableContents(DataTable dataTable)
    {
        foreach (var columnName in _requiredColumns)
        {
            if (!dataTable.Columns.Contains(columnName))
            {
                throw new FormatException("CSV-File with UPS8600 battery configurations does not contain all expected columns.");
            }
        }
    }
}
