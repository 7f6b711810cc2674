/*
 * Connection type read by GetConnectionType; no member has 0, the default value.
 */
namespace Shared.Motor.Infrastructure.Interfaces.Persistence.DataModels
{
    public enum PersistedConnection
    {
        Star = 1,
        Delta = 2,
    }
}
