/*
 * Reacts to a created 24 V consumer. A null event is ignored; otherwise a device handler on the
 * event's graph adds the event's consumer ids, with their consumer type, to the control unit
 * device's existing consumer group.
 */
using Shared.CE.DomainModel.ControlElectronics24V;
using Shared.Plugin.GraphChanges;
using Shared.Plugin.Mediator;

namespace Desktop.CE.PlugIn.Types.GraphChangeHandlers;

public sealed class AddConsumerOnCe24VConsumerCreated : IGraphChangeHandler<Ce24VConsumerCreated>
{
    public void Handle(Ce24VConsumerCreated graphChange)
    {
        if (graphChange == null)
        {
            return;
        }
        
        var ce24VDeviceHandler = new ControlElectronics24V.Ce24VDeviceHandler(graphChange.Graph);
        ce24VDeviceHandler.AddConsumersToExistingConsumerGroup(graphChange.ControlUnitDevice.GetGroup(), graphChange.ConsumerIds!, graphChange.ControlUnitDevice.Id, graphChange.ConsumerType);
    }
}
