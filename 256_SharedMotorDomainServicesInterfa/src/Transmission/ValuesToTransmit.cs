/*
 * Carries one immutable set of speed, torque, acceleration and operation mode, set once through
 * the constructor and only read afterwards; no validation or conversion is applied.
 */
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.Motor.DomainServices.Interfaces.Transmission;

public class ValuesToTransmit
{
    public ValuesToTransmit(double speed, double torque, double acceleration, OperationMode operationMode)
    {
        Speed = speed;
        Torque = torque;
        Acceleration = acceleration;
        OperationMode = operationMode;
    }

    public double Speed { get; }
    public double Torque { get; }
    public double Acceleration { get; }
    public OperationMode OperationMode { get; }
}
