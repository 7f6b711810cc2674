/*
 * Moves each plugged "BrakeControl" module of an ET200_S device into a new slot, created in the
 * same rack at the position of its current incoming slot. OnDeviceSelected packs the device graph
 * and the device into one array constraint, and Then unpacks and type-checks each array before
 * using it. Slots are created and modules replugged in the global solution graph. The device
 * subgraph is rebuilt only for devices where a module moved, and the passed fact is inserted after
 * all devices are handled.
 */
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.SelectionTool.Business.Rules.Facts;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Rules.ET200S.Auto;

public class BrakeControlNewSlotAutoRule : BaseDeviceAutoRule
{
    public BrakeControlNewSlotAutoRule()
    {
        RuleType = RuleTypes.Auto;
    }

    /// <summary>
    /// The new slot is requested at the same rack position that the given slot has now.
    /// </summary>
    private Slot CreateSlot(Slot psSlot, ISolutionGraph solutionGraph)
    {
        // neuen Slot in PS-Rack erstellen
        var psRack = psSlot.GetRack(solutionGraph);
        var newPsSlot = new Slot();
        psRack.InsertSlot(newPsSlot, psSlot.SlotPositionInRack, solutionGraph);
        return newPsSlot;
    }

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        var device = GetDevice(deviceGraph);
        if (null == device) return;

        // Graph and device are bound in one constraint, so Then can process several devices as
        // pairs.
        WhenResults.Add(new RuleConstraint(new object[] { deviceGraph, device }, this));
    }

    public override void Then()
    {
        base.Then();

        var solutionGraph = FactLocator.ResolveGlobal<ISolutionGraph>();

        foreach (var deviceObjects in GetWhenResultObjects<object[]>())
        {
            // Only two-element arrays in graph-then-device order are handled; anything else is
            // skipped.
            if (deviceObjects.Length == 2)
            {
                if (deviceObjects[0] is not ISolutionGraph deviceGraph)
                    continue;

                if (deviceObjects[1] is not Device device || null == device)
                    continue;

                var devicesHaveChanged = false;
                // ToList fixes the module set before slots are inserted and modules replugged.
                var modules = SolutionProductHelper.GetPluggedModulesInRacksByArticleGroup(device, "BrakeControl", deviceGraph, ProductService).ToList();
                foreach (var module in modules)
                {
                    var psSlot = module.GetSlotIncoming(deviceGraph);
                    // Modules whose incoming slot has no name are left in place.
                    if (string.IsNullOrEmpty(psSlot.Name)) continue;

                    var newPsSlot = CreateSlot(psSlot, solutionGraph);

                    // SK in neuen PS-Slot einstecken
                    newPsSlot.RePlug(module, solutionGraph);
                    // Tracked per device, so each device's subgraph is rebuilt only if one of its
                    // own modules moved.
                    devicesHaveChanged = true;
                }

                if (devicesHaveChanged)
                    RuleHelper.ReplaceDeviceSubGraph(deviceGraph, device, this, solutionGraph, FactLocator);
            }
        }
        // Inserted after the loop, even when no device had a brake control module.
        FactLocator.Insert(new RulePassedFact<BrakeControlNewSlotAutoRule>(), this);
    }

    public override bool When()
    {
        if (!base.When()) return false;

        // A rack-exists fact is needed, because new slots are inserted into the module's rack.
        if (!FactLocator.Resolve<IRackExistsFact>(this).Any()) return false;

        return IterateDevices(d => "ET200_S" == d.DeviceTypeId);
    }
}
