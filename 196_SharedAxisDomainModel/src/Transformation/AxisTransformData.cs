/*
 * Carries one axis's id, kind, portfolio selection and optional group ids as input to
 * transformations.
 */
namespace Shared.Axis.DomainModel.Transformation;

using Shared.Axis.DomainModel;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.Axis;

public sealed record AxisTransformData : ICloneable<AxisTransformData>
{
    public AxisTransformData()
    {
    }

    /// <summary>
    /// Kind and portfolio go through CloneSafe rather than being copied as references. A null
    /// source leaves every property null.
    /// </summary>
    public AxisTransformData(AxisTransformData? other)
    {
        this.Id = other?.Id;
        this.AxisKind = other?.AxisKind.CloneSafe();
        this.Portfolio = other?.Portfolio.CloneSafe();
        this.MultiAxisGroupId = other?.MultiAxisGroupId;
        this.DcLinkId = other?.DcLinkId;
        this.GroupId = other?.GroupId;
    }
    public required string Id { get; init; }
    public required AxisKind AxisKind { get; init; }
    public required PortfolioSelectionData Portfolio { get; init; }
    public string? MultiAxisGroupId { get; init; }
    public string? DcLinkId { get; init; }
    public string? GroupId { get; init; }

    /// <summary>
    /// The with-expression runs the copy constructor above, so the clone also gets CloneSafe copies
    /// of kind and portfolio.
    /// </summary>
    AxisTransformData ICloneable<AxisTransformData>.Clone() => this with { };
}
