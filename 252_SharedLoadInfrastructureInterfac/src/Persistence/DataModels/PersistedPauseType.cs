/*
 * Same members and order as the MotionProfile PersistedPauseType, so equal names share values.
 */
namespace Shared.Load.Infrastructure.Interfaces.Persistence.DataModels
{
    public enum PersistedPauseType
    {
        None,
        TorqueOff,
        Holding,
        Motoring
    }
}
