/*
 * Creates a rack with slots for each ET 200SP device that a NotExistsRackResult reports as having
 * no rack. The matching graph device is looked up by type id and id, and a rack is created on it
 * with a fixed article number, an order quantity of zero and an automatic length property. Slots
 * are then added in one batch, but only when the rack has none yet.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Business.SelectionTool.RulePrototype.Results;
using Cyravex.Business.SelectionTool.Specific.IoSystems.Sp;
using Cyravex.SelectionTool.Business.Rules.RulesPrototype.Results.Specific;

namespace Cyravex.SelectionTool.Business.Rules.RulesPrototype.Et200Sp.Enforcers;

internal class ExistingRackEnforcer : IEnforcer
{
   public string OldRuleId => "Cyravex.SelectionTool.Business.Rules.ET200_SP.Auto.NotExistsRackAutoRule";

    public PriorityGroup PriorityGroup => PriorityGroups.Rack;

    public void Execute(IReadOnlyResultList results, ISolutionGraph graph)
    {
        var notExistResult = results.Of<NotExistsRackResult<IEt200SpDevice>>();

        foreach (var ntResult in notExistResult)
        {
            var device = GetDevice(graph, ntResult.Device);
            var rack = CreateRack(graph, device);
            CreateSlots(graph, rack);
        }
    }

    private Device GetDevice(ISolutionGraph graph, IEt200SpDevice et200SpDevice)
    {
        // Filtering on the ET200_SP type id first means a device of another type with the same id
        // is never returned; no match yields the default value.
        return graph.GetDevices()
            .Where(d => d.DeviceTypeId == "ET200_SP")
            .FirstOrDefault(d => d.Id == et200SpDevice.DeviceId);
    }

    private static Rack CreateRack(ISolutionGraph solutionGraph, Device device)
    {
        var rack = solutionGraph.CreateRack(device, "6ES5710-8MA11");
        rack.ProposedOrderQuantity = 0;
        rack.SetProperty("RackLength", "Auto", true);
        return rack;
    }

    private bool CreateSlots(ISolutionGraph solutionGraph, Rack rack)
    {
        // Returns false without creating anything when the rack already has slots, so the slot set
        // is not duplicated.
        if (rack.GetSlots(solutionGraph).ToList().Any())
        {
            return false;
        }

        // All slot names are built in one helper call from the arguments 0 and 65 and handed to
        // CreateSlots together; the method reports true when any slot was created.
        var slotNames = Et200SpHelper.CreateSlotNames(0, 65);
        var createdSlots = solutionGraph.CreateSlots(rack, slotNames);
        return createdSlots.Any();
    }
}
