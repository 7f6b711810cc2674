/*
 * Reacts to a created control unit. A null event is ignored; otherwise a device handler on the
 * event's graph registers the control unit itself, as a ControlUnit consumer, in a new consumer
 * group.
 */
using Shared.CE.DomainModel.ControlElectronics24V;
using Shared.Plugin.GraphChanges;
using Shared.Plugin.Mediator;

namespace Desktop.CE.PlugIn.Types.GraphChangeHandlers;

public sealed class InitCe24VConsumerGroupOnControlUnitCreated : IGraphChangeHandler<ControlUnitCreated>
{
    public void Handle(ControlUnitCreated graphChange)
    {
        if (graphChange == null)
        {
            return;
        }
        
        var ce24VDeviceHandler = new ControlElectronics24V.Ce24VDeviceHandler(graphChange.Graph);
        ce24VDeviceHandler.AddConsumerToNewConsumerGroup(graphChange.ControlUnit.GetGroup(), graphChange.ControlUnit.Id, ConsumerType.ControlUnit);
    }
}
