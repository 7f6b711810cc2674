namespace Cyravex.SelectionTool.Business.Rules.ComfortPanelPro;

using Base.ControlElements;

/// <summary>
/// Checks for modules in the wrong slot.
/// </summary>
public class ModuleInWrongSlotRule : BaseModuleInWrongSlotRule
{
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

        // The base condition runs first, then the check is limited to the two Comfort Panel Pro
        // device types.
        return IterateDevices(d => d.DeviceTypeId is "ComfortPanelPro" or "UnifiedComfortPanelPro");
    }
}
