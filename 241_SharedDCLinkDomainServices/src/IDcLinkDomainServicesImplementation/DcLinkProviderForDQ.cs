/*
 * Holds a fixed list of DC links, hands it out on request, and supports element-wise cloning,
 * equality and hashing.
 */
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.DriveCliq.Dto;
using Shared.DQ.DomainServices.Interfaces;

namespace Shared.DCLink.DomainServices.IDcLinkDomainServicesImplementation;

public sealed class DcLinkProviderForDQ(IReadOnlyList<DcLinkForDQ> dcLinks) : IDcLinkProviderForDQ,
    ICloneable<IDcLinkProviderForDQ>, IEquatable<DcLinkProviderForDQ>
{
    private readonly IReadOnlyList<DcLinkForDQ> _dcLinks = dcLinks;

    public IDcLinkProviderForDQ Clone()
    {
        // Clones each link, and falls back to an empty array when CloneEnumerable yields null.
        return new DcLinkProviderForDQ(_dcLinks.CloneEnumerable()?.ToArray() ?? []);
    }

    public IEnumerable<DcLinkForDQ> ProvideDcLinks()
    {
        // Returns the stored list itself, not a copy.
        return _dcLinks;
    }

    public override bool Equals(object? obj) => Equals(obj as DcLinkProviderForDQ);

    public bool Equals(DcLinkProviderForDQ? other)
    {
        if (ReferenceEquals(this, other))
        {
            return true;
        }

        // Null is unequal; otherwise the lists are compared by content.
        return other is not null && _dcLinks.SequenceEqualSafe(other._dcLinks);
    }

    public override int GetHashCode() => HashCode.Combine(_dcLinks.GetEnumerableHashCode());
}
