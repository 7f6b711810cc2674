namespace Desktop.Common.Infrastructure.Commons.Printing
{
    /// <summary>
    /// This class holds the overview data for a single converter.
    /// </summary>
    public class ConverterOverviewData
    {
        /// <summary>
        /// Gets and sets the dossier converter header text.
        /// </summary>
        public string HeaderText { get; init; }

        /// <summary>
        /// Gets and sets the dossier product image.
        /// </summary>
        public byte[] ProductImage { get; init; }

        /// <summary>
        /// Gets and sets the dossier converter productData.
        /// </summary>
        public PrintableTableGeneric<ConverterOverviewDataRow, UtilizationTableHeader> TableData { get; init; }

        /// <summary>
        /// Gets or sets the DatasheetObject containing text, URL and image.
        /// </summary>
        public DatasheetObject DatasheetLink { get; init; }
    }
}
