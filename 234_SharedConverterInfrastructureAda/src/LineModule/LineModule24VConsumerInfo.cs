namespace Shared.Converter.Infrastructure.Adapter.Interfaces.LineModule;

/// <summary>
/// Result of the LineModule24VSnapInPower.
/// </summary>
/// <param name="Id">Accessory id.</param>
/// <param name="OrderNumber">Accessory order number.</param>
public sealed record LineModule24VConsumerInfo(string Id, string OrderNumber);
