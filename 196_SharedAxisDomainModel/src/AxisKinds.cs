/*
 * Shared preset AxisKind values, each built with an object initializer that sets a drive type and,
 * for one preset, the combi flag.
 */
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.Axis.DomainModel;

public static class AxisKinds
{
    public static readonly AxisKind SingleAxis = new()
    {
        DriveType = AxisDriveType.SingleAxis
    };

    public static readonly AxisKind ExtraLowVoltageSingleAxis = new()
    {
        DriveType = AxisDriveType.ExtraLowVoltageExternalAxis
    };

    public static readonly AxisKind CoupledSingleAxis = new()
    {
        DriveType = AxisDriveType.CoupledSingleAxis
    };

    public static readonly AxisKind MultiAxis = new()
    {
        DriveType = AxisDriveType.MultiAxis
    };

    /// <summary>
    /// Combi has the same MultiAxis drive type and differs only by IsCombi, so IsMulti and
    /// IsCoupledSingleOrMulti also return true for it.
    /// </summary>
    public static readonly AxisKind Combi = new()
    {
        DriveType = AxisDriveType.MultiAxis,
        IsCombi = true
    };
}
