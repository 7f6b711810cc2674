namespace Desktop.Common.Infrastructure.Commons.Printing
{
    /// <summary>
    /// Column names for the gear table; NearLoad and NearMotor are the column headers of the two
    /// value columns.
    /// </summary>
    public sealed class GearTableHeader : ITableHeader
    {
        /// <summary>
        /// Table header column name
        /// </summary>
        public string Symbol { get; init; }

        /// <summary>
        /// Table header column name
        /// </summary>
        public string Description { get; init; }

        /// <summary>
        /// Table header column name
        /// </summary>
        public string NearLoad { get; init; }

        /// <summary>
        /// Table header column name
        /// </summary>
        public string NearMotor { get; init; }
    }
}
