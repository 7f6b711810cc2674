using Shared.Cable.DomainModel;

namespace Shared.Cable.Infrastructure.Adapter.Interfaces;

/// <summary>
/// Class that describes a 24V consumer.
/// </summary>
/// <param name="Id">Id of the device that consumes 24V power.</param>
/// <param name="Name">Name of the device that consumes 24V power.</param>
/// <param name="OrderNumber">OrderNumber of the article that contains the 24V consumer.</param>
/// <param name="CableConnectionType">CableConnectionType that uses the 24V consumer.</param>
/// <param name="SignalConnectionType">SignalConnectionType that uses the 24V consumer.</param>
public sealed record Cable24VConsumerInfo(string Id, string Name, string OrderNumber, 
    CableConnectionType CableConnectionType, SignalConnectionType SignalConnectionType);
