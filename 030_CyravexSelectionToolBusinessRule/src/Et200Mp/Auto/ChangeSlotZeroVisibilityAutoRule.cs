/*
 * Sets the visibility of the slot just before the interface module on ET200_MP devices. It runs
 * only after RenameSlotsByImAutoRule has recorded a passed fact. OnDeviceSelected reads the
 * module's article groups and queues an object array of graph, device, predecessor slot and target
 * visibility. For Profibus, an empty visible predecessor is queued to be hidden. For Profinet, a
 * hidden predecessor is queued to be shown when ActiveBackplaneBus is false. Then applies each
 * queued visibility, writes the device subgraph back into the global graph and records a passed
 * fact.
 */
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.SelectionTool.Business.Rules.Facts;
using Cyravex.Logging;
using Cyravex.Rule;
using Cyravex.Rule.Fact;

namespace Cyravex.SelectionTool.Business.Rules.Et200Mp.Auto;

public class ChangeSlotZeroVisibilityAutoRule : BaseDeviceAutoRule
{
    public ChangeSlotZeroVisibilityAutoRule()
    {
        RuleType = "Auto";
    }

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        ArgumentNullException.ThrowIfNull(deviceGraph, nameof(deviceGraph));

        var device = GetDevice(deviceGraph);
        if (null == device)
            return;

        // Returns the module's slot and hands the module back through im.
        var imSlot = SolutionProductHelper.GetInterfaceModuleSlot(deviceGraph, ProductService, device, out var im);
        if (null == imSlot)
            return;

        var imArticleGroupNames = ProductService.GetArticleGroupNames(im.Mlfb)
                                                ?.ToList();

        // A module with no article groups is a rule error, not a silent skip.
        if (imArticleGroupNames == null)
            throw new RuleException(this, $"article '{im.Mlfb}' has no article groups");

        var predecessorSlot = imSlot.GetPredecessorSlot(deviceGraph);
        if (null == predecessorSlot)
        {
            // A missing predecessor slot is only logged as a warning, and the device is left
            // unchanged.
            GLog.Warning(this, new RuleException(this, $"a predecessor slot can not be found. (IM-Slot-Name:'{imSlot.Name}', IM-Slot-Position:'{imSlot.SlotPositionInRack}'"));
            return;
        }

        if (imArticleGroupNames.Contains("Profibus"))
        {
            // This Profibus branch needs a visible slot, while the Profinet branch below needs a
            // hidden one. So at most one constraint is queued for each device.
            if (!predecessorSlot.HasModule(deviceGraph) && predecessorSlot.Visible)
                WhenResults.Add(new RuleConstraint(new object[] { deviceGraph, device, predecessorSlot, false }, this));
        }

        if (imArticleGroupNames.Contains("Profinet") && !predecessorSlot.Visible)
        {
            var active = device.GetKeyValueAsBool("ActiveBackplaneBus");
            // The slot becomes visible when ActiveBackplaneBus reads as false. Otherwise it stays
            // hidden.
            WhenResults.Add(new RuleConstraint(new object[] { deviceGraph, device, predecessorSlot, active == false }, this));
        }
    }

    public override void Then()
    {
        base.Then();

        var whenResults = GetWhenResultObjects<object[]>().ToList();
        // With nothing queued, the rule still records that it passed so that rules waiting for it
        // can run.
        if (!whenResults.Any())
        {
            FactLocator.Insert(new RulePassedFact<ChangeSlotZeroVisibilityAutoRule>(), this);
            return;
        }

        var globalInsertedGraph = FactLocator.ResolveGlobal<ISolutionGraph>();

        foreach (var whenResult in whenResults)
        {
            // Each value is picked from the array by its type, so the order of the elements does
            // not matter. If no bool is present, visible defaults to false.
            var solutionGraph = whenResult.OfType<ISolutionGraph>().FirstOrDefault();
            var device = whenResult.OfType<Device>().FirstOrDefault();
            var slot = whenResult.OfType<Slot>().FirstOrDefault();
            var visible = whenResult.OfType<bool>().FirstOrDefault();

            if (null == slot)
                continue;

            slot.Visible = visible;
            RuleHelper.ReplaceDeviceSubGraph(solutionGraph, device, this, globalInsertedGraph, FactLocator);
        }

        FactLocator.Insert(new RulePassedFact<ChangeSlotZeroVisibilityAutoRule>(), this);
    }

    public override bool When()
    {
        if (!base.When())
            return false;

        var passed = FactLocator.Resolve<IRulePassedFact<RenameSlotsByImAutoRule>>(this)
                                .FirstOrDefault();

        if (null == passed)
            return false;

        return IterateDevices(d => "ET200_MP" == d.DeviceTypeId);
    }
}
