namespace Cyravex.SelectionTool.Business.Rules.ComfortPanelPro.Auto;

using Base.ControlElements.Auto;

/// <summary>
/// Check, if KP12 module must be enabled.
/// </summary>
public class SetKp12ModuleAutoRule : BaseSetKp12ModuleAutoRule
{
    /// <summary>
    /// Raise the error.
    /// </summary>
    public override void Then()
    {
        base.Then();

        // Marked done only after base.Then, so the completion check waits for the KP12 changes.
        MarkAsDone<SetKp12ModuleAutoRule>();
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

        // The KP12 decision depends on slots that SetRackInfosAutoRule assigns, so it must run
        // after that rule.
        if (!IsDone<SetRackInfosAutoRule>())
        {
            return false;
        }

        IterateDevices(d => d.DeviceTypeId is "ComfortPanelPro" or "UnifiedComfortPanelPro");

        return true;
    }
}
