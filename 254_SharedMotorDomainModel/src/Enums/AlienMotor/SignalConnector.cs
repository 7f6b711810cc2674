/*
 * Signal connector choices, valued 0 to 5 in declaration order.
 */
namespace Shared.Motor.DomainModel.Enums.AlienMotor
{
    public enum SignalConnector
    {
        M17SC,
        M23SC,
        M17FT,
        M23FT,
        RJ45,
        Exposed
    }
}
