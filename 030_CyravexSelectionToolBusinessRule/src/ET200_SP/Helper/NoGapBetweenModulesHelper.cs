using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.SelectionTool.Business.Rules.ET200_SP.Helper.ValueObjects;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP.Helper;

/// <summary>
/// Helper class to determine whether modules with special dependency rules are on separate slots.
/// </summary>
public class NoGapBetweenModulesHelper
{
    /// <summary>
    /// Tries to move a module to an appropriate slot, that is located in the rack prior to the position of the given gap slot.
    /// </summary>
    /// <returns><c>true</c> after the attempt to close the gap.</returns>
    /// <exception cref="Exception">Thrown if the gap slot does not belong to a rack.</exception>
    public bool CloseGap(Slot gapSlot, ISolutionGraph graph, IProductService productService)
    {
        // The gap slot must be owned directly by a rack; otherwise this throws.
        if (gapSlot.Source is not Rack rackWithGapSlot)
            throw new Exception("The rack is null.");

        // Always returns true, even when nothing was moved because no module follows the gap or no
        // suitable empty slot exists.
        var moduleAfterGap = FindModuleAfterGap(gapSlot, graph);
        if (moduleAfterGap is null)
            return true;

        var validSlotFound = FindValidSlotToCloseGap(gapSlot, graph, rackWithGapSlot, productService, moduleAfterGap);
        if (validSlotFound is not null)
            validSlotFound.RePlug(moduleAfterGap, graph);

        return true;
    }

    private static Module? FindModuleAfterGap(Slot gapSlot, ISolutionGraph graph)
    {
        var moduleSlot = gapSlot.GetSuccessorSlot(graph);
        return gapSlot.GetSuccessorSlot(graph) is null ? null : graph.GetModule(moduleSlot);
    }

    private static Slot? FindValidSlotToCloseGap(Slot gapSlot, ISolutionGraph graph,
        Article rackWithGapSlot, IProductService productService, Module module)
    {
        var moduleInWrongSlotRuleHelper = new SlotPlacementHelper(productService);

        // Picks the lowest-positioned empty slot at or before the gap that accepts the module, so
        // the module is moved as far left as placement rules allow.
        return graph.GetSlots(rackWithGapSlot)
            .Where(slot => slot.SlotPositionInRack <= gapSlot.SlotPositionInRack && graph.GetModule(slot) is null)
            .OrderBy(slot => slot.SlotPositionInRack)
            .FirstOrDefault(slot => moduleInWrongSlotRuleHelper.CanBePlugged(slot, module, graph));
    }

    /// <summary>
    /// Obtains all breaks in consecutive module placements by identifying empty slots that follow a module placement in the graph.
    /// </summary>
    /// <param name="deviceGraph">The graph.</param>
    /// <param name="device">The device.</param>
    /// <returns>A collection of <see cref="NoGapBetweenModulesResult"/> containing the slots of found interruptions in module placements as gaps and the slot of the preceding module placement.</returns>
    public IEnumerable<NoGapBetweenModulesResult> GetNoGapBetweenModulesConstraintResults(ISolutionGraph deviceGraph, Device device)
    {
        // Reports at most one gap per rack, when the first occupied slot after one or more empty
        // slots is reached. The result pairs the last empty slot seen with the slot just before
        // the occupied one. Empty slots at the end of a rack are not reported.
        foreach (var rack in deviceGraph.GetRacks(device))
        {
            var gapCount = 0;
            var slots = rack.GetSlots(deviceGraph).ToList();
            Slot? firstSlotAfterPreviousModule = null;

            // The scan starts at index 2, so the first two slots in the rack's slot list are never
            // treated as gaps and never end a gap.
            for (var i = 2; i < slots.Count; i++)
            {
                var slotContainsArticles = slots[i].GetArticlesAll(deviceGraph).Count();
                if (slotContainsArticles > 0 && gapCount > 0)
                {
                    yield return new NoGapBetweenModulesResult(firstSlotAfterPreviousModule, slots[i - 1]);
                    break;
                }

                if (slotContainsArticles == 0)
                {
                    gapCount++;
                    firstSlotAfterPreviousModule = slots[i];
                }
            }
        }
    }
}
