/*
 * Lists the persisted control unit types. CU3x0 is the first member, so it is the enum's default
 * value.
 */
namespace Shared.CE.Infrastructure.Interfaces.ControlUnit.Persistence.DataModels;

public enum PersistedControlUnitType
{
    CU3x0,
    Integrated,
    NX10,
    NX15,
}
