/*
 * Reads the voltage limit entry speed from a curve by finding the speed at which it reaches the
 * given torque; the current argument is not used.
 */
using Shared.Common.DomainModel.Commons.Curves;

namespace Shared.Motor.DomainServices.FieldWeakeningCalculations;

public class VoltageLimitProviderSyncWithCurve: IVoltageLimitProvider
{
	public ICurve2DAccessor VoltageLimitCurve { get; }

	public VoltageLimitProviderSyncWithCurve(ICurve2DAccessor voltageLimitCurve)
	{
		VoltageLimitCurve = voltageLimitCurve;
	}

	public double? GetVoltageLimitEntrySpeed(double torque, double iq)
	{
		if (VoltageLimitCurve == null)
		{
			return null;
		}

		var (getVoltageLimitSuccess, voltageLimitSpeeds) = VoltageLimitCurve.GetXFromY(torque);
		// If the torque is never reached, the curve's smallest speed is returned. Several matching
		// speeds are ambiguous and give null.
		if (!getVoltageLimitSuccess)
		{
			return VoltageLimitCurve.GetMinX();
		}

		if (voltageLimitSpeeds.Count == 1)
		{
			return voltageLimitSpeeds[0];
		}
		else
		{
			return null;
		}
	}
}
