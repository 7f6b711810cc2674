namespace Cyravex.IO.Excel.ValueObjects
{
    /// <summary>
    /// Represent a chart information in Excel
    /// </summary>
    public class ChartCell
    {
        /// <summary>
        /// The chart type
        /// </summary>
        public ChartType ChartType { get; set; }

        /// <summary>
        /// The chart width
        /// </summary>
        public int XSize { get; set; }

        /// <summary>
        /// The chart height
        /// </summary>
        public int YSize { get; set; }

        /// <summary>
        /// The chart header
        /// </summary>
        public string ChartHeader { get; set; }

        /// <summary>
        /// The initial column to search for content. Default is the column next to current cell position.
        /// </summary>
        public string StartDataColumnPosition { get; set; } 

        /// <summary>
        /// The initial row to search for content in given Excelsheet position. Default is the column next to current cell position.
        /// </summary>
        public int StartDataRowPosition { get; set; }

        /// <summary>
        /// The col-Index to search for content in given Excelsheet position. Default is the first cell on given position.
        /// </summary>
        public string EndDataColumnPosition { get; set; }

        /// <summary>
        /// The initial row to search for content in given Excelsheet position. Default is the first cell on given position.
        /// </summary>
        public int EndDataRowPosition { get; set; }
    }
}
