namespace Cyravex.SelectionTool.Business.Rules.ComfortPanelPro.Auto;

using Cyravex.SelectionTool.Business.Rules.Base.ControlElements.Auto;

/// <summary>
/// Clear the label text property.
/// </summary>
public class ClearLabelTextPropertyAutoRule : BaseClearLabelTextPropertyAutoRule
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
        MarkAsDone<ClearLabelTextPropertyAutoRule>();

        IterateDevices(d => d.DeviceTypeId is "ComfortPanelPro" or "UnifiedComfortPanelPro");

        return true;
    }
}
