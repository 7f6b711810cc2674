/*
 * Extracts the peak load point from dimensioning results: the point's X becomes the speed and its
 * Y the required torque. It also takes the maximum curve's torque at that point and the
 * utilization there. Any missing link in the chain leaves the value null.
 */
namespace Desktop.Motor.UI.Printing.ProxyClasses
{
	public class MotorPeakValuesData
	{
		#region Properties

		public double? MaxTorqueAtSpeed { get; set; }

		public double? AvailableTorqueAtSpeed { get; set; }

		public double? MaxTorqueAtSpeedUtilization { get; set; }

		public double? AtSpeed { get; set; }


		#endregion

		#region Constructor

		public MotorPeakValuesData(Shared.Motor.DomainModel.MotorCompleteDimensioningData dimensioningData)
		{
			// Example: a peak load point of (1500, 12) gives AtSpeed 1500 and MaxTorqueAtSpeed 12.
			MaxTorqueAtSpeed = dimensioningData?.DimensioningResults?.PeakLoadPoint?.Y;
			AvailableTorqueAtSpeed = dimensioningData?.DimensioningResults?.MaxCurvePointAtPeakLoadPoint?.Y;
			MaxTorqueAtSpeedUtilization = dimensioningData?.DimensioningResults?.UtilizationAtPeakLoadPoint;
			AtSpeed = dimensioningData?.DimensioningResults?.PeakLoadPoint?.X;
		}

		#endregion
	}
}
