/*
 * Finds the AS-Interface modules in a device's racks and checks whether each one borders a
 * non-AS-Interface module without a base unit that has infeed ("Einspeisung" = "Mit") at that
 * boundary. GetPluggedAsiModules supplies the module list, and HasAsiModuleViolation then maps it
 * to slots. The private predicates all read slots through the same ISolutionGraph and treat a
 * missing neighbour slot as harmless.
 */
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Services;
using Module = Cyravex.Business.SelectionTool.Model.Module;
using Slot = Cyravex.Business.SelectionTool.Model.Slot;
using System.Linq;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP.Helper;

internal class AsInterfaceModuleWrongBu
{
    private readonly IProductService _productService;

    public AsInterfaceModuleWrongBu(IProductService productService)
    {
        _productService = productService;
    }

    public IEnumerable<Module> GetPluggedAsiModules(ISolutionGraph graph, Device device)
    {
        var modules = device.GetPluggedModulesInRacksByArticleGroup("AsInterface", graph, _productService);
        return modules;
    }

    /// <summary>
    /// Returns true at the first AS-i slot whose left or right neighbour breaks the rule, and false
    /// when none does or the list is empty. A foreign predecessor needs an infeed base unit on the
    /// AS-i slot itself. A foreign, occupied successor needs an infeed base unit of its own.
    /// Example: slots AS-i then DI, where the DI slot has a base unit without infeed, so the
    /// successor check returns true.
    /// </summary>
    internal bool HasAsiModuleViolation(ISolutionGraph deviceGraph, IEnumerable<Module> modules)
    {
        // Slots are collected once so each neighbour test can ask whether a slot belongs to the
        // AS-i group.
        var asInterfaceSlots =
            modules.Select(aIm => aIm.GetSlotIncoming(deviceGraph)).ToList();

        foreach (var slot in asInterfaceSlots)
        {
            if (PredecessorSlotHasNonAsiModule(deviceGraph, asInterfaceSlots, slot) &&
                !HasBaseUnitWithInfeed(deviceGraph, slot))
            {
                return true;
            }

            var successorSlot = slot.GetSuccessorSlot(deviceGraph);

            // The null and AS-i test runs first, so IsEmptySlot is never reached with a null
            // successor. Empty successor slots are accepted.
            if (!IsAsISlot(asInterfaceSlots, successorSlot) && !IsEmptySlot(deviceGraph, successorSlot) &&
                !HasBaseUnitWithInfeed(deviceGraph, successorSlot))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// True if any article reached from the slot is in group "BaseUnit" and has "Einspeisung" equal
    /// to "Mit".
    /// </summary>
    private bool HasBaseUnitWithInfeed(ISolutionGraph deviceGraph, Slot slot) =>
        slot.GetArticlesAll(deviceGraph,
                art => _productService.IsMemberOfArticleGroup(art.Mlfb, "BaseUnit")
                       && _productService.GetArticlePropertyValue(art.Mlfb, "Einspeisung")
                           .AsString() == "Mit")
            .Any();

    /// <summary>
    /// A null slot counts as AS-i, so a rack end on either side never causes a violation.
    /// </summary>
    private static bool IsAsISlot(ICollection<Slot> asInterfaceSlots, Slot slot) =>
        slot == null || asInterfaceSlots.Contains(slot);

    private static bool IsEmptySlot(ISolutionGraph deviceGraph, Slot slot) => slot.PluggedModule(deviceGraph) == null;

    private static bool PredecessorSlotHasNonAsiModule(ISolutionGraph deviceGraph,
        ICollection<Slot> asInterfaceSlots, Slot slot)
    {
        // Any non-null predecessor outside the AS-i list counts as foreign, whether or not a
        // module is plugged there. Unlike the successor side, there is no empty-slot check.
        var predecessorSlot = slot.GetPredecessorSlot(deviceGraph, true);

        return !IsAsISlot(asInterfaceSlots, predecessorSlot);
    }
}
