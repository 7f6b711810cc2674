using Shared.Common.DomainModel;

namespace Shared.DCLink.DomainServices;

/// <summary>
/// Input for CSM data provider
/// </summary>
public sealed record CsmDataProviderInput : ICloneable<CsmDataProviderInput>
{
    /// <summary>
    /// Installation altitude.
    /// </summary>
    public required int InstallationAltitude { get; init; }

    /// <summary>
    /// Order number.
    /// </summary>
    public required string OrderNumber { get; init; }

    /// <summary>
    /// Shallow copy through the record's copy constructor; callable only via
    /// ICloneable&lt;CsmDataProviderInput&gt;, not directly on the record.
    /// </summary>
    CsmDataProviderInput ICloneable<CsmDataProviderInput>.Clone() => this with { };
}
