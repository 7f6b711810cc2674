namespace Cyravex.SelectionTool.Business.Rules.ComfortPanelPro.Auto;

using Base.ControlElements.Auto;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;

/// <summary>
/// Checks if RFID reaader is selected in devices with extension racks.
/// </summary>
public class RfidReaderSelectedAutoRule : BaseRfidReaderSelectedAutoRule
{
    /// <summary>
    /// Initializes a new instance of the <see cref="RfidReaderSelectedAutoRule" /> class.
    /// </summary>
    public RfidReaderSelectedAutoRule()
    {
        // Runs as an auto rule, changing the configuration instead of reporting a problem.
        RuleType = RuleTypes.Auto;
    }

    /// <summary>
    /// Gets device type with extension racks
    /// </summary>
    /// <returns>Returns list of device type IDs .
    /// </returns>
    protected override IEnumerable<string> GetDeviceTypes()
    {
        yield return "ComfortPanelPro";
        yield return "UnifiedComfortPanelPro";
    }

    /// <summary>
    /// Called when [device selected].
    /// </summary>
    /// <param name="deviceGraph">The device graph.</param>
    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        // Every selected device graph is recorded as a constraint for Then to process.
        WhenResults.Add(new RuleConstraint(deviceGraph, this));
    }

    /// <summary>
    /// Raise the error.
    /// </summary>
    public override void Then()
    {
        StepThroughDevicesWithExtensionRacks();
    }

    /// <summary>
    /// Condition for the rule.
    /// </summary>
    /// <returns><c>True</c> if the rule was triggered, otherwise <c>false</c>.</returns>
    public override bool When()
    {
        if (!base.When())
        {
            return false;
        }

        return IterateDevices(d => GetDeviceTypes().Contains(d.DeviceTypeId));
    }
}
