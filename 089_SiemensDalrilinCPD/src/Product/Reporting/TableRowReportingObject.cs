namespace Siemens.Dalrilin.CPD.Product.Reporting
{
    /// <summary>
    /// Row of a reporting table.
    /// </summary>
    public class TableRowReportingObject
    {
        /// <summary>
        /// Ctor
        /// </summary>
        /// <param name="value1">Value 1</param>
        /// <param name="value2">Value 2</param>
        public TableRowReportingObject(string value1, string value2)
        {
            // Two-column row; Value3 and Value4 stay null.
            Value1 = value1;
            Value2 = value2;
        }

        /// <summary>
        /// Ctor for tables with 4 columns.
        /// </summary>
        /// <param name="value1">Value 1</param>
        /// <param name="value2">Value 2</param>
        /// <param name="value3">Value 3</param>
        /// <param name="value4">Value 4</param>
        public TableRowReportingObject(string value1, string value2, string value3, string value4)
        {
            // Four-column row; all values are taken as given, null included.
            Value1 = value1;
            Value2 = value2;
            Value3 = value3;
            Value4 = value4;
        }

        /// <summary>
        /// Value 1.
        /// </summary>
        public string Value1 { get; }

        /// <summary>
        /// Value 2.
        /// </summary>
        public string Value2 { get; }

        /// <summary>
        /// Value 3.
        /// </summary>
        public string Value3 { get; }

        /// <summary>
        /// Value 4.
        /// </summary>
        public string Value4 { get; }
    }

}
