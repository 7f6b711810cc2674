/*
 * Immutable provider description; the explicit interface Clone returns a with-copy and is
 * reachable only through ICloneable.
 */
using Shared.Common.DomainModel;

namespace Shared.DQ.DomainModel;

public sealed record DQProviderInfo : ICloneable<DQProviderInfo>
{
    public string DeviceId { get; init; }

    public string ProjectRepresentationPath { get; init; }

    public bool IsDQHubAllowed { get; init; }

    DQProviderInfo ICloneable<DQProviderInfo>.Clone()
    {
        return this with { };
    }
}
