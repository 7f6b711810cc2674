/*
 * Holds ambient temperature and installation altitude as plain integers for motor printing.
 */
using Shared.Common.Infrastructure.Commons;

namespace Desktop.Motor.UI.Printing.ProxyClasses
{
	public class MotorOperatingConditionsData
	{
		#region Properties

		public int AmbientTemperature { get; set; }

		public int InstallationAltitude { get; set; }

		#endregion
	}
}
