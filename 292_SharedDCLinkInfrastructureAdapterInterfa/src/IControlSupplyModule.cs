using Cyravex.Plugin;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.DCLink.DomainModel.DcLink24V;

namespace Shared.DCLink.Infrastructure.Adapter.Interfaces;

/// <summary>
/// Write access to a control supply module: maintains the terminal adapters and consumers of its 24 V group.
/// </summary>
public interface IControlSupplyModule : IReadOnlyControlSupplyModule, IEquipmentInfoProvider
{
    void RemoveConsumersFromConsumerGroupInTransaction(IGraph graph);
    void ExchangeTerminalAdapter(string itemId, TerminalAdapterPosition newTaPosition);
    void DeleteTerminalAdapter(string itemId);
}
