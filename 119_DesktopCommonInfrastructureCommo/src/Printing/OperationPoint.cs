/*
 * Holds one operation point: legend symbol and state icon as image bytes, plus name, utilization,
 * speed, required torque and available torque texts.
 */
namespace Desktop.Common.Infrastructure.Commons.Printing
{
    public class OperationPoint
    {
        public byte[] LegendSymbol { get; set; }

        public string Name { get; set; }

        public byte[] State { get; set; }

        public string Utilization { get; set; }

        public string Speed { get; set; }

        public string RequiredTorque { get; set; }

        public string AvailableTorque { get; set; }
    }
}
