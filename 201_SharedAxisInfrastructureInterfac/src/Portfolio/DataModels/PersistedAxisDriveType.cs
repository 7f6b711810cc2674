/*
 * Stored axis drive types, implicitly numbered 0 (SingleAxis) to 4.
 */
namespace Shared.Axis.Infrastructure.Interfaces.Portfolio.DataModels;

public enum PersistedAxisDriveType
{
    SingleAxis,
    MultiAxis,
    CoupledSingleAxis,
    ExtraLowVoltageExternalAxis,
    ExtraLowVoltageIntegratedAxis
}
