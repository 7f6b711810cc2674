/*
 * Inertia classes returned as a list by GetInertiaClasses; Unknown 0 is the default.
 */
namespace Shared.Motor.Infrastructure.Interfaces.Persistence.DataModels
{
    public enum PersistedInertiaClass
    {
        Unknown = 0,
        Any = 1,
        HighDynamicLowInertia = 2,
        Compact = 3,
        HighInertia = 4,
    }
}
