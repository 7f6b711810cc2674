/*
 * Carries the request for the DriveCliq provider lookup as two collections, one of single-axis
 * entries and one of multi-axis entries, and both start empty. Clone builds a new instance and
 * passes each collection through CloneEnumerable. Equals uses SequenceEqualSafe on both
 * collections and GetHashCode uses GetEnumerableHashCode on both, so the two methods look at the
 * same data.
 */
using Shared.Common.DomainModel;
using Shared.DQ.ApplicationServices.SS_GetDriveCliqProviders.Input;

namespace Shared.DQ.ApplicationServices.SS_GetDriveCliqProviders;

public sealed class GetDriveCliqProvidersInput : ICloneable<GetDriveCliqProvidersInput>, IEquatable<GetDriveCliqProvidersInput>
{
    public GetDriveCliqProvidersInput()
    {
        // Empty arrays let the service walk both collections without work when a caller sets
        // neither. An init can still set null, and the service's CheckInput turns that into an
        // empty result.
        SingleAxisInputs = Array.Empty<SingleAxisInput>();
        MultiAxisInputs = Array.Empty<MultiAxisInput>();
    }

    public IEnumerable<SingleAxisInput> SingleAxisInputs { get; init; }

    public IEnumerable<MultiAxisInput> MultiAxisInputs { get; init; }

    public GetDriveCliqProvidersInput Clone()
    {
        return new GetDriveCliqProvidersInput
        {
            SingleAxisInputs = SingleAxisInputs.CloneEnumerable(),
            MultiAxisInputs = MultiAxisInputs.CloneEnumerable(),
        };
    }

    public override bool Equals(object? obj)
    {
        return ReferenceEquals(this, obj) || Equals(obj as GetDriveCliqProvidersInput);
    }

    public bool Equals(GetDriveCliqProvidersInput? other)
    {
        return other is not null
               && SingleAxisInputs.SequenceEqualSafe(other.SingleAxisInputs)
               && MultiAxisInputs.SequenceEqualSafe(other.MultiAxisInputs);
    }

    public override int GetHashCode()
    {
        return HashCode.Combine(
            SingleAxisInputs.GetEnumerableHashCode(),
            MultiAxisInputs.GetEnumerableHashCode());
    }
}
