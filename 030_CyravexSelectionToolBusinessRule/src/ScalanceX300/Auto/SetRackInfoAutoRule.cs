/*
 * Gives each unplugged rack of a ScalanceX300 device a rack type and, where the rack has none, its
 * slots from the product catalog. It then replaces the device sub-graph in the project graph. When
 * waits for the NotExistsRackAutoRule passed fact, and Then inserts this rule's own passed fact.
 */
namespace Cyravex.SelectionTool.Business.Rules.ScalanceX300.Auto;

using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule.Fact;
using Cyravex.SelectionTool.Business.Rules.Base;

public class SetRackInfoAutoRule : BaseDeviceAutoRule {
    public SetRackInfoAutoRule() {
        RuleType = "Auto";
    }

    /// <summary>
    /// Returns Extension once any rack in the list is Central, and Central otherwise. The list
    /// holds the same rack objects being updated, so two untyped racks become Central and then
    /// Extension.
    /// </summary>
    private static string GetRackType(IEnumerable<Rack> racks) {
        return racks.Any(ra => ra.RackType == "Central") ? "Extension" : "Central";
    }


    protected override void OnDeviceSelected(ISolutionGraph deviceGraph) {
        var projectGraph = FactLocator.ResolveGlobal<ISolutionGraph>();
        var device = GetDevice(deviceGraph);
        var racks = device.GetArticlesUnplugged<Rack>(deviceGraph).ToList();
        if (racks.Count < 1) {
            return;
        }

        foreach (var rack in racks) {
            // The type is set before SetSlots because the slot types looked up there depend on
            // rack.RackType.
            if (string.IsNullOrEmpty(rack.RackType)) {
                rack.RackType = GetRackType(racks);
            }

            if (!rack.GetSlots(deviceGraph).Any()) {
                SetSlots(projectGraph, device, rack);
            }
        }

        // This runs after every rack has been visited, whether or not anything changed.
        RuleHelper.ReplaceDeviceSubGraph(deviceGraph, device, this, projectGraph, FactLocator);
    }

    private void SetSlots(ISolutionGraph deviceGraph, Device device, Rack rack) {
        foreach (var slot in ProductService.GetSlotTypes(rack.Mlfb, device.DeviceTypeId, rack.RackType)
                     .OrderBy(item => item.SlotPositionInRack)
                     .Select(SolutionFactory.CreateSlot)) {
            rack.Add(slot, deviceGraph);
        }
    }

    public override void Then() {
        base.Then();

        FactLocator.Insert(new RulePassedFact<SetRackInfoAutoRule>(), this);
    }

    public override bool When() {
        if (!base.When()) {
            return false;
        }

        if (!FactLocator.Resolve<IRulePassedFact<NotExistsRackAutoRule>>(this).Any()) {
            return false;
        }

        return IterateDevices(d => "ScalanceX300" == d.DeviceTypeId);
    }
}
