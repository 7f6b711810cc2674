/*
 * Checks that a semicolon-separated product matrix file exists and reads it into a DataTable for
 * ConstraintLoader. The path is checked once at construction, so a missing file fails early with
 * FileNotFoundException.
 */
using System.Data;
using System.IO;
using Cyravex.IO;

namespace Cyravex.Talnedor.Product.Sidoor.Core.ConfigurationValidation
{
    class CsvProductMatrixProvider
    {
        private readonly string _productMatrixFilePath;
        private const string CsvElementSeparator = ";";

        public CsvProductMatrixProvider(string productMatrixFilePath)
        {
            if (!File.Exists(productMatrixFilePath))
            {
                throw new FileNotFoundException($"Could not find SIDOOR product matrix at {productMatrixFilePath}");
            }

            _productMatrixFilePath = productMatrixFilePath;
        }

        /// <summary>
        /// Reads the file again on every call; nothing is cached.
        /// </summary>
        public DataTable GetDataAsDataTable()
        {
            var reader = CsvReader.CreateCsvReader(_productMatrixFilePath, true, CsvElementSeparator);
            return reader.GetCsvContent();
        }
    }
}
