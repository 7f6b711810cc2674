namespace Cyravex.SelectionTool.Business.Rules.ComfortPanelPro;

using Base.ControlElements;

/// <summary>
/// Checks for RFID slots already taken in devices with extension racks.
/// </summary>
public class RfidReaderSlotsAlreadyTakenRule : BaseRfidReaderSlotsAlreadyTakenRule
{
    /// <summary>
    /// Gets device type with extension racks.
    /// </summary>
    /// <returns>List of device type IDs.</returns>
    protected override IEnumerable<string> GetDeviceTypes()
    {
        yield return "ComfortPanelPro";
        yield return "UnifiedComfortPanelPro";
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
