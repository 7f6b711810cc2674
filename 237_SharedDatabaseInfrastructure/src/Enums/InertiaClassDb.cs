/*
 * None is -1, so default(InertiaClassDb) is HighDynamicLowInertia, not None.
 */
namespace Shared.Database.Infrastructure.Enums;
public enum InertiaClassDb
{
    None = -1,
    HighDynamicLowInertia = 0,
    Compact = 1,
    HighInertia = 2
}
