/*
 * Holds a current consumption value and a maximum, each paired with its own validity flag; the
 * constructor sets all four and nothing else here changes them.
 */
namespace Cyravex.Business.SelectionTool.Services
{
	public class CurrentConsumptionInfo
	{
		public CurrentConsumptionInfo( double currentConsumption, bool currentConsumptionValid, double currentConsumptionMax, bool currentConsumptionMaxValid )
		{
			CurrentConsumptionMaxValid = currentConsumptionMaxValid;
			CurrentConsumptionMax = currentConsumptionMax;
			CurrentConsumptionValid = currentConsumptionValid;
			CurrentConsumption = currentConsumption;
		}

		public double CurrentConsumption { get; private set; }

		public double CurrentConsumptionMax { get; private set; }

		public bool CurrentConsumptionMaxValid { get; private set; }

		public bool CurrentConsumptionValid { get; private set; }
	}
}
