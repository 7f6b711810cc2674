/*
 * Holds nullable load, braking and maximum calculated current values for motor printing.
 */
namespace Desktop.Motor.UI.Printing.ProxyClasses
{
	public class MotorUtilizationData
	{
		#region Properties

		public double? MaximumCurrentForLoad { get; set; }
		public double? BrakingCurrent { get; set; }
		public double? MaximumCalculatedCurrent { get; set; }

		#endregion
	}
}
