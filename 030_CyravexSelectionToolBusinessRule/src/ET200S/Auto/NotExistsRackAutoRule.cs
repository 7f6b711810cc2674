/*
 * Makes sure every ET200_S device has at least one rack and that each rack has slots.
 * OnDeviceSelected records device graphs, and Then reads them back. A device with no rack gets a
 * new one with slots. Otherwise, slots are created for each existing rack that has none. The
 * device subgraph is replaced only when something was added. Then always inserts a RackExistsFact
 * and a passed fact.
 */
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Specific.IoSystems.S;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.SelectionTool.Business.Rules.Facts;
using System;
using System.Linq;
using Cyravex.Business.SelectionTool.Model.Extensions;

namespace Cyravex.SelectionTool.Business.Rules.ET200S.Auto;

public class NotExistsRackAutoRule : BaseDeviceAutoRule
{
    public NotExistsRackAutoRule()
    {
        RuleType = "Auto";
    }

    public override bool When()
    {
        if (!base.When())
        {
            return false;
        }
 
        return IterateDevices(d => "ET200_S" == d.DeviceTypeId);
    }

    public override void Then()
    {
        base.Then();

        var solutionGraph = FactLocator.ResolveGlobal<ISolutionGraph>();

        if (solutionGraph == null)
        {
            throw new NullReferenceException(nameof(solutionGraph));
        }

        foreach (var deviceGraph in GetWhenResultObjects<ISolutionGraph>())
        {
            var device = GetDevice(deviceGraph);
            // The racks are copied into a list so that adding slots during the loop does not
            // disturb the enumeration.
            var existingRacks = deviceGraph.GetRacks(device).ToList();
            
            if (!existingRacks.Any())
            {
                // The new rack and its slots are created in the global graph; replacing the device
                // subgraph brings them into the device's view.
                CreateNewRack(solutionGraph, device);
                RuleHelper.ReplaceDeviceSubGraph(deviceGraph, device, this, solutionGraph, FactLocator);
            }
            else
            {
                var hasChanged = false;
                foreach (var rack in existingRacks)
                {
                    // The loop keeps going after the first change, so every rack without slots
                    // gets them.
                    if (CreateSlots(solutionGraph, rack))
                    {
                        hasChanged = true;
                    }
                }

                if (hasChanged)
                {
                    RuleHelper.ReplaceDeviceSubGraph(deviceGraph, device, this, solutionGraph, FactLocator);
                }
            }
        }

        // RackExistsFact is inserted even for devices whose racks were already complete.
        FactLocator.Insert(new RackExistsFact(), this);
        FactLocator.Insert(new RulePassedFact<NotExistsRackAutoRule>(), this);
    }

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        WhenResults.Add(new RuleConstraint(deviceGraph, this));
    }

    private void CreateNewRack(ISolutionGraph solutionGraph, Device device)
    {
        const string rackMlfb = "6ES5710-8MA11";
        var rack = solutionGraph.CreateRack(device, rackMlfb);
        // An order quantity of zero keeps the created rack out of the proposed order quantity.
        rack.ProposedOrderQuantity = 0;
        // Setting "RackLength" to "Auto" lets the rack-length rule size this rack to its contents
        // later.
        rack.AddProperty("RackLength", "Auto");
        CreateSlots(solutionGraph, rack);
    }
    
    private bool CreateSlots(ISolutionGraph solutionGraph, Rack rack)
    {
        // A rack that already has slots is left alone, and false reports that nothing changed.
        if (rack.GetSlots(solutionGraph).Any())
        {
            return false;
        }

        // The new rack gets 64 named slots; true means at least one slot was created.
        var slotNames = Helper.CreateSlotNames(64);
        return solutionGraph.CreateSlots(rack, slotNames).Any();
    }
}
