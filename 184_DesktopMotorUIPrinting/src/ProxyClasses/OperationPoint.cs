/*
 * One row of an operation point table: legend symbol and state as raw bytes, the other columns as
 * ready-formatted strings.
 */
namespace Desktop.Motor.UI.Printing.ProxyClasses
{
	public class OperationPoint
	{

		#region Properties

		public byte[] LegendSymbol { get; set; }
		public string Name { get; set; }
		public byte[] State { get; set; }
		public string Utilization { get; set; }
		public string Speed { get; set; }
		public string RequiredTorque { get; set; }
		public string AvailableTorque { get; set; }

		#endregion
	}
}
