/*
 * Wraps the list of configurator results returned for an accessory query. Two results are equal
 * when their list contents compare equal through SequenceEqualSafe, not when they share the same
 * list reference.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Shared.Common.DomainModel;
using Shared.DQ.DomainModel;

namespace Shared.DQ.ApplicationServices.SS_GetDriveCliqAccessory;

public class GetDriveCliqAccessoryResult(
    List<DriveCliqConfiguratorResult> accessories)
    : ICloneable<GetDriveCliqAccessoryResult>, IEquatable<GetDriveCliqAccessoryResult>
{
    public List<DriveCliqConfiguratorResult> Accessories { get; } = accessories;

    public override bool Equals(object? obj)
        => Equals(obj as GetDriveCliqAccessoryResult);

    public bool Equals(GetDriveCliqAccessoryResult? other)
        => other is not null
        && Accessories
           .SequenceEqualSafe(other.Accessories);

    /// <summary>
    /// ToList gives the clone its own List object, so adding to or removing from one result's
    /// Accessories leaves the other unchanged.
    /// </summary>
    public GetDriveCliqAccessoryResult Clone()
        => new(Accessories.CloneEnumerable().ToList());

    /// <summary>
    /// The null-conditional operator lets a result holding a null list still produce a hash code.
    /// </summary>
    public override int GetHashCode()
        => HashCode.Combine(Accessories?.GetEnumerableHashCode());
}
