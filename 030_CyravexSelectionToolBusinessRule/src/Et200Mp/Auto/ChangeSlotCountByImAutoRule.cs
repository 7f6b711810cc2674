/*
 * Resizes the slot list of the first rack of an ET200_MP device to fit the interface module
 * plugged into it. When a device is selected, the rule finds the first module in the article group
 * "Interfacemodule" and reads its MaxModuleCountPerRack property. It compares that limit with the
 * number of named slots to the right of the module. If they differ, it trims the rack from a
 * chosen slot onward, appends new slots and writes the device subgraph back into the global graph.
 * Then records a passed fact, and When limits the rule to ET200_MP devices.
 */
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Specific.IoSystems.Mp;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.SelectionTool.Business.Rules.Facts;
using Cyravex.Logging;
using Cyravex.Rule;
using Cyravex.Rule.Fact;

namespace Cyravex.SelectionTool.Business.Rules.Et200Mp.Auto;

public class ChangeSlotCountByImAutoRule : BaseDeviceAutoRule
{
    public ChangeSlotCountByImAutoRule()
    {
        RuleType = "Auto";
    }

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        var globalInsertedGraph = FactLocator.ResolveGlobal<ISolutionGraph>();
        var device = GetDevice(deviceGraph);
        // Despite its name, this variable holds the device's first rack. A device without a rack
        // has nothing to resize.
        var slot = deviceGraph.GetRacks(device)
                              .FirstOrDefault();
        if (null == slot)
            return;

        var im = SolutionProductHelper.GetPluggedModulesInRacksByArticleGroup(device, "Interfacemodule", deviceGraph, ProductService)
                                      .FirstOrDefault();
        if (null == im)
            return;

        // The module's last incoming slot gives its position in the rack.
        var imSlot = im.GetSlotsIncoming(deviceGraph)
                       .LastOrDefault();
        if (null == imSlot)
            return;

        var imSlotPosition = imSlot.SlotPositionInRack;
        // Two is added to the article property. For example, a property value of 30 gives
        // maxModuleCount 32.
        var maxModuleCount = ProductService.GetArticlePropertyValue(im.Mlfb, "MaxModuleCountPerRack")
                                 .AsInt() + 2;

        var currentSlotCount = slot.GetSlots(deviceGraph, false)
                                   .Count();
        // This works out to the module position plus the raw property value. For example, a module
        // at position 1 with a property of 30 gives 1 + 32 - 2 = 31.
        var imMaxSlotNumber = imSlotPosition + maxModuleCount - 2;

        var maxUsedSlotPosition = slot.GetSlot(imMaxSlotNumber, deviceGraph);
        // If no slot exists at the limit, the highest-positioned slot becomes the anchor instead,
        // so the rack can grow from its current end.
        if (null == maxUsedSlotPosition)
        {
            var maxSlot = slot.GetSlots(deviceGraph, false)
                              .OrderByDescending(sl => sl.SlotPositionInRack)
                              .FirstOrDefault();
            if (maxSlot != null)
            {
                maxUsedSlotPosition = slot.GetSlot(maxSlot.SlotPositionInRack, deviceGraph);
            }
        }
        else
        {
            // If any article sits to the right of the limit slot, the rack is left as it is so
            // that no plugged module is dropped.
            if (!IsRightSlotsEmpty(maxUsedSlotPosition, slot, deviceGraph))
                return;
        }

        // Rebuilding happens only when the named slots to the right of the module do not already
        // match maxModuleCount.
        if (CountRightSlots(imSlot, slot, deviceGraph) != maxModuleCount)
        {
            RemoveAllRightSlots(maxUsedSlotPosition, slot, globalInsertedGraph);
            // The count of new slots uses currentSlotCount, which was taken before the removal.
            // For example, 20 slots and a maxModuleCount of 32 add 12 slots. A zero or negative
            // difference adds none.
            CreateNewSlots(maxUsedSlotPosition, slot, globalInsertedGraph, maxModuleCount - currentSlotCount);
            RuleHelper.ReplaceDeviceSubGraph(deviceGraph, device, this, globalInsertedGraph, FactLocator);
        }
    }

    private bool IsRightSlotsEmpty(Slot currentSlot, Rack currentRack, ISolutionGraph deviceGraph)
    {
        var currentRackSlotCount = deviceGraph.GetSlots(currentRack)
                                              .Count();
        // When the slot's position plus one equals the slot count, the slot is treated as the last
        // one and nothing lies to its right.
        if (currentSlot.SlotPositionInRack + 1 == currentRackSlotCount)
            return true;

        // This is true only if every slot with a higher position carries no articles. It is also
        // true when there are no such slots.
        return deviceGraph.GetSlots(currentRack)
                          .Where(slot => slot.SlotPositionInRack > currentSlot.SlotPositionInRack)
                          .Select(slot => slot.GetArticlesAll(deviceGraph, false))
                          .All(articles => !articles.Any());
    }

    public override void Then()
    {
        base.Then();
        FactLocator.Insert(new RulePassedFact<ChangeSlotCountByImAutoRule>(), this);
    }

    private int CountRightSlots(Slot currentSlot, Rack rack, ISolutionGraph deviceGraph)
    {
        // Slots with an empty name, or with the same name as the reference slot, are not counted.
        return deviceGraph.GetSlots(rack)
                          .Count(slot => slot.SlotPositionInRack > currentSlot.SlotPositionInRack && slot.Name != currentSlot.Name && !string.IsNullOrEmpty(slot.Name));
    }

    private void CreateNewSlots(Slot currentSlot, Rack currentRack, ISolutionGraph solutionGraph, int newSlotCount)
    {
        int newSlotNumber = currentSlot.SlotPositionInRack;
        for (var i = 0; i < newSlotCount; i++)
        {
            try
            {
                // New names continue from the reference slot's numeric name. For example, name "5"
                // with three new slots gives "6", "7" and "8". If parsing fails, the error is
                // logged and the previous number is kept, which starts at the slot's position.
                newSlotNumber = Convert.ToInt32(currentSlot.Name) + i + 1;
            }
            catch (Exception ex)
            {
                GLog.Error(this, ex, "currentSlot.Name Could not be Converted To Int32");
            }
            var slot = SolutionFactory.CreateSlot(string.Format("{0:d}", newSlotNumber));
            currentRack.Add(slot, solutionGraph);
        }
    }

    private void RemoveAllRightSlots(Slot currentSlot, Rack currentRack, ISolutionGraph solutionGraph)
    {
        // Everything positioned after the anchor slot is removed, so new slots are appended
        // directly behind it.
        var currentRackSlots = currentRack.GetSlots(solutionGraph, false)
                                          .ToList();

        var rightSlots = currentRackSlots.ToList()
                                         .Where(slot => slot.SlotPositionInRack > currentSlot.SlotPositionInRack)
                                         .ToList();

        currentRack.RemoveSlots(rightSlots, solutionGraph);
    }

    public override bool When()
    {
        if (!base.When()) return false;
        return IterateDevices(d => "ET200_MP" == d.DeviceTypeId);
    }
}
