namespace Cyravex.SelectionTool.Business.Rules.ComfortPanelPro;

using Cyravex.Business.SelectionTool.Model;
using Cyravex.Rule;
using SelectionTool.Business.Rules.Base.ControlElements;

/// <summary>
/// Checks for rfid reader in the wrong slot in devices with extension racks.
/// </summary>
public class RfidReaderInWrongSlotRule : BaseRfidReaderInWrongSlotRule
{
    /// <summary>
    /// Gets device type with extension racks.
    /// </summary>
    /// <returns>List of device type IDs.</returns>
    protected override IEnumerable<string> GetDeviceTypes()
    {
        // The same two device types are matched by When, so both must change together.
        yield return "ComfortPanelPro";
        yield return "UnifiedComfortPanelPro";
    }

    /// <summary>
    /// Called when a device was selected.
    /// </summary>
    /// <param name="deviceGraph">The device graph.</param>
    protected override void OnDeviceSelected(ISolutionGraph deviceGraph)
    {
        // Every selected device graph is recorded as a constraint; Then walks these entries
        // through the extension racks.
        WhenResults.Add(new RuleConstraint(deviceGraph, this));
    }

    /// <summary>
    /// Raises the error.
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

        // Uses GetDeviceTypes so the filter and the device list cannot drift apart.
        return IterateDevices(d => GetDeviceTypes().Contains(d.DeviceTypeId));
    }
}
