/*
 * Carries the result of transforming one axis: its id, an optional portfolio selection and load
 * model type, and the updated article lists for the axis and its control unit. Equality and
 * hashing are written by hand so that the two arrays count as equal when their contents match, not
 * only when they are the same array instance.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;

namespace Shared.Common.DomainModel.Commons.Axis;

public sealed record AxisTransformResult : ICloneable<AxisTransformResult>
{
    public required string AxisId { get; set; }
    public PortfolioSelectionData? Portfolio { get; init; }
    public ModelType? LoadModelType { get; init; }

    public ImmutableArray<UpdateArticle.UpdatedDeviceArticles> UpdatedAxisArticles { get; init; } = [];

    public ImmutableArray<UpdateArticle.UpdatedDeviceArticles>
        UpdatedControlUnitArticles { get; init; } = [];

    AxisTransformResult ICloneable<AxisTransformResult>.Clone()
    {
        // The empty with expression copies each member value into a new record; the objects those
        // members refer to are not duplicated.
        return this with { };
    }

    public bool Equals(AxisTransformResult? other)
    {
        if (ReferenceEquals(this, other))
        {
            return true;
        }

        if (other == null)
        {
            return false;
        }

        return AxisId == other.AxisId &&
               EqualityComparer<PortfolioSelectionData?>.Default.Equals(Portfolio, other.Portfolio) &&
               LoadModelType == other.LoadModelType &&
               UpdatedAxisArticles.SequenceEqualSafe(other.UpdatedAxisArticles) &&
               UpdatedControlUnitArticles.SequenceEqualSafe(other.UpdatedControlUnitArticles);
    }

    public override int GetHashCode()
    {
        // The arrays go in as content hashes, so records that Equals treats as equal by their
        // contents also get the same hash.
        return HashCode.Combine(AxisId,
                                Portfolio, LoadModelType, UpdatedAxisArticles.GetEnumerableHashCode(),
                                UpdatedControlUnitArticles.GetEnumerableHashCode());
    }
}
