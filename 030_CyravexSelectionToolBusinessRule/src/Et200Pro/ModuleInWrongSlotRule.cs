/*
 * Checks that each module plugged in a device's racks sits in a slot allowed by its article
 * groups. HasModuleRightSlotPosition matches the module's groups against fixed slot names.
 * OnDeviceSelected records a violation carrying the slot name for the first misplaced module, then
 * retracts the device and its graph.
 */
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using System.Linq;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.Et200Pro;

public class ModuleInWrongSlotRule : BaseDeviceRuleEt200Pro
{
    /// <summary>
    /// A module's slot counts as right only when Slot.Name matches these strings exactly.
    /// </summary>
    private const string PowerSupplySlotName = "PS";
    private const string InterfaceModuleSlotName = "00";
    private const string InterfaceModuleWithCpuSlotName = "02";
    private const string CpuSlotName = "01";

    public ModuleInWrongSlotRule()
    {
        RuleType = RuleTypes.Error;
    }

    /// <summary>
    /// Returns whether the module's incoming slot fits its article groups, and hands that slot back
    /// through wrongSlot whatever the result. Groups are tested in a fixed order and the first
    /// match decides, so a module in both ImWithCpu and Cpu must sit in 02. An ElectronicModule may
    /// sit anywhere except PS and 00, and modules in none of the groups always pass. A null module
    /// or graph throws a RuleException.
    /// </summary>
    private bool HasModuleRightSlotPosition(Module? module, out Slot? wrongSlot, ISolutionGraph deviceGraph)
    {
        if (null == module)
        {
            throw new RuleException(this, "module is null.");
        }
        if (null == deviceGraph)
        {
            throw new RuleException(this, "solution graph is null.");
        }

        var articleGroups = ProductService.GetArticleGroupNames(module.Mlfb).ToList();
        wrongSlot = module.GetSlotIncoming(deviceGraph);

        if (articleGroups.Contains("PowerSupply"))
        {
            return wrongSlot.Name == PowerSupplySlotName;
        }
        else if (articleGroups.Contains("ImWithCpu"))
        {
            return wrongSlot.Name == InterfaceModuleWithCpuSlotName;
        }
        else if (articleGroups.Contains("Cpu"))
        {
            return wrongSlot.Name == CpuSlotName;
        }
        else if (articleGroups.Contains("Interfacemodule"))
        {
            return wrongSlot.Name == InterfaceModuleSlotName;
        }
        else if (articleGroups.Contains("ElectronicModule"))
        {
            return wrongSlot.Name != PowerSupplySlotName && wrongSlot.Name != InterfaceModuleSlotName;
        }

        return true;
    }

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        Device? device = GetDevice(deviceGraph);
        if (null == device)
        {
            return;
        }

        // The loop returns at the first misplaced module, so a device gets at most one violation
        // from this rule.
        foreach (Module module in device.GetArticlesPluggedInRacks<Module>(deviceGraph))
        {
            if (!HasModuleRightSlotPosition(module, out var wrongSlot, deviceGraph))
            {
                ConstraintViolations.Add(new RuleConstraintViolation
                {
                    Object = device, Rule = this, InvolvedObjects = new object[]
                    {
                        wrongSlot.Name
                    }
                });

                FactLocator.Retract(device);
                FactLocator.Retract(deviceGraph);
                return;
            }
        }
    }

    public override bool When()
    {
        return base.When() && IterateDevices(d => "ET200_PRO" == d.DeviceTypeId);
    }
}
