namespace Cyravex.SelectionTool.Business.Rules.ComfortPanelPro.Auto;

using Base.ControlElements.Auto;

/// <summary>
/// Checks and sets default solution properties.
/// </summary>
public class SetDefaultPropertiesAutoRule : BaseSetDefaultPropertiesAutoRule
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

        // Marked done before iterating, so the completion check sees it even when no matching
        // device exists.
        MarkAsDone<SetDefaultPropertiesAutoRule>();

        IterateDevices(d => d.DeviceTypeId is "ComfortPanelPro" or "UnifiedComfortPanelPro");

        return true;
    }
}
