/*
 * Holds the providers found by the DriveCliq provider lookup and starts with an empty collection,
 * so a rejected input still yields a usable result. Clone passes the collection through
 * CloneEnumerable. Equals and GetHashCode both work on the whole Providers sequence, through
 * SequenceEqualSafe and GetEnumerableHashCode.
 */
using Shared.Common.DomainModel;
using Shared.DQ.DomainModel;

namespace Shared.DQ.ApplicationServices.SS_GetDriveCliqProviders;

public sealed class GetDriveCliqProvidersResult : ICloneable<GetDriveCliqProvidersResult>, IEquatable<GetDriveCliqProvidersResult>
{
    public GetDriveCliqProvidersResult()
    {
        Providers = Array.Empty<DQProviderInfo>();
    }

    public IEnumerable<DQProviderInfo> Providers { get; init; }

    public GetDriveCliqProvidersResult Clone()
    {
        return new GetDriveCliqProvidersResult
        {
            Providers = Providers.CloneEnumerable(),
        };
    }

    public override bool Equals(object? obj)
    {
        return ReferenceEquals(this, obj) || Equals(obj as GetDriveCliqProvidersResult);
    }

    public bool Equals(GetDriveCliqProvidersResult? other)
    {
        return other is not null && Providers.SequenceEqualSafe(other.Providers);
    }

    public override int GetHashCode()
    {
        return HashCode.Combine(Providers.GetEnumerableHashCode());
    }
}
