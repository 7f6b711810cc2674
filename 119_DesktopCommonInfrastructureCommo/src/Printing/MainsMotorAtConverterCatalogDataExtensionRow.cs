/*
 * Holds one catalog data row with a name, an optional symbol, values at 50 Hz and 87 Hz, and a
 * derated value. All of them are display strings that stay settable after construction.
 */
namespace Desktop.Common.Infrastructure.Commons.Printing
{
    public class MainsMotorAtConverterCatalogDataExtensionRow
    {
        /// <summary>
        /// Leaves Symbol null, for rows that show no symbol.
        /// </summary>
        public MainsMotorAtConverterCatalogDataExtensionRow(string name, string value50Hz, string value87Hz, string deratedValue)
        {
            this.Name = name;
            this.Value50Hz = value50Hz;
            this.Value87Hz = value87Hz;
            this.DeratedValue = deratedValue;
        }

        /// <summary>
        /// Takes the same values as the four-argument constructor, plus the symbol.
        /// </summary>
        public MainsMotorAtConverterCatalogDataExtensionRow(string name, string symbol, string value50Hz, string value87Hz, string deratedValue)
        {
            this.Name = name;
            this.Symbol = symbol;
            this.Value50Hz = value50Hz;
            this.Value87Hz = value87Hz;
            this.DeratedValue = deratedValue;
        }

        public string Name { get; set; }

        public string Symbol { get; set; }

        public string Value50Hz { get; set; }

        public string Value87Hz { get; set; }

        public string DeratedValue { get; set; }
    }
}
