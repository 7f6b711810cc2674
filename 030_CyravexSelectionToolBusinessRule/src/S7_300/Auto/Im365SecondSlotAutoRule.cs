/*
 * Copies an IM365 module across the central and extension rack of an S7-300 device. It acts only
 * when the device has exactly two unplugged racks, one of RackType Central and one of RackType
 * Extension. Exactly one of those racks must hold a module in the Im365 article group. That same
 * module object is then plugged into slot "3" of the other rack, and the device subgraph is
 * rebuilt. Then() only records that the rule passed.
 */
using System.Linq;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.S7_300.Auto;

public class Im365SecondSlotAutoRule : BaseDeviceAutoRule
{
    /// <summary>
    /// Compared with Slot.Name as a string when AddIm365ToRack looks up the target slot.
    /// </summary>
    private const string Im365Slot = "3";

    public Im365SecondSlotAutoRule()
    {
        RuleType = "Auto";
    }

    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        var selectionSolutionGraph = FactLocator.ResolveGlobal<ISolutionGraph>();
        var device = GetDevice(deviceGraph);
        var racks = device.GetArticlesUnplugged<Rack>(deviceGraph).ToList();

        // Any other rack count, such as one rack or three, leaves the device untouched.
        if (racks.Count != 2)
        {
            return;
        }

        var centralRack = racks.FirstOrDefault(ra => ra.RackType == "Central");
        var extensionRack = racks.FirstOrDefault(ra => ra.RackType == "Extension");

        if (null == centralRack || null == extensionRack)
        {
            return;
        }

        var im365ModuleInCentralRack = centralRack.GetPluggedModules(deviceGraph).FirstOrDefault(mod => ProductService.IsMemberOfArticleGroup(mod.Mlfb, "Im365"));
        var im365ModuleInExtensionRack = extensionRack.GetPluggedModules(deviceGraph).FirstOrDefault(mod => ProductService.IsMemberOfArticleGroup(mod.Mlfb, "Im365"));

        // Both racks already hold an IM365, so nothing is missing. If neither does, both checks
        // below fail and nothing is changed either.
        if (null != im365ModuleInCentralRack && null != im365ModuleInExtensionRack)
        {
            return;
        }

        if (null != im365ModuleInCentralRack)
        {
            AddIm365ToRack(extensionRack, selectionSolutionGraph, im365ModuleInCentralRack);
            RuleHelper.ReplaceDeviceSubGraph(deviceGraph, device, this, selectionSolutionGraph, FactLocator);
            return;
        }

        if (null != im365ModuleInExtensionRack)
        {
            AddIm365ToRack(centralRack, selectionSolutionGraph, im365ModuleInExtensionRack);
            RuleHelper.ReplaceDeviceSubGraph(deviceGraph, device, this, selectionSolutionGraph, FactLocator);
        }
    }

    private static void AddIm365ToRack(Rack rack, ISolutionGraph solutionGraph, Module im365Module)
    {
        rack.GetSlot(solutionGraph, sl => sl.Name == Im365Slot).Plug(im365Module, solutionGraph);
    }

    public override bool When()
    {
        if (!base.When())
        {
            return false;
        }
        return IterateDevices(d => "S7_300" == d.DeviceTypeId);
    }

    public override void Then()
    {
        base.Then();

        FactLocator.Insert(new RulePassedFact<Im365SecondSlotAutoRule>(), this);
    }
}
