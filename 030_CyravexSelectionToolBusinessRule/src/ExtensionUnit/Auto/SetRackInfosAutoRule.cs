/*
 * Updates the rack slots of each "ExtensionUnit" device and rebuilds the device subgraph only when
 * a slot actually changed.
 */
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Model.Extensions;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.ExtensionUnit.Auto;

/// <summary>
/// Diese Rule setzt die Slots der Racks einer Erweiterungseinheit und ersetzt bei Änderungen den Geräte-Teilgraphen.
/// </summary>
public class SetRackInfosAutoRule : BaseDeviceRule
{
    /// <inheritdoc />
    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        var device = GetDevice(deviceGraph);
        var racks = device.GetArticlesUnplugged<Rack>(deviceGraph);
        var changed = false;

        foreach (var rack in racks)
        {
            RuleHelper.SetAndChangeSlots(ProductService, SolutionGraph, device, rack, out var localChanged);
            // Uses OR so that a change in any single rack marks the whole device as changed.
            changed |= localChanged;
        }

        // An unchanged device keeps its subgraph, which avoids a replacement on every rule pass.
        if (changed)
            RuleHelper.ReplaceDeviceSubGraph(deviceGraph, device, this, SolutionGraph, FactLocator);
    }

    /// <inheritdoc />
    public override bool When()
    {
        if (!base.When())
        {
            return false;
        }

        IterateDevices(d => "ExtensionUnit" == d.DeviceTypeId);
        // Sets the flag under the ComfortPanelPro rule type; the ExtensionUnit
        // SetKp12ModuleAutoRule waits for exactly this flag.
        MarkAsDone<ComfortPanelPro.Auto.SetRackInfosAutoRule>();
        return true;
    }
}
