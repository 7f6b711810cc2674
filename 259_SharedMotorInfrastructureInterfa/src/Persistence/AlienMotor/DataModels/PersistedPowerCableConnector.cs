/*
 * Connector choices for alien motor power cables, read and set as nullable values; implicit values
 * run from M12SC 0 to Exposed 9.
 */
namespace Shared.Motor.Infrastructure.Interfaces.Persistence.AlienMotor.DataModels
{
    public enum PersistedPowerCableConnector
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
