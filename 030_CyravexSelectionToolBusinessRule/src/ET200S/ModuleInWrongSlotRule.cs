/*
 * Checks that the fixed slots of an ET200_S rack hold the right kinds of module. OnDeviceSelected
 * passes each plugged module to HasModuleRightSlotPosition, which picks the slot names according
 * to whether a CPU is plugged. It stops at the first mismatch, records one Error violation naming
 * the module and slot, and retracts the device and its graph.
 */
using ArticleGroups = Cyravex.Business.SelectionTool.Model.ArticleProperties.Values.ArticleGroup;
using Cyravex.Business.SelectionTool.Helper;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.ET200S;

public class ModuleInWrongSlotRule : BaseDeviceRuleEt200S
{
    /// <summary>
    /// Slot names are compared as strings; when a CPU is plugged, the expected interface and power
    /// module slots move from "0" and "1" to "2" and "4".
    /// </summary>
    private const string ImSlot = "0";
    private const string ImSlotWithCpu = "2";
    private const string PmSlot = "1";
    private const string PmSlotWithCpu = "4";

    public ModuleInWrongSlotRule()
    {
        RuleType = "Error";
    }

    /// <summary>
    /// Returns false only in two cases: a module in the expected interface module slot that lacks
    /// the Interfacemodule group, or a module in the power module slot that lacks the Powermodule
    /// group. A module in any other slot passes.
    /// </summary>
    private bool HasModuleRightSlotPosition(
        Device device,
        Module module,
        out Slot slot,
        ISolutionGraph deviceGraph)
    {
        if (module == null)
        {
            throw new RuleException(this, "module is null.");
        }

        if (deviceGraph is null)
        {
            throw new RuleException(this, "solution graph is null.");
        }

        var moduleArticleGroups = ProductService.GetArticleGroupNames(module.Mlfb).ToList();

        slot = module.GetSlotIncoming(deviceGraph);

        var imSlot = ImSlot;
        var pmSlot = PmSlot;
        if (SolutionProductHelper.GetPluggedModulesInRacksByArticleGroup(
                device,
                "Cpu",
                deviceGraph,
                ProductService).Any())
        {
            imSlot = ImSlotWithCpu;
            pmSlot = PmSlotWithCpu;
        }

        if (slot.Name == imSlot)
        {
            return moduleArticleGroups.Contains("Interfacemodule");
        }

        // If a compact interface module is plugged anywhere in the racks, any module may occupy
        // the power module slot, for example slot "4" when a CPU is present.
        if (slot.Name == pmSlot)
        {
            if (SolutionProductHelper.GetPluggedModulesInRacksByArticleGroup(
                    device,
                    "InterfacemoduleCompact",
                    deviceGraph,
                    ProductService).Any())
            {
                return true;
            }

            return moduleArticleGroups.Contains("Powermodule");
        }

        return true;
    }

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        var device = GetDevice(deviceGraph);
        if (device == null)
        {
            return;
        }

        foreach (var module in device.GetArticlesPluggedInRacks<Module>(deviceGraph))
        {
            if (!HasModuleRightSlotPosition(device, module, out var slot, deviceGraph))
            {
                ConstraintViolations.Add(new RuleConstraintViolation
                {
                    Object = device, Rule = this, InvolvedObjects = [module, slot.Name]
                });
                FactLocator.Retract(device);
                FactLocator.Retract(deviceGraph);
                return;
            }
        }
    }

    public override bool When()
    {
        var baseCheck = base.When();
        if (baseCheck is false)
        {
            return false;
        }

        var et200sDevices = IterateDevices(d => d.DeviceTypeId == "ET200_S");
        return et200sDevices;
    }
}
