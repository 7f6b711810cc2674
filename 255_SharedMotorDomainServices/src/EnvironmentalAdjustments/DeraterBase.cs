/*
 * Holds horizontal and vertical derating curves, an installation altitude and a coolant
 * temperature provider. Each getter reads a derating factor from its curve at that altitude and at
 * the provider's temperature. The temperature is fetched from the provider on every call rather
 * than stored, so it follows whatever the provider returns at that moment.
 */
using Shared.Common.DomainModel.Commons.Curves;
using Shared.Common.DomainModel.Commons.Curves.DataClasses;
using Shared.Common.DomainModel.Commons.GuardClauses;

namespace Shared.Motor.DomainServices.EnvironmentalAdjustments;

public class DeraterBase
{
	private readonly ICoolantTemperatureProvider? _coolantTemperatureProvider;
	private readonly int _altitude;
	private CurveData3D? DeratingCurveHorizontal { get; }
	private CurveData3D? DeratingCurveVertical { get; }

	public DeraterBase(
		CurveData3D? deratingCurveHorizontal,
		CurveData3D? deratingCurveVertical,
		ICoolantTemperatureProvider? tempProvider,
		int altitude)
	{
		// Checked here so that the null-forgiving provider calls in the getters hold; the curves
		// themselves may be null.
		Precondition.IsNotNull(tempProvider, nameof(tempProvider));

		DeratingCurveHorizontal = deratingCurveHorizontal;
		DeratingCurveVertical = deratingCurveVertical;
		_coolantTemperatureProvider = tempProvider;
		_altitude = altitude;
	}

	public double GetDeratingFactorHorizontal()
	{
		return DetermineDeratingFactorForAmbientConditions(DeratingCurveHorizontal, _altitude, _coolantTemperatureProvider!.GetCoolantTemperature());
	}

	public double GetDeratingFactorVertical()
	{
		return DetermineDeratingFactorForAmbientConditions(DeratingCurveVertical, _altitude, _coolantTemperatureProvider!.GetCoolantTemperature());
	}

	internal static double DetermineDeratingFactorForAmbientConditions(CurveData3D deratingCurve, double installationAltitude, double coolantTemperature)
	{
		// A missing curve means no derating, so the neutral factor 1.0 is returned instead of
		// looking anything up.
		if (deratingCurve == null)
		{
			return 1.0;
		}

		var derateFaktor = Curve3D.GetDeratingFactorOrZero(deratingCurve, installationAltitude, coolantTemperature);

		return derateFaktor.Item1;
	}
}
