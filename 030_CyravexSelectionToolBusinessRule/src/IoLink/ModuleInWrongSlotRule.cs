/*
 * Flags IoLink devices whose unplugged racks start with a module that has more than one additional
 * IoLink port and is outside the DalrilinCompactStarter group, yet also hold modules of another
 * kind. OnDeviceSelected takes the module in the first occupied slot of each rack, and
 * IsNonDalrilinQuadruplet classifies it. CheckIfAllModulesAreQuadruplet then reports every slot
 * whose module fails that test. Each report names the slot and retracts the device and its graph.
 */
using Cyravex.Business.Model;
using Cyravex.Shared.Units;
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;

namespace Cyravex.SelectionTool.Business.Rules.IoLink;

/// <summary>
/// Error rule: once a rack's first module is a multi-port module outside the Dalrilin group, every
/// plugged module must be one too.
/// </summary>
public class ModuleInWrongSlotRule : BaseDeviceRule
{
    public ModuleInWrongSlotRule()
    {
        RuleType = "Error";
    }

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

    private void CheckIfAllModulesAreQuadruplet(ISolutionGraph deviceGraph, List<Slot> slotsWithModules, Device device)
    {
        // Every mismatching slot gets its own violation, and the retractions repeat once per slot.
        // The query is lazy, so each plugged module is looked up as the loop runs.
        var modules = slotsWithModules.Select(slotsWithModule => new { slotsWithModule, module = slotsWithModule.PluggedModule(deviceGraph) }).Where(a => !IsNonDalrilinQuadruplet(a.module)).Select(a => a.slotsWithModule);
        foreach (Slot slot in modules)
        {
            AddConstraintAndRetract(deviceGraph, device, slot);
        }
    }

    private bool IsNonDalrilinQuadruplet(IArticle module)
    {
        var amountOfIoLinkPorts = ProductService.GetArticlePropertyValue(module.Mlfb, "IoLinkAdditionalPortCount");

        bool isQuadruplet = false;
        // A missing property counts as not multi-port.
        if (!amountOfIoLinkPorts.IsNull)
        {
            // For example, a count of 3 gives true, and a count of 1 or 0 gives false.
            isQuadruplet = amountOfIoLinkPorts.AsInt() > 1;
        }

        var isMemberOfBlodmiStarter = ProductService.IsMemberOfArticleGroup(module.Mlfb, "DalrilinCompactStarter");
        // A Dalrilin group member is never counted, whatever its port count, so racks it starts
        // are not checked by this rule.
        return isQuadruplet && !isMemberOfBlodmiStarter;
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
            // A rack with at most one slot, or with no plugged module, stops the scan of all
            // remaining racks.
            if (slots.Count <= 1)
            {
                return;
            }

            var slotsWithModule = slots.Where(slot => slot.HasModule(deviceGraph)).ToList();
            var firstModule = slotsWithModule.Select(item => item.PluggedModule(SolutionGraph)).FirstOrDefault();
            if (firstModule == null)
            {
                return;
            }
            if (IsNonDalrilinQuadruplet(firstModule))
            {
                CheckIfAllModulesAreQuadruplet(deviceGraph, slotsWithModule, device);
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
