/*
 * Holds the result of the device-details operation, the device details and the connected CSM's
 * name, with value-style cloning, equality and hashing. Clone copies DeviceDetails with an empty
 * `with` expression and keeps a null DeviceDetails as null. Equals uses object.Equals, so a null
 * DeviceDetails on either side is compared without being dereferenced.
 */
using System.Collections.Immutable;

using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.DCLink.DomainModel.DcLink24V;

namespace Shared.DCLink.ApplicationServices.DcLink24V.SS_GetDeviceDetails;

/// <summary>
///     Result for operation <see cref="GetDeviceDetailsOperation" />.
/// </summary>
public sealed class GetDeviceDetailsResult : ICloneable<GetDeviceDetailsResult>,
                                             IEquatable<GetDeviceDetailsResult>
{
    /// <summary>
    ///     Device details.
    /// </summary>
    public required DeviceDetails DeviceDetails { get; init; }

    /// <summary>
    ///     Name of the CSM connected.
    /// </summary>
    public required string CsmDeviceName { get; init; }

    /// <inheritdoc />
    public GetDeviceDetailsResult Clone() => new()
            { DeviceDetails = DeviceDetails is null ? null! : DeviceDetails with { }, CsmDeviceName = CsmDeviceName };

    /// <inheritdoc />
    public override bool Equals(object? obj) => Equals(obj as GetDeviceDetailsResult);

    /// <inheritdoc />
    public bool Equals(GetDeviceDetailsResult? other) => other != null
                                                      && object.Equals(DeviceDetails, other.DeviceDetails)
                                                      && CsmDeviceName == other.CsmDeviceName;

    /// <inheritdoc />
    public override int GetHashCode()
    {
        // Combines the same two members that Equals compares, so equal results hash alike. A null
        // DeviceDetails or CsmDeviceName adds a fixed value instead of throwing.
        var hash = new HashCode();
        hash.Add(DeviceDetails);
        hash.Add(CsmDeviceName);
        return hash.ToHashCode();
    }
}
