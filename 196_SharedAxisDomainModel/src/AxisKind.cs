/*
 * Describes an axis by its drive type and three independent flags, and clones itself as a record
 * copy.
 */
namespace Shared.Axis.DomainModel;

using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.Enums;

public sealed record AxisKind : ICloneable<AxisKind>
{
    public required AxisDriveType DriveType { get; init; }

    public bool IsCombi {get; init;}

    public bool IsGantry {get; init;}

    public bool IsMainSub {get; init;}

    /// <summary>
    /// The empty with-expression yields a new record with the same property values.
    /// </summary>
    AxisKind ICloneable<AxisKind>.Clone() => this with { };
}
