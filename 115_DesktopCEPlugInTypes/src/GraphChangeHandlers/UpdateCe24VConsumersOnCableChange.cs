/*
 * Keeps the CE 24 V consumer groups in line with a cable change on an axis. Handle resolves the
 * axis's assigned control unit and that unit's CE 24 V adapter, stopping silently if either is
 * missing, and snapshots the adapter's consumer groups. Each changed consumer id is classified
 * through the data factory as sensor module cabinet, terminal module or neither. The first two are
 * added to the control unit's consumer group, and every other id is removed. The adapter and group
 * snapshot live in fields that Handle sets before the helpers read them, so the helpers rely on
 * that order.
 */
using Desktop.CE.PlugIn.Types.ControlElectronics24V;
using Cyravex.Plugin;
using Shared.CE.DomainModel.ControlElectronics24V;
using Shared.CE.Infrastructure.Adapter.Interfaces;
using Shared.CE.Infrastructure.Interfaces;
using Shared.Plugin.GraphChanges;
using Shared.Plugin.Mediator;
using IProject=Shared.Project.Infrastructure.Adapter.Interfaces.IReadOnlyProject;

namespace Desktop.CE.PlugIn.Types.GraphChangeHandlers;

public sealed class UpdateCe24VConsumersOnCableChange: IGraphChangeHandler<Cable24VConsumerChange>
{
    private readonly IProject _project;
    private readonly ICable24VForCeDataFactory _cable24VForCuDataFactory;
    /// <summary>
    /// Set anew on each Handle call before any helper uses it; it stays unset until the first event
    /// reaches that point.
    /// </summary>
    private IControlElectronics24V _ce24VAdapter;
    private ConsumerGroupForCe24V[] _consumerGroups;
    
    public UpdateCe24VConsumersOnCableChange(
        IProject project,
        ICable24VForCeDataFactory cable24VForCuDataFactory)
    {
        _project = project;
        _cable24VForCuDataFactory = cable24VForCuDataFactory;
        _consumerGroups = [];
    }
    
    public void Handle(Cable24VConsumerChange graphChange)
    {
        if (graphChange == null)
        {
            return;
        }

        // A missing axis makes this null, which the empty check below treats like an axis without
        // an assigned control unit.
        var assignedControlUnitId = _project.GetAxis(graphChange.AxisId)?.GetAssignedControlUnitId();
        if (string.IsNullOrEmpty(assignedControlUnitId))
        {
            return;
        }
        
        _ce24VAdapter = _project.ControlElectronics.GetCe24VByControlUnit(assignedControlUnitId);
        if (_ce24VAdapter == null)
        {
            return;
        }

        // The spread copies the groups into a new array once per event, so the lookups below all
        // see the groups as they were before the loop.
        _consumerGroups = [.._ce24VAdapter.GetConsumerGroups()];

        HandleChangedCable24VConsumers(graphChange, assignedControlUnitId);
    }

    private void HandleChangedCable24VConsumers(Cable24VConsumerChange graphChange, string assignedCuId)
    {
        if (graphChange.ChangedConsumerIds == null)
        {
            return;
        }

        foreach (var consumerId in graphChange.ChangedConsumerIds)
        {
            var consumerType = GetConsumerType(consumerId);
            // Only sensor modules in the cabinet and terminal modules stay consumers; every other
            // changed id, None ones included, is removed from its group.
            var isModuleConsumer = consumerType is ConsumerType.Smc or ConsumerType.TerminalModule;
            if (isModuleConsumer)
            {
                AddToConsumerGroupIfNeeded(graphChange.Graph, consumerId, consumerType, assignedCuId);
            }
            else
            {
                RemoveFromConsumerGroupIfNeeded(graphChange.Graph, consumerId);
            }
        }
    }

    private void AddToConsumerGroupIfNeeded(IGraph graph, string consumerId, ConsumerType consumerType, string assignedCuId)
    {
        // The group is found by the control unit id, not by the consumer id, so every added module
        // joins the control unit's group.
        var consumerGroup = _consumerGroups.GetConsumerGroupByConsumer(assignedCuId);
        _ce24VAdapter.AddConsumerToConsumerGroupInTransaction(graph, consumerGroup.Id, consumerId, consumerType);
    }

    private void RemoveFromConsumerGroupIfNeeded(IGraph graph, string consumerId)
    {
        _ce24VAdapter.RemoveConsumerInTransaction(graph, consumerId);
    }

    private ConsumerType GetConsumerType(string consumerId)
    {
        // The sensor module check runs first, so an id that both factory methods resolve is
        // classified as Smc.
        if (_cable24VForCuDataFactory.GetSensorModuleCabinetForCe(consumerId) != null)
        {
            return ConsumerType.Smc;
        }

        if (_cable24VForCuDataFactory.GetTerminalModuleForCe(consumerId) != null)
        {
            return ConsumerType.TerminalModule;
        }

        return ConsumerType.None;
    }
}
