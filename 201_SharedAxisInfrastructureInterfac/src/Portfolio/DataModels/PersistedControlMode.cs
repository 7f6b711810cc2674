/*
 * Stored control modes, implicitly numbered 0 (Servo) through 3 (Vector_FW64).
 */
namespace Shared.Axis.Infrastructure.Interfaces.Portfolio.DataModels;

public enum PersistedControlMode
{
    Servo,
    Vector,
    V_f,
    Vector_FW64
}
