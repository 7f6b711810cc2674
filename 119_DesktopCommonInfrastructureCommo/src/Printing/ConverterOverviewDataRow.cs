namespace Desktop.Common.Infrastructure.Commons.Printing
{
    /// <summary>
    /// This class holds the data of a single overview table row for a converter.
    /// </summary>
    public class ConverterOverviewDataRow
    {
        #region properties

        /// <summary>
        /// Gets the row header.
        /// </summary>
        public string RowHeader { get; }

        /// <summary>
        /// Gets the required value.
        /// </summary>
        public string Required { get; }

        /// <summary>
        /// Gets the available value.
        /// </summary>
        public string Available { get; }

        /// <summary>
        /// Gets the utilization value.
        /// </summary>
        public string Utilization { get; }

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="ConverterOverviewDataRow"/> class.
        /// </summary>
        /// <param name="rowHeader">The row header.</param>
        /// <param name="required">The required value.</param>
        /// <param name="available">The available value.</param>
        /// <param name="utilization">The utilization value.</param>
        public ConverterOverviewDataRow(string rowHeader, string required, string available, string utilization)
        {
            // All four values are read-only after construction, so each row is fixed once it is
            // built.
            RowHeader = rowHeader;
            Required = required;
            Available = available;
            Utilization = utilization;
        }
    }
}
