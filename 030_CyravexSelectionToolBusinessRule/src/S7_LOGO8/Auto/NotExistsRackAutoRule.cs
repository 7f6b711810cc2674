/*
 * Makes sure each LOGO8 device has a rack. OnDeviceSelected queues each selected device graph.
 * Then, for every queued graph whose device has no rack, creates a central rack in the global
 * solution graph, fills it with the slot types the product service lists and calls
 * RuleHelper.ReplaceDeviceSubGraph. Then always ends by inserting RackExistsFact and the passed
 * fact for this rule, even when no rack had to be created.
 */
using System;
using System.Linq;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.SelectionTool.Business.Rules.Facts;

namespace Cyravex.SelectionTool.Business.Rules.S7_LOGO8.Auto;

public class NotExistsRackAutoRule : BaseDeviceAutoRule
{
    /// <summary>
    ///     Es werden im Moment 12 digitale Eingänge für das LOGO vorgehalten, da
    ///     die aktuelle Logik der Konfiguration zunächst den Betrieb mit einem LOGO 8.3 nicht zulässt.
    /// </summary>
    public const int DefaultLogoSlotQuantity = 12;

    public NotExistsRackAutoRule()
    {
        RuleType = "Auto";
    }

    /// <summary>
    /// The new rack gets a proposed order quantity of 0, rack type "Central" and a RackLength
    /// property of "Auto". RackType must be set here because CreateSlots looks up slot types by it.
    /// </summary>
    private static Rack CreateNewRack(ISolutionGraph solutionGraph, Device device)
    {
        var newRack = solutionGraph.CreateRack(device, "6ES5710-8MA11");
        newRack.ProposedOrderQuantity = 0;
        newRack.RackType = "Central";
        newRack.AddProperty("RackLength", "Auto");
        return newRack;
    }

    /// <summary>
    /// Slots are added in ascending SlotPositionInRack order; the result is true once at least one
    /// slot was added and false when the product service lists none.
    /// </summary>
    private bool CreateSlots(ISolutionGraph solutionGraph, string deviceTypeId, Rack rack)
    {
        var slotTypes = ProductService.GetSlotTypes(rack.Mlfb, deviceTypeId, rack.RackType)
            .OrderBy(item => item.SlotPositionInRack);

        var retVal = false;

        foreach (var slotType in slotTypes)
        {
            var slot = SolutionFactory.CreateSlot(slotType);
            rack.Add(slot, solutionGraph);
            retVal = true;
        }

        return retVal;
    }

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        WhenResults.Add(new RuleConstraint(deviceGraph, this));
    }

    public override void Then()
    {
        base.Then();
        var solutionGraph = FactLocator.ResolveGlobal<ISolutionGraph>();
        // Without a global solution graph the rule throws before touching any device.
        if (solutionGraph == null)
        {
            throw new NullReferenceException(nameof(solutionGraph));
        }

        foreach (var graph in GetWhenResultObjects<ISolutionGraph>())
        {
            var device = GetDevice(graph);
            // Rack hinzufügen, falls es noch keine gibt.
            var racks = graph.GetRacks(device).ToList();
            // A device that already has one or more racks is left unchanged.
            if (!racks.Any())
            {
                var newRack = CreateNewRack(solutionGraph, device);
                CreateSlots(solutionGraph, device.DeviceTypeId, newRack);
                // Called only after the rack and its slots have been added.
                RuleHelper.ReplaceDeviceSubGraph(graph, device, this, solutionGraph, FactLocator);
            }
        }

        FactLocator.Insert(new RackExistsFact(), this);
        FactLocator.Insert(new Rule.Fact.RulePassedFact<NotExistsRackAutoRule>(), this);
    }

    public override bool When()
    {
        return base.When() && IterateDevices(d => "LOGO8" == d.DeviceTypeId);
    }
}
