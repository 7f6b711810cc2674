/*
 * Applies the inherited automatic RFID reader handling to "ExtensionUnit" devices. When runs
 * device iteration, then sets the done flag that the ExtensionUnit AllAutoRulesCompletedRule
 * requires. Then hands all work to the base class.
 */
using System.Collections.Generic;
using System.Linq;
using Cyravex.SelectionTool.Business.Rules.Base.ControlElements.Auto;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.ExtensionUnit.Auto;

/// <summary>
/// Diese Rule initiiert, dass ein RFID-Lesers automatisch hinzugefügt wird, wenn eine Erweiterungsgruppe selektiert wird.
/// </summary>
public class RfidReaderSelectedAutoRule : BaseRfidReaderSelectedAutoRule
{
    /// <inheritdoc />
    public RfidReaderSelectedAutoRule() => RuleType = "Auto";

    /// <summary>
    /// The single device type this rule covers; When filters devices by this list.
    /// </summary>
    protected override IEnumerable<string> GetDeviceTypes()
    {
        yield return "ExtensionUnit";
    }

    /// <inheritdoc />
    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        // Each selected device graph becomes one constraint, with no further check here.
        WhenResults.Add(new RuleConstraint(deviceGraph, this));
    }

    /// <inheritdoc />
    public override void Then()
    {
        StepThroughDevicesWithExtensionRacks();
    }

    /// <inheritdoc />
    public override bool When()
    {
        if (!base.When())
        {
            return false;
        }

        IterateDevices(d => GetDeviceTypes().Contains(d.DeviceTypeId));
        // Set on every passing When call, before Then has run.
        MarkAsDone<RfidReaderSelectedAutoRule>();
        return true;
    }
}
