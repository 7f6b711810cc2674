/*
 * Makes hidden slots that target a rack visible again on ET200_SP_HA devices. When() iterates the
 * matching devices, OnDeviceSelected records each such slot as a constraint, and Then() sets those
 * slots visible and inserts a passed fact for this rule.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP_HA.Auto;

/// <summary>
/// This rule resets the visibility flag on hidden slots whose target is a rack.
/// </summary>
public class CleanSlotVisibilityAutoRule : BaseDeviceAutoRule
{
    public CleanSlotVisibilityAutoRule()
    {
        RuleType = "Auto";
    }

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        var device = GetDevice(deviceGraph);
        if (null == device)
            return;

        // Walks every unplugged rack of the device and each of its slots; visible slots and slots
        // whose target is not a rack are skipped.
        var slotsWithModule = from rack in device.GetArticlesUnplugged<Rack>(deviceGraph)
                              from slot in rack.GetSlots(deviceGraph)
                              where !slot.Visible && slot.Target is Rack
                              select slot;

        foreach(var slot in slotsWithModule)
            WhenResults.Add(new RuleConstraint(slot, this));
    }

    public override void Then()
    {
        base.Then();

        var slotsToClean = GetWhenResultObjects<Slot>().ToList();
        foreach (var slot in slotsToClean)
            slot.Visible = true;
            
        // The fact is inserted however many slots were changed, including none.
        FactLocator.Insert(new RulePassedFact<CleanSlotVisibilityAutoRule>(), this);
    }

    public override bool When()
    {
        if (!base.When())
            return false;

        // The result of IterateDevices, filtered to the ET200_SP_HA device type, is returned
        // unchanged.
        return IterateDevices(d => "ET200_SP_HA" == d.DeviceTypeId);
    }
}
