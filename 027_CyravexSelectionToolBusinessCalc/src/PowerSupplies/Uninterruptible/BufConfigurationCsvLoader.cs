/*
 * Locates the buffer module CSV under the application base directory and configured data folder,
 * checks that the four required column headers exist and parses each row into a BufConfiguration.
 */
using System.Data;
using Cyravex.Business.Configuration;
using Cyravex.IO;
using Cyravex.Shared.Units;

namespace Cyravex.SelectionTool.Business.Calculation.PowerSupplies.Uninterruptible;

internal class BufConfigurationCsvLoader
{
    private const string PowerSuppliesFolder = "PowerSupplies";
    private const string Ups8600ConfigurationsCsvFileName = "BUF8600Configurations.csv";
    // Column Names

    private const string Mlfb = "Mlfb";
    private const string Count = "Anzahl";
    private const string Load = "Last in Watt";
    private const string BufferTime = "Pufferzeit in Sekunden";
    private readonly string _filePath;
    private readonly IReadOnlyList<string> _requiredColumns = new List<string>
    {
        Mlfb,
        Count,
        Load,
        BufferTime
    };

    /// <summary>
    /// An absolute DataFolderPath replaces the base directory, since Path.Combine discards the
    /// parts before a rooted one.
    /// </summary>
    public BufConfigurationCsvLoader(IConfiguration config)
    {
        var dataFolderPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, config.DataFolderPath);
        _filePath = Path.Combine(dataFolderPath, PowerSuppliesFolder, Ups8600ConfigurationsCsvFileName);
    }

    /// <summary>
    /// The file is read only once enumeration begins, and a missing column throws FormatException
    /// before any row is returned.
    /// </summary>
    public IEnumerable<BufConfiguration> LoadFromFile()
    {
        var table = CsvReader.CreateCsvReader(_filePath, true, ";").GetCsvContent();
        VerifyTableContents(table);

        foreach (DataRow row in table.Rows)
        {
            yield return ParseConfiguration(row);
        }
    }

    /// <summary>
    /// Load is read as watts and buffer time as seconds, unlike the battery table's minutes; a
    /// non-integer count makes int.Parse throw.
    /// </summary>
    private static BufConfiguration ParseConfiguration(DataRow row) => new()
    {
        Mlfb = row[Mlfb].ToString()!,
        Count = int.Parse(row[Count].ToString()!),
        Load = ValueWithUnit.Create(row[Load].ToString(), Unit.Watt),
        BufferTime = ValueWithUnit.Create(row[BufferTime].ToString(), Unit.Second)
    };

    private void VerifyTableContents(DataTable dataTable)
    {
        foreach (var columnName in _requiredColumns)
        {
            if (!dataTable.Columns.Contains(columnName))
            {
                throw new FormatException("CSV-File with BUF8600 configurations does not contain all expected columns.");
            }
        }
    }
}
