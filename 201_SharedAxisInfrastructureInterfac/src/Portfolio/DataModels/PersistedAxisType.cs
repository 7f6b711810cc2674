/*
 * Stored axis types with explicit numbers, so each member keeps its integer even if members are
 * reordered or inserted into the gaps.
 */
namespace Shared.Axis.Infrastructure.Interfaces.Portfolio.DataModels;

public enum PersistedAxisType
{
    PlcS71500SpeedAxis = 0,
    PlcS71500PositionAxis = 1,
    PlcS71500SynchronousAxis = 2,
    NcInterpolationAxis = 13,
    ExternalPlcAuxiliaryAxis = 14,
    NcInterpolationSpindle = 15,
    NcPositionAxis = 17,
    NcAuxiliarySpindle = 18,
    DriveControlledAxis = 19
}
