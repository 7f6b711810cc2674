/*
 * Hides and empties rack slots of a device when a subclass condition holds, and makes every slot
 * visible again when it does not. For each rack the subclass supplies an allowed slot count and
 * decides, slot by slot, whether the slot stays visible. A slot that becomes hidden loses its
 * plugged article, which is removed from the global graph. If the subclass says so, that article
 * is then added back to the device without a slot. The device subgraph is replaced through
 * RuleHelper at the end.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base.Helper;

namespace Cyravex.SelectionTool.Business.Rules.Base;

public abstract class BaseChangeSlotsAutoRule : BaseDeviceAutoRule
{
    protected abstract void MarkRuleAsDone();
    protected abstract int AllowedSlotCount(Device device, Rack rack);
    protected abstract bool ConditionForRuleToTrigger(Device device);
    protected abstract bool ShouldSlotBeVisible(Slot slot, int allowedSlotCount);

    protected virtual bool ShouldDeleteUnpluggedArticle(Article article) => true;

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        // Marked done before any work, so an early return still leaves the mark set.
        MarkRuleAsDone();

        var solutionGraph = FactLocator.ResolveGlobal<ISolutionGraph>();
        var device = GetDevice(deviceGraph);

        foreach (var rack in deviceGraph.GetRacks(device))
        {
            // A null rack returns at once, so later racks and the subgraph replacement are
            // skipped.
            if (null == rack)
            {
                return;
            }

            var slotList = rack.GetSlots(deviceGraph, false);

            var allowedSlotCount = AllowedSlotCount(device, rack);

            if (!ConditionForRuleToTrigger(device))
            {
                foreach (var slot in slotList)
                {
                    slot.Visible = true;
                }

                continue;
            }

            foreach (var slot in slotList)
            {
                if (ShouldSlotBeVisible(slot, allowedSlotCount))
                {
                    slot.Visible = true;
                }
                else if (slot.Visible)
                {
                    slot.Visible = false;
                    var pluggedArticle = slot.PluggedArticle(deviceGraph);
                    if (pluggedArticle == null)
                    {
                        continue;
                    }
                    slot.Unplug();
                    solutionGraph.Remove(pluggedArticle);

                    // The default deletes the article; a subclass that returns false keeps it in
                    // the device, no longer plugged in a slot.
                    if (!ShouldDeleteUnpluggedArticle(pluggedArticle))
                    {
                        device.Add(pluggedArticle, solutionGraph);
                    }
                }
            }
        }

        RuleHelper.ReplaceDeviceSubGraph(deviceGraph, device, this, SolutionGraph, FactLocator);
    }
}
