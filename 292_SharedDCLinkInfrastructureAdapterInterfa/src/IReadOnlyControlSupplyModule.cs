using System.Collections.Generic;
using Shared.DCLink.DomainModel.DcLink24V;

namespace Shared.DCLink.Infrastructure.Adapter.Interfaces;

/// <summary>
/// Read access to a control supply module (CSM) of a DC link: its 24 V consumption, its consumer group and
/// the terminal adapters connected to it.
/// </summary>
public interface IReadOnlyControlSupplyModule : Shared.Common.Infrastructure.Commons.NewAdapterGeneration.IReadOnlyIdentifiable
{
    string Id { get; }
    string Name { get; }
    string? GetBaseTypeOrderNumber();
    double GetConsumptionFrom24VNetwork();
    ConsumerGroup Get24VConsumerGroup();
    ConsumerGroup Get24VConsumerGroup(bool withCsmId);
    TerminalAdapterPosition GetTerminalAdapterPosition();
    IEnumerable<(string deviceId, TerminalAdapterPosition taPosition)> GetTerminalAdapters();
}
