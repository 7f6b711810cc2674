/*
 * Lists persisted function module performance levels numbered from one, so the value zero matches
 * no named member.
 */
namespace Shared.CE.Infrastructure.Interfaces.ControlUnit.Persistence.DataModels;

public enum PersistedFunctionModulePerformance
{
    Low = 1,

    Medium = 2,

    High = 3
}
