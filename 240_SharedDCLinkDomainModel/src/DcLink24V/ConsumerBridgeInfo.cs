namespace Shared.DCLink.DomainModel.DcLink24V;

/// <summary>
///     Consumer bridge info
/// </summary>
public record ConsumerBridgeInfo(
    string ConsumerId,
    BridgeInfo LeftBridge,
    BridgeInfo RightBridge);
