namespace Cyravex.SelectionTool.Business.Rules.ComfortPanelPro;

using Base.ControlElements;

/// <summary>
/// Checks for rfid reader only one in extension rack selected.
/// </summary>
public class RfidReaderOnlyOneInExtensionRackSelectedRule : BaseRfidReaderOnlyOneInExtensionRackSelectedRule
{
    /// <summary>
    /// Initializes a new instance of the <see cref="RfidReaderOnlyOneInExtensionRackSelectedRule"/> class.
    /// </summary>
    public RfidReaderOnlyOneInExtensionRackSelectedRule()
    {
        // Selecting more than one reader in an extension rack is reported as an error.
        RuleType = Rule.RuleTypes.Error;
    }
    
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
