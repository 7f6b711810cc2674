namespace Cyravex.SelectionTool.Business.Rules.ComfortPanelPro;

using Cyravex.SelectionTool.Business.Rules.Base.ControlElements;

/// <summary>
/// Checks, if too many extension units are plugged into the system.
/// </summary>
public class ExtensionUnitsCountExceededRule : BaseRackCountExceededRule
{
    /// <summary>
    /// Initializes a new instance of the <see cref="ExtensionUnitsCountExceededRule"/> class.
    /// </summary>
    public ExtensionUnitsCountExceededRule()
    {
        // Exceeding the rack limit is reported as an error, not a warning.
        RuleType = Rule.RuleTypes.Error;
    }

    /// <summary>
    /// Gets the max rack count.
    /// </summary>
    protected override int MaxRackCount => 2;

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

        // Only Comfort Panel Pro and Unified Comfort Panel Pro devices are checked; the base
        // condition must pass first.
        return IterateDevices(d => d.DeviceTypeId is "ComfortPanelPro" or "UnifiedComfortPanelPro");
    }
}
