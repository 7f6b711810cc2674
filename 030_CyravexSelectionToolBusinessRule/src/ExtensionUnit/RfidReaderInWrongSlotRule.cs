using System.Collections.Generic;
using System.Linq;
using Cyravex.SelectionTool.Business.Rules.Base.ControlElements;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.ExtensionUnit;

/// <summary>
/// Diese Rule initiiert, dass ein Fehler angezeigt wird, wenn der RFID-Lesers in einem falschen Slot registriert ist.
/// </summary>
public class RfidReaderInWrongSlotRule : BaseRfidReaderInWrongSlotRule
{
    protected override IEnumerable<string> GetDeviceTypes()
    {
        yield return "ExtensionUnit";
    }

    /// <inheritdoc />
    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        // The whole device graph is recorded as the constraint, so Then works on each selected
        // device.
        WhenResults.Add(new RuleConstraint(deviceGraph, this));
    }

    /// <inheritdoc />
    public override void Then()
    {
        // Then is overridden to step only through devices that have extension racks.
        StepThroughDevicesWithExtensionRacks();
    }

    /// <inheritdoc />
    public override bool When()
    {
        if (!base.When())
        {
            return false;
        }

        // Device type matching goes through GetDeviceTypes, so adding a type there widens this
        // rule.
        return IterateDevices(d => GetDeviceTypes().Contains(d.DeviceTypeId));
    }
}
