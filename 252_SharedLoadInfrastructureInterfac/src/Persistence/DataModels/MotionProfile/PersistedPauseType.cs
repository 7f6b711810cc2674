/*
 * Pause behaviours; None is 0, so an unset value means no pause.
 */
namespace Shared.Load.Infrastructure.Interfaces.Persistence.DataModels.MotionProfile
{
    public enum PersistedPauseType
    {
        None,
        TorqueOff,
        Holding,
        Motoring
    }
}
