/*
 * Picks a derater implementation from the derating type. Only Clipping gets the clipping derater;
 * every other derating type falls through to the scaling derater, which alone also receives the
 * motor technology, while both receive the two curves, the coolant temperature provider and the
 * altitude.
 */
using Shared.Common.DomainModel.Commons.Curves.DataClasses;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Motor.DomainModel.Enums;

namespace Shared.Motor.DomainServices.EnvironmentalAdjustments;

public static class DeraterFactory
{

	/// <summary>
	/// Factory method to create the appropriate derater based on the derating type.
	/// </summary>
	public static IDerater CreateDerater(DeratingType deratingType, CurveData3D? deratingCurveHorizontal, CurveData3D? deratingCurveVertical, MotorTechnology motorTechnology, ICoolantTemperatureProvider? tempProvider, int altitude)
	{
		if (DeratingType.Clipping == deratingType)
		{
			return new ClippingDerater(deratingCurveHorizontal, deratingCurveVertical, tempProvider, altitude);
		}

		return new ScalingDerater(deratingCurveHorizontal, deratingCurveVertical, motorTechnology, tempProvider, altitude);
	}
}
