/*
 * Extension predicates that classify a nullable AxisKind by its DriveType; for a null kind each of
 * them returns false.
 */
using Shared.Common.DomainModel.Commons.Enums;

namespace Shared.Axis.DomainModel;

public static class AxisKindExtensions
{
    public static bool IsCoupledSingle(this AxisKind? kind)
    {
        return kind?.DriveType == AxisDriveType.CoupledSingleAxis;
    }

    public static bool IsMulti(this AxisKind? kind)
    {
        return kind?.DriveType == AxisDriveType.MultiAxis;
    }

    public static bool IsCoupledSingleOrMulti(this AxisKind? kind)
    {
        return kind.IsCoupledSingle() || kind.IsMulti();
    }

    public static bool IsExtraLowVoltageSingle(this AxisKind? kind)
    {
        // The ?? turns a null kind into false instead of a null bool.
        return kind?.DriveType.IsExtraLowVoltage() ?? false;
    }
}
