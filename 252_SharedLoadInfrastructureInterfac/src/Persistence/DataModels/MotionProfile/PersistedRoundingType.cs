/*
 * Rounding choices; None is 0, so an unset value means no rounding.
 */
namespace Shared.Load.Infrastructure.Interfaces.Persistence.DataModels.MotionProfile
{
    public enum PersistedRoundingType
    {
        None,

        LinearByJerk,

        LinearByTime
    }
}
