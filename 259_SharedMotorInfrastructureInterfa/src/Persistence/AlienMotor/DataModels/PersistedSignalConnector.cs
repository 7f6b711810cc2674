/*
 * Signal connector for alien motors; values are implicit, from M17SC 0 to Exposed 5.
 */
namespace Shared.Motor.Infrastructure.Interfaces.Persistence.AlienMotor.DataModels
{
    public enum PersistedSignalConnector
    {
        M17SC,
        M23SC,
        M17FT,
        M23FT,
        RJ45,
        Exposed
    }
}
