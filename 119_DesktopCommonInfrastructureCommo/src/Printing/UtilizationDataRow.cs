/*
 * Holds one utilization row: name, actual value, limit, unit and an optional status icon. Rows can
 * be built empty and filled through the setters, or built complete through the second constructor.
 */
namespace Desktop.Common.Infrastructure.Commons.Printing
{
    public class UtilizationDataRow
    {
        public UtilizationDataRow() { }

        /// <summary>
        /// If no icon is passed, StatusIcon stays null, so the row is shown without a status image.
        /// </summary>
        public UtilizationDataRow(string name, string actualValue, string limitValue, string unit, byte[] statusIcon = null)
        {
            Name = name;
            ActualValue = actualValue;
            LimitValue = limitValue;
            Unit = unit;
            StatusIcon = statusIcon;
        }

        public string Name { get; set; }

        public string ActualValue { get; set; }

        public string LimitValue { get; set; }

        public string Unit { get; set; }

        public byte[] StatusIcon { get; set; }
    }
}
