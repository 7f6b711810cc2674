/*
 * Builds a LinearMotorDerater from a LinearDeraterFactoryInput, passing its six values in
 * constructor order. The factory keeps no state, so any two instances compare equal and share one
 * hash code.
 */
using System;
using Shared.Common.DomainModel.Commons;

namespace Shared.Motor.DomainServices.EnvironmentalAdjustments;

public class LinearDeraterFactory : EqualityComparerBase<LinearDeraterFactory>, ILinearDeraterFactory, IDeraterFactory<LinearDeraterFactoryInput>
{
	public IDerater CreateDerater(LinearDeraterFactoryInput input)
	{
		// A null input fails here with ArgumentNullException rather than later inside the derater.
		if (input == null)
		{
			throw new ArgumentNullException(nameof(input));
		}
		return new LinearMotorDerater(input.DeratingCurveVertical, input.CoolantTemperatureProvider, input.Altitude, input.DeratingCurveAirGap, input.AirGap, input.NominalAirGap);
	}

	public override bool Equals(object obj)
	{
		if (!(obj is LinearDeraterFactory))
		{
			return false;
		}
		return true;
	}

	public override int GetHashCode()
	{
		return 0;
	}
}
