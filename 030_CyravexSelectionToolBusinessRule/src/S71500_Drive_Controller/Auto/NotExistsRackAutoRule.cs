/*
 * An auto rule that gives S7-1500 drive controller devices a rack with slots. OnDeviceSelected
 * adds slots to existing racks that have none, and queues devices without any rack as when
 * results. Then creates a central rack for each queued graph, fills its slots and replaces the
 * device subgraph. Afterwards it inserts RackExistsFact and a passed fact for this rule, even when
 * nothing was queued.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cyravex.Business.Rules;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.SelectionTool.Business.Rules.Facts;

namespace Cyravex.SelectionTool.Business.Rules.S71500_Drive_Controller.Auto;

public class NotExistsRackAutoRule : BaseDeviceAutoRule
{
    #region Constructor

    public NotExistsRackAutoRule()
    {
        RuleType = RuleTypes.Auto;
    }
    #endregion

    #region Methods


    public override bool When()
    {
        if(!base.When())
            return false;

        return IterateDevices(d => (d.DeviceTypeId == DeviceTypes.Controller.S71500DriveController));
    }

    public override void Then()
    {
        base.Then();

        foreach(ISolutionGraph solutionGraph in GetWhenResultObjects<ISolutionGraph>())
        {
            Device device = GetDevice(solutionGraph);

            // New racks use a fixed order number, are not ordered (quantity 0, IsOrder false) and
            // get RackLength Auto and rack type Central. CreateSlots uses that rack type to look
            // up slot types.
            Rack rack = SolutionGraph.CreateRack(device, "TST_0000030-S7-1500");
            rack.ProposedOrderQuantity = 0;
            rack.IsOrder = false;
            rack.AddProperty("RackLength", "Auto");
            rack.RackType = "Central";

            // The subgraph is replaced only when at least one slot was created.
            if(CreateSlots(SolutionGraph, DeviceTypes.Controller.S71500DriveController, rack))
            {
                RuleHelper.ReplaceDeviceSubGraph(solutionGraph, device, this, SolutionGraph, FactLocator);
            }
        }

        FactLocator.Insert(new RackExistsFact(), this);
        FactLocator.Insert(new RulePassedFact<NotExistsRackAutoRule>(), this);
    }

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        Device device = GetDevice(deviceGraph);
        List<Rack> racks = deviceGraph.GetRacks(device).ToList();

        bool change = false;
        foreach(Rack rack in racks)
        {
            if(!rack.GetSlots(deviceGraph).Any() &&
               CreateSlots(SolutionGraph, DeviceTypes.Controller.S71500DriveController, rack))
            {
                change = true;
            }
        }
        if(change)
        {
            RuleHelper.ReplaceDeviceSubGraph(deviceGraph, device, this, SolutionGraph, FactLocator);
        }
        // Only devices without racks go on to Then; racks that already exist are handled directly
        // above.
        if(!racks.Any())
            WhenResults.Add(new RuleConstraint { Object = deviceGraph, Rule = this });
    }
    private bool CreateSlots(ISolutionGraph solutionGraph, string deviceTypeId, Rack rack)
    {
        // Slot types come from product data for the rack's order number, the device type and the
        // rack type, sorted by ascending slot position.
        IOrderedEnumerable<SlotType> slotTypes = ProductService.GetSlotTypes(rack.Mlfb, deviceTypeId, rack.RackType).OrderBy(item => item.SlotPositionInRack);

        bool added = false;
        foreach(SlotType slotType in slotTypes)
        {
            Slot slot = SolutionFactory.CreateSlot(slotType);
            rack.Add(slot, solutionGraph);
            added = true;
        }
        // Returns false when product data yields no slot types, which callers treat as no change.
        return added;
    }
    #endregion
}
