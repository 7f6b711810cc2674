/*
 * Places carrier modules under the periphery modules of ET200_SP_HA devices. OnDeviceSelected
 * first removes carriers that an auto rule created earlier, and returns if every periphery module
 * is listed by GetModulesWithoutCarrierModules. Otherwise it chooses a placement from the device's
 * carrier module mode and then replaces the device sub-graph. Placement splits the slot range of
 * the modules into groups of at most eight slots, broken at modules that may not sit on carrier
 * slots. It then puts an eight-wide carrier on a group's first occupied slot, or a two-wide
 * carrier on every other slot.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Collections;
using Cyravex.Collections.Generic;
using Cyravex.Shared.Units;
using Cyravex.SelectionTool.Business.Rules.ET200_SP_HA.Auto.Helper;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP_HA.Auto;

public class CreatePeripheryCarrierModuleAutoRule : BaseDeviceRuleEt200SpHa
{
    /// <summary>
    /// Caps each slot group at eight slots and is the spacing used by IsCarrierModuleSlot, so a
    /// group gets at most one eight-wide carrier.
    /// </summary>
    private const int EightSlots = 8;
    private const int TwoSlots = 2;
    
    public CreatePeripheryCarrierModuleAutoRule()
    {
        RuleType = "Auto";
    }

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        var device = GetDevice(deviceGraph);
        var carrierModuleMode = GetCarrierModuleMode(device);
        var peripheryModules = GetPeripheryModules(device).ToList();
        
        // Only auto-created carriers are removed, so each run recomputes its own carriers while
        // carriers placed by a user stay.
        peripheryModules.Select(GetCarrierModule).Where(m => m != null).ForEach(RemoveCarrierModule);
        var modulesWithoutCarrierModule = GetModulesWithoutCarrierModules(device).ToList();
        // False when every periphery module is in GetModulesWithoutCarrierModules, or when there
        // are none; the method then returns after the removals and skips ReplaceDeviceSubGraph.
        var hasModuleWithCarrierModule = peripheryModules.Except(modulesWithoutCarrierModule).ToList().Any();
        if (!hasModuleWithCarrierModule)
            return;

        switch (carrierModuleMode)
        {
            // AutoMinWidth gives eight-wide carriers only to full groups and two-wide carriers to
            // the rest; the two eight-wide modes differ only in the carrier MLFB.
            case CarrierModuleMode.AutoMinWidth:
                CreateAutoMinWidthCarrierModulesForPeriphery(peripheryModules, "6DL1193-6GC00-0NN0");
                break;
            case CarrierModuleMode.OnlyEightWide:
                CreateOnlyEightWideCarrierModulesForPeriphery(peripheryModules, "6DL1193-6GC00-0NN0");
                break;
            case CarrierModuleMode.OnlyEightWideNoPowerBus:
                CreateOnlyEightWideCarrierModulesForPeriphery(peripheryModules, "6DL1193-6GC00-8NN0");
                break;
            case CarrierModuleMode.OnlyTwoWide:
                CreateOnlyTwoWideCarrierModulesForPeriphery(peripheryModules);
                break;
            default:
                throw new ArgumentOutOfRangeException("carrierModuleMode", "Carrier module mode not implemented yet");
        }

        RuleHelper.ReplaceDeviceSubGraph(deviceGraph, device, this, SolutionGraph, FactLocator);
    }

    private void CreateAutoMinWidthCarrierModulesForPeriphery(ICollection<Module> peripheryModules, string carrierModuleMlfb)
    {
        CalculateAutoCarrierModuleMlfbs(peripheryModules, true, carrierModuleMlfb);
    }

    private void CreateOnlyEightWideCarrierModulesForPeriphery(ICollection<Module> peripheryModules, string carrierModuleMlfb)
    {
        CalculateEightWideCarrierModuleCount(peripheryModules, true, false, carrierModuleMlfb, out _);
    }

    private void CreateOnlyTwoWideCarrierModulesForPeriphery(ICollection<Module> peripheryModules)
    {
        CalculateTwoWideCarrierModules(peripheryModules);
    }

    private void CalculateAutoCarrierModuleMlfbs(ICollection<Module> peripheryModules, bool withMinWidth, string carrierModuleMlfb)
    {
        // With shouldForce false and withMinWidth true, only eight-slot groups get an eight-wide
        // carrier, so the modules left over sit in shorter groups.
        CalculateEightWideCarrierModuleCount(peripheryModules, false, withMinWidth, carrierModuleMlfb, out List<Module> remainingModulesSlot);
        // Not enough modules fit on eight wide carrier module. So let's fit the remaining modules onto two slot carrier modules
        if (remainingModulesSlot.Any())
        {
            // Groups come from all periphery modules, so groups that already have eight-wide
            // carriers keep their slots and only groups with remaining modules are filled.
            foreach (var slotGroup in GetSlotGroupsToProcess(peripheryModules)
                         .Where(g => g.Any(s => s.PluggedModule(SolutionGraph) is { } m && remainingModulesSlot.Contains(m))))
            {
                // Indexes count every slot in the group, empty ones included. For example, a group
                // of slots 7 to 12 gives two-wide carriers to whichever of slots 7, 9 and 11 are
                // occupied.
                slotGroup.Where(s => (slotGroup.IndexOf(s) % 2 == 0) && s.PluggedModule(SolutionGraph) != null)
                         .ForEach(s => CreateOrReplaceNewCarrierModule("6DL1193-6GA00-0NN0", s.PluggedModule(SolutionGraph)!));
            }
        }
    }

    private void CalculateEightWideCarrierModuleCount(ICollection<Module> peripheryModules, bool shouldForce, bool minWidth, string carrierModuleMlfb, out List<Module> remainingModules)
    {
        // Modules that may not sit on carrier slots never count as remaining, so the two-wide
        // fallback never targets them.
        remainingModules = new(peripheryModules.Except(peripheryModules.Where(IsNotAllowedOnCarrierModuleSlots)));
        var lastModuleSlot = peripheryModules.Select(mod => (Slot)mod.GetSlotIncoming(SolutionGraph)).Last();
        var slotGroups = GetSlotGroupsToProcess(peripheryModules);
        foreach (var slotGroup in slotGroups)
        {
            // Groups hold at most eight slots, so this test means a full group; forced modes cover
            // every group whatever its size.
            if (shouldForce || slotGroup.Count >= EightSlots)
            {
                CreateCarrierModules(slotGroup, remainingModules, carrierModuleMlfb);
                continue;
            }

            // A shorter final group still gets an eight-wide carrier when minWidth is false and
            // the last module's slot is at or before the group's last slot.
            if (slotGroup == slotGroups.Last() && lastModuleSlot.SlotPositionInRack <=
                                                  slotGroup.Last().SlotPositionInRack && !minWidth)
            {
                CreateCarrierModules(slotGroup, remainingModules, carrierModuleMlfb);
            }
        }
    }

    private void CalculateTwoWideCarrierModules(ICollection<Module> peripheryModules)
    {
        foreach (var slotGroup in GetSlotGroupsToProcess(peripheryModules))
        {
            // Uses the same even-index rule as the Auto fallback but on every group, so this mode
            // places no eight-wide carriers.
            slotGroup.Where(s => (slotGroup.IndexOf(s) % 2 == 0) && s.PluggedModule(SolutionGraph) != null)
                     .ForEach(s =>
                              {
                                  CreateOrReplaceNewCarrierModule("6DL1193-6GA00-0NN0", s.PluggedModule(SolutionGraph)!);
                              });
        }
    }

    private List<List<Slot>> GetSlotGroupsToProcess(IEnumerable<Module> peripheryModules)
    {
        // peripheryModules is non-empty whenever OnDeviceSelected gets this far, so First and Last
        // do not throw.
        var peripheryModuleSlots = peripheryModules
                                   .Select(mod => (Slot)mod.GetSlotIncoming(SolutionGraph))
                                   .OrderBy(s => s.SlotPositionInRack)
                                   .ToList();
        var firstSlot = peripheryModuleSlots.First();
        var lastSlot = peripheryModuleSlots.Last();
        // The range includes empty slots between the first and last module, and those empty slots
        // count toward a group's eight.
        var allSlots = firstSlot.GetRack(SolutionGraph)
                                .GetSlots(SolutionGraph)
                                .ToList()
                                .Where(s => IsInModuleRange(s, firstSlot, lastSlot))
                                .ToList();
        var allSlotsWithMaximumModuleLength = allSlots
                                             .Where(s => s.PluggedModule(SolutionGraph) != null)
                                             .Where(s => IsNotAllowedOnCarrierModuleSlots(s.PluggedModule(SolutionGraph)!))
                                             .ToList();

        var remainingSlots = new List<Slot>(allSlots);
        var slotGroups = new List<List<Slot>>();
        // Each restricted slot closes the allowed slots before it into groups and is then dropped.
        // For example, slots 1 to 12 with a restricted module in slot 6 give groups 1-5 and 7-12,
        // while slots 1 to 20 with none give 1-8, 9-16 and 17-20.
        foreach (var restrictedModule in allSlotsWithMaximumModuleLength)
        {
            var modulesWithoutRestrictedModulesBefore = remainingSlots
                                                       .Where(s => s.SlotPositionInRack < restrictedModule.SlotPositionInRack)
                                                       .Where(s => s.PluggedModule(SolutionGraph) == null || !IsNotAllowedOnCarrierModuleSlots(s.PluggedModule(SolutionGraph)!))
                                                       .ToList();
            if (!modulesWithoutRestrictedModulesBefore.Any())
            {
                // A restricted slot with nothing usable before it, such as a second restricted
                // module right after another, yields no group.
                remainingSlots.Remove(restrictedModule);
                continue;
            }

            AddSlotGroupsWithMaxSizeOfEight(modulesWithoutRestrictedModulesBefore, slotGroups);
            // Both branches drop the restricted slot, so no group ever holds a module that may not
            // sit on carrier slots.
            remainingSlots.Remove(modulesWithoutRestrictedModulesBefore.Concat(restrictedModule.Yield()));
        }

        if (remainingSlots.Any())
        {
            AddSlotGroupsWithMaxSizeOfEight(remainingSlots, slotGroups);
        }

        return slotGroups;
    }

    private static void AddSlotGroupsWithMaxSizeOfEight(IEnumerable<Slot> slots, ICollection<List<Slot>> toSlotGroups)
    {
        slots.Chunk(CreatePeripheryCarrierModuleAutoRule.EightSlots)
             .ForEach(group => toSlotGroups.Add(group.ToList()));
    }

    private static bool IsInModuleRange(Slot slot, Slot? firstSlot, Slot? lastSlot)
    {
        // Both bounds are inclusive; a null bound makes the lifted comparison false, which
        // excludes the slot.
        return slot.SlotPositionInRack >= firstSlot?.SlotPositionInRack && slot.SlotPositionInRack <= lastSlot?.SlotPositionInRack;
    }

    private void CreateOrReplaceNewCarrierModule(string carrierModuleMlfb, Module module)
    {
        var existingCarrierModule = GetPeripheryCarrierModule(module);
        if (existingCarrierModule != null)
            RemoveCarrierModule(existingCarrierModule!);

        var carrierModule = SolutionFactory.CreateAccessory(carrierModuleMlfb);
        module.Add(carrierModule, SolutionGraph);
        
        // This mark is what lets RemoveCarrierModule delete the carrier on a later run.
        SetCreatedByAutoRule(carrierModule);
    }

    private void CreateCarrierModules(ICollection<Slot> inSlotGroup, ICollection<Module> remainingModules, string carrierModuleMlfb)
    {
        foreach (var slot in inSlotGroup)
        {
            var module = slot.PluggedModule(SolutionGraph);
            if (module == null)
                continue;
            
            // The index counts from the first occupied slot, and groups have at most eight slots,
            // so only that module gets the carrier. For example, with slots 3 to 10 and slot 3
            // empty, the module in slot 4 has index 0.
            if(IsCarrierModuleSlot(slot, SlotsAfterFirstModule(inSlotGroup), CreatePeripheryCarrierModuleAutoRule.EightSlots))
                CreateOrReplaceNewCarrierModule(carrierModuleMlfb, module);

            // Every module in the group counts as covered, whether or not it received the carrier
            // itself.
            remainingModules.Remove(module);
        }
    }

    private IList<Slot> SlotsAfterFirstModule(ICollection<Slot> inSlotGroup)
    {
        // Called only after an occupied slot was found in the group, so First always finds a
        // match.
        var firstModuleSlot = inSlotGroup.First(s => s.PluggedModule(SolutionGraph) != null);
        return inSlotGroup.Where(slot => slot.SlotPositionInRack >= firstModuleSlot.SlotPositionInRack).ToList();
    }

    private static bool IsCarrierModuleSlot(Slot slot, IList<Slot> inSlots, int maxCarrierModuleSlotCount)
    {
        // A slot missing from inSlots gives IndexOf -1, whose remainder is not 0.
        return inSlots.IndexOf(slot) % maxCarrierModuleSlotCount == 0;
    }

    private void RemoveCarrierModule(Article article)
    {
        // Carriers not created by an auto rule are left in place.
        if (IsCreatedByAutoRule(article))
        {
            SolutionGraph.Remove(article);
        }
    }

    public override bool When()
    {
        if (!base.When())
            return false;

        if (!IsDone<NotExistsRackAutoRule>())
            return false;

        if (!IsDone<SetDevicePropertiesAutoRule>())
            return false;

        // The IterateDevices result is ignored. The rule is marked done even when no device
        // matched, which releases MustChangedRackLengthAutoRule, since that rule waits on this
        // one.
        IterateDevices(d => d.DeviceTypeId == "ET200_SP_HA");
        MarkAsDone<CreatePeripheryCarrierModuleAutoRule>();
        return true;
    }
}
