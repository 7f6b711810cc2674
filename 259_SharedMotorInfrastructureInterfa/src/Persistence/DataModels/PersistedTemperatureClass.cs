/*
 * Temperature class read as a nullable value; UNKNOWN 0 is the default, and the other members
 * carry explicit non-sequential values.
 */
namespace Shared.Motor.Infrastructure.Interfaces.Persistence.DataModels
{
    public enum PersistedTemperatureClass
    {
        UNKNOWN = 0,
        B80K = 130,
        F105K = 155,
        H130K = 180,
    }
}
