/*
 * Transmission kinds; None is 0 and the default, SimpleGear is 1.
 */
namespace Shared.Load.Infrastructure.Interfaces.Persistence.DataModels
{
    public enum PersistedTransmissionTypes
    {
        None,
        SimpleGear
    }
}
