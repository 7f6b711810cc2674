/*
 * Holds one operation point row: legend symbol bytes and torque, speed and utilization texts.
 */
namespace Desktop.Common.Infrastructure.Commons.Printing
{
    public class MotorOverviewOperationPointsRow
    {
        public byte[] LegendSymbol { get; set; }

        public string Torque { get; set; }

        public string Speed { get; set; }

        public string Utilization { get; set; }
    }
}
