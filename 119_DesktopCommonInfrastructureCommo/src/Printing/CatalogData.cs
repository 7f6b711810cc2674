using System.Collections.Generic;

namespace Desktop.Common.Infrastructure.Commons.Printing
{
    /// <summary>
    /// Data generated from Bring-Item, to be printed as the
    /// catalog data section in the dossier.
    /// </summary>
    public class CatalogData : GeneralData
    {
        /// <summary>
        /// Data lines to be printed in the catalog data section.
        /// </summary>
        public List<CatalogDataRow> DataRows { get; set; }

        /// <summary>
        /// True, if any item already has a derated value.
        /// The derated column is only printed if at least one line could be derated.
        /// </summary>
        public bool HasDeratedValues { get; set; }
    }

    /// <summary>
    /// One line of the catalog data section with name, optional symbol, value and derated value.
    /// </summary>
    public class CatalogDataRow
    {
        /// <summary>
        /// Initializes a CatalogDataRow and sets basic values with no symbol defined.
        /// </summary>
        /// <param name="name">Name/Value pair to be printed.</param>
        /// <param name="value">Value/Value pair to be printed.</param>
        /// <param name="deratedValue">Derated/Value value to be printed.</param>
        public CatalogDataRow(string name, string value, string deratedValue)
        {
            // Symbol stays null with this constructor, so the printout must handle a missing
            // symbol.
            Name = name;
            Value = value;
            DeratedValue = deratedValue;
        }

        /// <summary>
        /// Initializes a CatalogDataRow with a name and a value only; there is no symbol and no derated value.
        /// </summary>
        public CatalogDataRow(string name, string value)
            : this(name, value, null)
        {
        }

        /// <summary>
        /// Initializes a CatalogDataRow and sets its values.
        /// </summary>
        /// <param name="name">Name/Value pair to be printed.</param>
        /// <param name="symbol">Symbol/Value pair to be printed.</param>
        /// <param name="value">Value/Value pair to be printed.</param>
        /// <param name="deratedValue">Derated/Value value to be printed.</param>
        public CatalogDataRow(string name, string symbol, string value, string deratedValue)
        {
            Name = name;
            Symbol = symbol;
            Value = value;
            DeratedValue = deratedValue;
        }

        /// <summary>
        /// The properties are settable, so rows can still be changed after construction.
        /// </summary>
        public string Name { get; set; }
        public string Symbol { get; set; }
        public string Value { get; set; }
        public string DeratedValue { get; set; }
    }
}
