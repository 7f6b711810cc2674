/*
 * Power cable connector choices, valued 0 to 9 in declaration order.
 */
namespace Shared.Motor.DomainModel.Enums.AlienMotor
{
    public enum PowerCableConnector
    {
        M12SC,
        M17SC,
        M23SC,
        M40SC,
        M17FT,
        M23FT,
        M40FT,
        M58FT,
        TBox,
        Exposed
    }
}
