/*
 * Limits the inherited label-text clearing to "ExtensionUnit" devices and sets the done flag that
 * the ExtensionUnit AllAutoRulesCompletedRule waits for.
 */
using Cyravex.SelectionTool.Business.Rules.Base.ControlElements.Auto;

namespace Cyravex.SelectionTool.Business.Rules.ExtensionUnit.Auto;

/// <summary>
/// Diese Rule löscht die Beschriftungstexte an Erweiterungseinheiten.
/// </summary>
public class ClearLabelTextPropertyAutoRule : BaseClearLabelTextPropertyAutoRule
{
    /// <inheritdoc />
    public override bool When()
    {
        if (!base.When())
        {
            return false;
        }

        MarkAsDone<ClearLabelTextPropertyAutoRule>();
        IterateDevices(d => "ExtensionUnit" == d.DeviceTypeId);
        // Returns true whenever the base check passes, whether or not any device matched.
        return true;
    }
}
