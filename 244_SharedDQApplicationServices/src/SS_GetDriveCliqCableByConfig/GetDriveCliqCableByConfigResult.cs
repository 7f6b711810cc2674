/*
 * Result of a cable lookup by configuration, holding the connection article type and a read-only
 * list of cable results. Equality compares the type first, then compares the cable lists through
 * SequenceEqualSafe.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.DQ.DomainModel;

namespace Shared.DQ.ApplicationServices.SS_GetDriveCliqCableByConfig;

public sealed class GetDriveCliqCableByConfigResult :
    ICloneable<GetDriveCliqCableByConfigResult>,
    IEquatable<GetDriveCliqCableByConfigResult>
{
    public ArticleAtConnectionType ArticleType { get; }

    public IReadOnlyList<DriveCliqConfiguratorCableResult> Cables { get; }

    public GetDriveCliqCableByConfigResult(
        ArticleAtConnectionType articleType,
        IReadOnlyList<DriveCliqConfiguratorCableResult> cables)
    {
        ArticleType = articleType;
        // The list is stored as passed, not copied. If a mutable list is handed in, later changes
        // to it show through this result.
        Cables = cables;
    }

    public override bool Equals(object? obj) => Equals(obj as GetDriveCliqCableByConfigResult);

    public bool Equals(GetDriveCliqCableByConfigResult? other)
    {
        if (ReferenceEquals(this, other))
        {
            return true;
        }

        if (other is null)
        {
            return false;
        }

        // The cheap enum comparison runs first and short-circuits before the list comparison.
        return ArticleType == other.ArticleType
               && Cables
                   .SequenceEqualSafe(other.Cables);
    }

    /// <summary>
    /// The clone receives a new array built from the output of CloneEnumerable, so it never shares
    /// the original list object.
    /// </summary>
    public GetDriveCliqCableByConfigResult Clone()
        => new(ArticleType, Cables.CloneEnumerable()?.ToArray()!);

    /// <summary>
    /// Combines the same two fields that Equals compares.
    /// </summary>
    public override int GetHashCode() =>
        HashCode.Combine(
            ArticleType,
            Cables.GetEnumerableHashCode()
        );
}
