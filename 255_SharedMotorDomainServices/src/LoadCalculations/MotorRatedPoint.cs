/*
 * Immutable pair of a rated speed and rated torque, returned by the rated point provider.
 */
namespace Shared.Motor.DomainServices.LoadCalculations;

public class MotorRatedPoint
{
    public MotorRatedPoint(double ratedSpeed, double ratedTorque)
    {
        RatedSpeed = ratedSpeed;
        RatedTorque = ratedTorque;
    }

    public double RatedSpeed { get; }

    public double RatedTorque { get; }
}
