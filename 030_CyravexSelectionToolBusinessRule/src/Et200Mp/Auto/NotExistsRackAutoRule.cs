/*
 * Makes sure each ET200_MP device in the When results has a rack with slots. Then creates a
 * default rack for a device without racks and gives slots to any existing rack that has none.
 * Changed devices are written back into the global graph. Afterwards the rule inserts
 * RackExistsFact and a passed fact.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Specific.IoSystems.Mp;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.SelectionTool.Business.Rules.Facts;
using Cyravex.Rule;
using Cyravex.Rule.Fact;

namespace Cyravex.SelectionTool.Business.Rules.Et200Mp.Auto;

public class NotExistsRackAutoRule : BaseDeviceAutoRule
{
    public NotExistsRackAutoRule()
    {
        RuleType = "Auto";
    }

    public override bool When()
    {
        if (!base.When())
            return false;

        return IterateDevices(d => "ET200_MP" == d.DeviceTypeId);
    }

    public override void Then()
    {
        base.Then();

        var solutionGraph = FactLocator.ResolveGlobal<ISolutionGraph>();
        // Without the global graph, nothing can be written back, so the rule fails at once.
        if (null == solutionGraph)
            throw new NullReferenceException(nameof(solutionGraph));

        foreach (var deviceGraph in GetWhenResultObjects<ISolutionGraph>())
        {
            var device = GetDevice(deviceGraph);
            var racks = deviceGraph.GetRacks(device)
                                   .ToList();

            if (!racks.Any())
            {
                CreateNewRack(solutionGraph, device);
                RuleHelper.ReplaceDeviceSubGraph(deviceGraph, device, this, solutionGraph, FactLocator);
                continue;
            }

            // Only devices whose racks actually gained slots are written back.
            var modified = false;
            foreach (var rack in racks)
            {
                if (CreateSlots(solutionGraph, rack))
                    modified = true;
            }

            if (modified)
                RuleHelper.ReplaceDeviceSubGraph(deviceGraph, device, this, solutionGraph, FactLocator);
        }

        // Both facts are inserted even when no device was changed.
        FactLocator.Insert(new RackExistsFact(), this);
        FactLocator.Insert(new RulePassedFact<NotExistsRackAutoRule>(), this);
    }

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        WhenResults.Add(new RuleConstraint(deviceGraph, this));
    }

    private void CreateNewRack(ISolutionGraph solutionGraph, Device device)
    {
        // The rack is created with this fixed article number and the RackLength property set to
        // "Auto".
        var rack = solutionGraph.CreateRack(device, "6ES7590-1AB60-0AA0");
        rack.AddProperty("RackLength", "Auto");
        CreateSlots(solutionGraph, rack);
    }

    private bool CreateSlots(ISolutionGraph solutionGraph, Rack rack)
    {
        var slotCount = rack.GetSlots(solutionGraph, false)
                            .Any();

        // A rack that already has any slot is left alone, and false is reported.
        if (slotCount)
            return false;

        var slotNames = Helper.CreateSlotNames(33);

        // Thirty-three slot names are generated. The result tells whether any slot was actually
        // created.
        return solutionGraph.CreateSlots(rack, slotNames)
                            .Any();
    }
}
