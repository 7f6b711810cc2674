namespace Shared.DCLink.DomainModel.DcLink24V;

/// <summary>
/// Represents the unique identifier to be used within DcLink for a Twin Bridge.
/// </summary>
/// <param name="LeftConsumerId">The id of the <see cref="DcLink24VConsumer" />'s Left Bridge.</param>
/// <param name="RightConsumerId">The id of the <see cref="DcLink24VConsumer" />'s Right Bridge.</param>
public sealed record TwinBridgeId(string LeftConsumerId, string RightConsumerId);
