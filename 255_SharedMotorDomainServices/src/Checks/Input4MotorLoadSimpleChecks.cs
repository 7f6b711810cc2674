/*
 * Immutable input pairing a motor's maximum torque and speed, held as SZDouble, with the maximum
 * torque and speed the load puts on the motor, held as plain doubles. All four are set only
 * through the constructor.
 */
namespace Shared.Motor.DomainServices.Checks;

using Siemens.Sizer.Significance;

public class Input4MotorLoadSimpleChecks
{
    public Input4MotorLoadSimpleChecks(SZDouble maxTorqueMotor,
                                       SZDouble maxSpeedMotor,
                                       double maxTorqueLoadOnMotor,
                                       double maxSpeedLoadOnMotor)
    {
        MaxTorqueMotor = maxTorqueMotor;
        MaxSpeedMotor = maxSpeedMotor;
        MaxTorqueLoadOnMotor = maxTorqueLoadOnMotor;
        MaxSpeedLoadOnMotor = maxSpeedLoadOnMotor;
    }
    public SZDouble MaxTorqueMotor { get; }
    public SZDouble MaxSpeedMotor { get; }
    public double MaxTorqueLoadOnMotor { get; }
    public double MaxSpeedLoadOnMotor { get; }
}
