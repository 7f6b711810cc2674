using System.Runtime.CompilerServices;
using Newtonsoft.Json;

namespace Shared.Common.DomainModel.Commons.DriveCliq;

/// <summary>
/// Indicates whether the drives in a calculation are permitted to be configured in a DriveCLiQ-topology.
/// </summary>
public sealed record DqTopologyAvailabilityData : ICloneable<DqTopologyAvailabilityData>
{
    /// <summary>
    /// Whether the drives in a calculation are permitted to be configured in a DriveCLiQ-topology.
    /// </summary>
    public bool IsAvailable { get; init; }

    /// <summary>
    /// Error message IDs if the DriveCLiQ-topology is not available.
    /// </summary>
    public string[] ErrorMessages { get; init; }

    /// <summary>
    /// Error message IDs concatenated with "\r\n" to be returned from a property of type string.
    /// </summary>
    public string ConcatenatedErrorMessages => string.Join("\r\n", ErrorMessages);

    /// <summary>
    /// Initialization constructor for Json serialization.
    /// </summary>
    [JsonConstructor]
    public DqTopologyAvailabilityData()
    {
        // Starts empty so that ConcatenatedErrorMessages and Equals have a list to work on when
        // the JSON omits the messages.
        ErrorMessages = [];
    }


    /// <summary>
    /// Initialization constructor.
    /// </summary>
    public DqTopologyAvailabilityData(bool isAvailable, string[] errorMessageIds)
    {
        IsAvailable = isAvailable;
        // The array is stored as given, not copied, and must not be null, since string.Join throws
        // on a null array.
        ErrorMessages = errorMessageIds;
    }

    #region Clone & Copy
    /// <summary>
    /// The record copy constructor copies the array reference, so the clone shares the message
    /// array.
    /// </summary>
    DqTopologyAvailabilityData ICloneable<DqTopologyAvailabilityData>.Clone() => new(this);
    #endregion

    #region Additional boilerplate

    /// <summary>
    /// Replaces the record's reference comparison of the arrays with a comparison of message
    /// content.
    /// </summary>
    public bool Equals(DqTopologyAvailabilityData? other)
    {
        if (ReferenceEquals(this, other))
        {
            return true;
        }

        return other is not null &&
            IsAvailable == other.IsAvailable &&
            ErrorMessages.SequenceEqualSafe(other.ErrorMessages);
    }


    public override int GetHashCode()
    {
        // Hashes the message content to match Equals, so equal records give equal hash codes.
        return HashCode.Combine(IsAvailable, ErrorMessages.GetEnumerableHashCode());
    }
    #endregion

}
