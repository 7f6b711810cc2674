/*
 * Describes converting an axis to TargetKind based on ReferenceAxis.
 */
namespace Shared.Axis.DomainModel.Transformation.Descriptors;

using Shared.Common.DomainModel;

public sealed record AxisKindTransform(
    AxisKind TargetKind,
    AxisTransformData ReferenceAxis) : TransformDescriptor
{
    /// <summary>
    /// Acts as the record's copy constructor, so with-expressions also clone both members through
    /// CloneSafe.
    /// </summary>
    public AxisKindTransform(AxisKindTransform? other)
        : base(other)
    {
        this.TargetKind = other?.TargetKind.CloneSafe();
        this.ReferenceAxis = other?.ReferenceAxis.CloneSafe();
    }
}
