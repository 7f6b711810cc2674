/*
 * Chooses whether a persisted load value is given as power or torque.
 */
namespace Shared.Load.Infrastructure.Interfaces.Persistence.DataModels.LoadCycle
{
    public enum PersistedInputType
    {
        Power,
        Torque
    }
}
