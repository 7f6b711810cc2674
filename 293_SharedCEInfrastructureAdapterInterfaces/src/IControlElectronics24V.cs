using Shared.CE.DomainModel.ControlElectronics24V;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;

namespace Shared.CE.Infrastructure.Adapter.Interfaces;

/// <summary>
/// The 24 V supply part of a control electronics group.
/// </summary>
public interface IControlElectronics24V : IReadOnlyIdentifiable
{
    string ParentId { get; }

    IEnumerable<ConsumerGroupForCe24V> GetConsumerGroups();

    // The consumer-group edits of 116's controller, each one command (115 implements them).
    void ModifyConsumerGroup(string articleId, Shared.Common.Infrastructure.Commons.NumericValue.NumericInputValue additionalConsumption);

    void CreateConsumerGroup();

    void ResetConsumerGroups();

    void DeleteConsumerGroup(string articleId);

    void MoveConsumerToConsumerGroup(string articleId, string consumerId);

    /// <summary>Adds a consumer to a consumer group inside the caller's graph transaction (115 implements it).</summary>
    void AddConsumerToConsumerGroupInTransaction(Cyravex.Plugin.IGraph graph, string consumerGroupId, string consumerId, ConsumerType consumerType);

    /// <summary>Removes a consumer from its consumer group inside the caller's graph transaction.</summary>
    void RemoveConsumerInTransaction(Cyravex.Plugin.IGraph graph, string consumerId);
}
