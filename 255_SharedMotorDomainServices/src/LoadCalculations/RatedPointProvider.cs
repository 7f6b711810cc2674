/*
 * Picks the rated point used for load calculations: systemic values when the planetary-gearbox
 * flag is set, otherwise the motor's own values.
 */
using System;
using Shared.Common.DomainModel.Commons;

namespace Shared.Motor.DomainServices.LoadCalculations;

public class RatedPointProvider : EqualityComparerBase<RatedPointProvider>, IRatedPointProvider
{
    public MotorRatedPoint GetMotorRatedPoint(double ratedSpeedMotor, double ratedTorqueMotor, double? ratedSpeedSystemic, 
        double? ratedTorqueSystemic, bool forPlanetaryGearBoxWithSystemicData)
    {
        // With the flag set, both systemic values are required and each missing one throws;
        // without it, the systemic arguments are ignored even if given.
        if (forPlanetaryGearBoxWithSystemicData)
        {
            if (!ratedSpeedSystemic.HasValue)
            {
                throw new ArgumentException("ratedSpeedSystemic");
            }

            if (!ratedTorqueSystemic.HasValue)
            {
                throw new ArgumentException("ratedTorqueSystemic");
            }

            return new MotorRatedPoint(ratedSpeedSystemic.Value, ratedTorqueSystemic.Value);
        }

        return new MotorRatedPoint(ratedSpeedMotor, ratedTorqueMotor);
    }

    /// <summary>
    /// Instances carry no state, so any two providers compare equal and share hash code 0.
    /// </summary>
    public override bool Equals(object obj)
    {
        var other = obj as RatedPointProvider;
        if (other == null)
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
