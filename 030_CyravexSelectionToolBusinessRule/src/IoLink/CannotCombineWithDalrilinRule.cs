/*
 * Flags IoLink devices whose unplugged racks start with a DalrilinCompactStarter module but also
 * hold a module from outside that group. OnDeviceSelected walks each rack's slots in enumeration
 * order and takes the module in the first occupied one. If that module belongs to the group,
 * CheckIfAllModulesAreDalrilin looks for one that does not. A hit becomes a violation naming the
 * slot, and the device and its graph are retracted from the fact locator.
 */
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;

namespace Cyravex.SelectionTool.Business.Rules.IoLink;

/// <summary>
/// Error rule for IoLink devices: once a rack's first plugged module is a DalrilinCompactStarter,
/// every other plugged module must be one too.
/// </summary>
public class CannotCombineWithDalrilinRule : BaseDeviceRule
{
    public CannotCombineWithDalrilinRule()
    {
        RuleType = "Error";
    }

    /// <summary>
    /// Records the violation first, then retracts the device and its graph, in that order.
    /// </summary>
    private void AddConstraintAndRetract(ISolutionGraph deviceGraph, Device device, Slot slotsWithModule)
    {
        AddConstraintViolationForSlot(device, slotsWithModule);
        FactLocator.Retract(device);
        FactLocator.Retract(deviceGraph);
    }

    private void AddConstraintViolationForSlot(Device device, Slot slot)
    {
        object[] objects = new object[] { slot.Name };
        RuleConstraintViolation constraintViolation = new RuleConstraintViolation()
        {
            Object = device,
            Rule = this,
            InvolvedObjects = objects
        };
        ConstraintViolations.Add(constraintViolation);
    }

    private void CheckIfAllModulesAreDalrilin(ISolutionGraph deviceGraph, List<Slot> slotsWithModules, Device device)
    {
        // This collects the modules that break the rule, that is, those outside the
        // DalrilinCompactStarter group.
        var modules = slotsWithModules.Select(slot => slot.PluggedModule(deviceGraph)).Where(module => !ProductService.IsMemberOfArticleGroup(module.Mlfb, "DalrilinCompactStarter")).ToList();

        if (modules.Any())
        {
            // Only the first offending module is reported, through its slot looked up in the
            // device graph. So a rack with several foreign modules still gives one violation.
            Slot getDalrilinSlot = deviceGraph.GetSlot(modules.FirstOrDefault());
            AddConstraintAndRetract(deviceGraph, device, getDalrilinSlot);
        }
    }

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        Device? device = GetDevice(deviceGraph);
        if (device == null)
        {
            return;
        }

        var unpluggedRacks = device.GetArticlesUnplugged<Rack>(deviceGraph).Select(rack => rack.GetSlots(deviceGraph).ToList()).ToList();
        foreach (var slots in unpluggedRacks)
        {
            // A rack with at most one slot ends the whole method, so the device's later racks are
            // not checked.
            if (slots.Count <= 1)
            {
                return;
            }

            var slotsWithModule = slots.Where(slot => slot.HasModule(deviceGraph)).ToList();
            var firstModule = slotsWithModule.Select(item => item.PluggedModule(SolutionGraph)).ToList().FirstOrDefault();
            // A rack with no plugged module also ends the scan for this device.
            if (firstModule == null)
            {
                return;
            }
            if (ProductService.IsMemberOfArticleGroup(firstModule.Mlfb, "DalrilinCompactStarter"))
            {
                CheckIfAllModulesAreDalrilin(deviceGraph, slotsWithModule, device);
            }
        }
    }

    public override bool When()
    {
        if (!base.When())
        {
            return false;
        }
        return IterateDevices(d => "IoLink" == d.DeviceTypeId);
    }
}
