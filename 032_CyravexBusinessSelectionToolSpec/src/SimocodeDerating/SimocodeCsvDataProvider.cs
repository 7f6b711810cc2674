/*
 * Loads the simocode rule grid from SimocodeProjectingRules.csv, a comma-separated file in an
 * IndustrialControls folder under the configured data folder.
 */
using System;
using System.Data;
using System.IO;
using Cyravex.Business.Configuration;
using Cyravex.IO;

namespace Cyravex.Business.SelectionTool.Specific.SimocodeDerating
{
    public class SimocodeCsvDataProvider : ISimocodeDataProvider
    {
        private const string CsvElementSeparator = ",";
        private const string CsvFileNameWithoutExtension = "SimocodeProjectingRules";

        private readonly IConfiguration _config;

        public SimocodeCsvDataProvider(IConfiguration configuration)
        {
            _config = configuration;
        }

        private string GetCsvFilePath()
        {
            // The data folder is resolved against the application base directory; if
            // DataFolderPath is rooted, Path.Combine drops the base directory and uses that path
            // as is.
            return Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, _config.DataFolderPath),
                "IndustrialControls",
                CsvFileNameWithoutExtension + ".csv");
        }

        public DataTable GetDataAsDataTable()
        {
            return GetDataTableFromCsv();
        }

        private DataTable GetDataTableFromCsv()
        {
            var path = GetCsvFilePath();
            // A missing file gives an empty table, which SimocodeConfigurationTableFactory turns
            // into a configuration with no entries.
            if (!File.Exists(path))
            {
                return new DataTable();
            }

            return CsvReader.CreateCsvReader(path, false, CsvElementSeparator).GetCsvContent();
        }
    }
}
