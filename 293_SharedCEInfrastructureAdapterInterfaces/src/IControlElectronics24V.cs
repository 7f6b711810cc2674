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
}
