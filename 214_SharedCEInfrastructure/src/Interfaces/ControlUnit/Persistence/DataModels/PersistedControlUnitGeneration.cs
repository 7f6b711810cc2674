/*
 * Lists the persisted control unit generations. None is first, so it is the default value zero.
 */
namespace Shared.CE.Infrastructure.Interfaces.ControlUnit.Persistence.DataModels;

public enum PersistedControlUnitGeneration
{
    None,
    Gen2,
    Gen3
}
