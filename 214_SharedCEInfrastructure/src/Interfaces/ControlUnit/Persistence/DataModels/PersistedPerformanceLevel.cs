/*
 * Persisted performance levels from Xxlow to Expert. Undefined is -1, which leaves zero, the
 * default, for Xxlow.
 */
namespace Shared.CE.Infrastructure.Interfaces.ControlUnit.Persistence.DataModels;

public enum PersistedPerformanceLevel
{
    Undefined = -1,

    Xxlow = 0,
    Xlow = 1,
    Low = 2,
    Medium = 3,
    High = 4,
    Expert = 5
}
