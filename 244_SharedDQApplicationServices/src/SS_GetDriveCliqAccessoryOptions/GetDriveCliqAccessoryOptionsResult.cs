/*
 * Result of an accessory options lookup, holding an optional accessory type. A result without a
 * type reports itself as not valid.
 */
using System;
using Shared.Common.DomainModel;
using Shared.DQ.DomainModel.Enums;

namespace Shared.DQ.ApplicationServices.SS_GetDriveCliqAccessoryOptions;

public class GetDriveCliqAccessoryOptionsResult :
    ICloneable<GetDriveCliqAccessoryOptionsResult>,
    IEquatable<GetDriveCliqAccessoryOptionsResult>
{
    /// <summary>
    /// Null when no accessory type is present, and two such null results compare equal.
    /// </summary>
    public DriveCliqAccessoryType? AccessoryType { get; }

    /// <summary>
    /// Check IsValid before reading AccessoryType.Value, because reading Value on null throws
    /// InvalidOperationException.
    /// </summary>
    public bool IsValid => AccessoryType.HasValue;

    public GetDriveCliqAccessoryOptionsResult(
        DriveCliqAccessoryType? accessoryType) =>
        AccessoryType = accessoryType;

    public override bool Equals(object? obj)
        => Equals(obj as GetDriveCliqAccessoryOptionsResult);

    public bool Equals(GetDriveCliqAccessoryOptionsResult? other)
        => other is not null && AccessoryType == other.AccessoryType;

    public override int GetHashCode()
        => HashCode.Combine(AccessoryType);

    public GetDriveCliqAccessoryOptionsResult Clone()
        => new(AccessoryType);
}
