/*
 * Reports an error for the first module on an S1500 controller that sits in a slot its article
 * groups do not allow. OnDeviceSelected walks the plugged modules. HasModuleRightSlotPosition
 * fetches each module's groups and incoming slot, and IsPluggedToValidSlot applies the slot rules.
 * The first failure records the slot name, retracts the device and its graph, and stops the scan.
 */
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.S71500;

public class ModuleInWrongSlotRule : BaseDeviceRuleS71500
{
    /// <summary>
    /// Slot names are compared as strings; 0, 1 and 100 are the reserved positions checked below.
    /// </summary>
    private const string PowerModuleSlotName = "100";
    private const string PowerSupplySlotName = "0";
    private const string CpuModuleSlotName = "1";

    public ModuleInWrongSlotRule()
    {
        RuleType = RuleTypes.Error;
    }

    private void AddConstraintViolation(ISolutionGraph deviceGraph, Device device, Slot wrongSlot)
    {
        ConstraintViolations.Add(new RuleConstraintViolation
        {
            Object = device,
            Rule = this,
            InvolvedObjects = [wrongSlot.Name]
        });

        FactLocator.Retract(device);
        FactLocator.Retract(deviceGraph);
    }

    /// <summary>
    /// This throws RuleException rather than returning, so a null module or graph aborts the rule.
    /// </summary>
    private void CheckParametersForNull(Module module, ISolutionGraph deviceGraph)
    {
        if (null == module)
        {
            throw new RuleException(this, "module is null.");
        }
        if (null == deviceGraph)
        {
            throw new RuleException(this, "solution graph is null.");
        }
    }

    private bool HasModuleRightSlotPosition(Module module, out Slot moduleSlot, ISolutionGraph deviceGraph)
    {
        CheckParametersForNull(module, deviceGraph);

        var moduleArticleGroups = ProductService.GetArticleGroupNames(module.Mlfb);

        // moduleSlot is assigned before validation so the caller can report it even when the check
        // fails.
        moduleSlot = module.GetSlotIncoming(deviceGraph);

        return IsPluggedToValidSlot(moduleSlot, moduleArticleGroups);
    }

    private static bool IsPluggedToValidSlot(Slot moduleSlot, IEnumerable<string> moduleArticleGroups)
    {
        // The groups are materialised once so the Contains checks below do not re-enumerate them.
        var groups = moduleArticleGroups.ToList();
        // Groups are tested in this order, so a module in several groups takes the first matching
        // branch; for example, one in both the PowerSupply and CPU groups is judged by the
        // PowerSupply rule.
        if (groups.Contains(ArticleProperties.Values.ArticleGroup.PowerSupply))
        {
            // A power supply may sit in slot 0 or any ordinary slot, but not in slot 1 or slot
            // 100.
            return moduleSlot.Name != PowerModuleSlotName && moduleSlot.Name != CpuModuleSlotName;
        }

        if (groups.Contains(ArticleProperties.Values.ArticleGroup.CPU))
        {
            return moduleSlot.Name == CpuModuleSlotName;
        }

        if (groups.Contains(ArticleProperties.Values.ArticleGroup.Powermodule))
        {
            // A power module is accepted only in slot 100 or slot 0.
            return moduleSlot.Name == PowerModuleSlotName || moduleSlot.Name == PowerSupplySlotName;
        }

        // All other modules must avoid slots 0, 1 and 100; a module in slot 2 passes, and one in
        // slot 0 fails.
        return moduleSlot.Name != PowerModuleSlotName && moduleSlot.Name != CpuModuleSlotName && moduleSlot.Name != PowerSupplySlotName;
    }

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        var device = GetDevice(deviceGraph);

        if (null == device)
        {
            return;
        }

        foreach (var pluggedModule in device.GetArticlesPluggedInRacks<Module>(deviceGraph))
        {
            if (!HasModuleRightSlotPosition(pluggedModule, out var moduleSlot, deviceGraph))
            {
                AddConstraintViolation(deviceGraph, device, moduleSlot);
                // The loop stops after the first violation, so each device gets at most one
                // report; the device and graph have already been retracted.
                break;
            }
        }
    }

    public override bool When()
    {
        if (!base.When())
        {
            return false;
        }

        return IterateDevices(d => DeviceTypes.Controller.S1500 == d.DeviceTypeId);
    }
}
