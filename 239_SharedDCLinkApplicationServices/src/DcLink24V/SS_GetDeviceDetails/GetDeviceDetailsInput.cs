/*
 * Carries the inputs of the device-details operation as a value object: the DC-link 24V consumers
 * data, the consumers data of each CSM and the selected arrangement item. The DC-link data is
 * copied when it is assigned and the selected item when the input is cloned. Equality and hashing
 * combine all three members.
 */
using System.Collections.Immutable;

using Shared.Common.DomainModel;
using Shared.DCLink.DomainModel.Arrangement;
using Shared.DCLink.DomainServices.DcLink24V;

namespace Shared.DCLink.ApplicationServices.DcLink24V.SS_GetDeviceDetails;

/// <summary>
///     Input for operation <see cref="GetDeviceDetailsOperation" />.
/// </summary>
public sealed class GetDeviceDetailsInput : ICloneable<GetDeviceDetailsInput>,
                                            IEquatable<GetDeviceDetailsInput>
{
    /// <summary>
    /// Backing field for DcLinkData, written only by its init accessor.
    /// </summary>
    private ConsumersData _dcLinkData;

    /// <summary>
    ///     DC-link 24V consumers data.
    /// </summary>
    public required ConsumersData DcLinkData
    {
        get => _dcLinkData;
        // Stores a clone of the assigned data, so this input keeps its own instance rather than
        // the caller's. Clone depends on this: assigning DcLinkData = DcLinkData there passes
        // through this accessor and copies the data.
        init => _dcLinkData = value.Clone();
    }

    /// <summary>
    ///     Array of CSMs consumers data.
    /// </summary>
    public required ImmutableArray<ConsumersData> CsmsData { get; init; }

    /// <summary>
    ///     Selected item.
    /// </summary>
    public required ArrangementItem SelectedItem { get; init; }

    /// <inheritdoc />
    public GetDeviceDetailsInput Clone() => new()
        {
            DcLinkData   = DcLinkData,
            CsmsData     = CsmsData,
            SelectedItem = SelectedItem.CloneSafe()
        };

    /// <inheritdoc />
    public override bool Equals(object? obj) => Equals(obj as GetDeviceDetailsInput);

    /// <inheritdoc />
    public bool Equals(GetDeviceDetailsInput? other) => other != null
                                                     && DcLinkData.Equals(other.DcLinkData)
                                                     && CsmsData.SequenceEqualSafe(other.CsmsData)
                                                     && SelectedItem.Equals(other.SelectedItem);

    /// <inheritdoc />
    public override int GetHashCode()
    {
        var hash = new HashCode();
        hash.Add(DcLinkData);
        // The array is hashed through GetEnumerableHashCode, to pair with the element-wise
        // SequenceEqualSafe comparison in Equals.
        hash.Add(CsmsData.GetEnumerableHashCode());
        hash.Add(SelectedItem);
        return hash.ToHashCode();
    }
}
