namespace Desktop.Common.Infrastructure.Commons.Printing
{
    /// <summary>
    /// Column names for the DQ connections table, in the same order as the DqConnectionsRow cells,
    /// plus the table title. The property names Lenght and RecommendedLenght match those in
    /// DqConnectionsRow.
    /// </summary>
    public class DqConnectionsTableHeader : ITableHeader
    {
        /// <summary>
        /// Header column name
        /// </summary>
        public string Numbering { get; init; }

        /// <summary>
        /// Header column name
        /// </summary>
        public string From { get; init; }

        /// <summary>
        /// Header column name
        /// </summary>
        public string FromPort { get; init; }

        /// <summary>
        /// Header column name
        /// </summary>
        public string To { get; init; }

        /// <summary>
        /// Header column name
        /// </summary>
        public string ToPort { get; init; }

        /// <summary>
        /// Header column name
        /// </summary>
        public string Lenght { get; init; }

        /// <summary>
        /// Header column name
        /// </summary>
        public string RecommendedLenght { get; init; }

        /// <summary>
        /// Header column name
        /// </summary>
        public string Comment { get; init; }

        /// <summary>
        /// Header column name
        /// </summary>
        public string Status { get; init; }

        /// <summary>
        /// Header column name
        /// </summary>
        public string Title { get; init; }
    }
}
