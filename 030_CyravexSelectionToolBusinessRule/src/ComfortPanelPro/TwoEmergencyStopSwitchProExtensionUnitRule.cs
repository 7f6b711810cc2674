namespace Cyravex.SelectionTool.Business.Rules.ComfortPanelPro;

using Cyravex.SelectionTool.Business.Rules.Base.ControlElements;

/// <summary>
/// Checks, if at most 2 emergency stop switches are used.
/// </summary>
public class TwoEmergencyStopSwitchProExtensionUnitRule : BaseTwoEmergencyStopSwitchProExtensionUnitRule
{
    /// <summary>
    /// Gets the max emergency stop switches count.
    /// </summary>
    protected override int MaxEmergencyStopSwitchesCount => 2;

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

        // The limit of two emergency stop switches applies only to the two Comfort Panel Pro
        // device types.
        return IterateDevices(d => d.DeviceTypeId is "ComfortPanelPro" or "UnifiedComfortPanelPro");
    }
}
