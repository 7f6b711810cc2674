namespace Desktop.Common.UI.DataTypes
{
    /// <summary>
    /// This class saves the min and max points of each series added to LineChart.
    /// </summary>
    public sealed class SeriesMinMaxPoints
    {
        /// <summary>
        /// Extremes of one series. Which axis they apply to is given by AxisId.
        /// </summary>
        public double YMin { get; set; }
        public double YMax { get; set; }
        public double XMin { get; set; }
        public double XMax { get; set; }

        public string AxisId { get; set; }
    }
}
