/*
 * Runs each string "EquipmentLabel" in the solution graph through the equipment identifier
 * service's Sanitize and writes the result back only if it differs. Then sets the rule's done
 * flag.
 */
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Business.SelectionTool.Model;
using Cyravex.Business.SelectionTool.Services;
using Cyravex.Rule;

namespace Cyravex.SelectionTool.Business.Rules.GeneralFinal.EquipmentIdentifier.Auto;

/// <summary>
/// Diese Rule säubert alle schon vorhandenen Geräte-Ausweisungen auf verbotene Zeichen.
/// </summary>
public class SanitizeEquipmentIdentifiersAutoRule : BaseRule
{
    /// <inheritdoc />
    public SanitizeEquipmentIdentifiersAutoRule()
    {
        RuleType = "Auto";
    }

    /// <inheritdoc />
    public override void Then()
    {
        var identifierService = FactLocator.ResolveGlobal<IEquipmentIdentifierService>();

        foreach (var identifiable in SolutionGraph.GetIdentifiables())
        {
            // Elements without the property, or with a non-string value, are left untouched.
            if (identifiable.GetProperty("EquipmentLabel") is not string currentLabel)
                continue;
            var sanitizedLabel = identifierService.Sanitize(currentLabel);
            // Writing only on change leaves unchanged elements unmodified.
            if (sanitizedLabel != currentLabel)
                identifiable["EquipmentLabel"] = sanitizedLabel;
        }

        MarkAsDone<SanitizeEquipmentIdentifiersAutoRule>();
    }
}
