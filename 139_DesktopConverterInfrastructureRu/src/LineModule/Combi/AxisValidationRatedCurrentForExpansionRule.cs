/*
 * Checks one axis validation item for a rated-current limit violation on an expansion CDM slot and
 * turns it into a notification. The project resolves the axis name, and the globalization service
 * translates the slot's text id. Both are joined into the translated title, while the message
 * stays a text id. Anything other than an Error result yields an empty title, an empty message and
 * None.
 */
using System.Collections.Generic;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Desktop.Converter.Infrastructure.Globalization;
using Desktop.Converter.Infrastructure.Rules.Common.Combi;
using Cyravex.Plugin;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Common.Infrastructure.Globalization;
using Shared.Converter.DomainModel.LineModule.Validation;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.Converter.Infrastructure.Rules.LineModule.Combi;

/// <summary>
///     This rule validates if the assigned expansion CDM violates the rated current limit
/// </summary>
public class AxisValidationRatedCurrentForExpansionRule : AxisValidationRuleBase
{
    private readonly ISizerGlobalization _globalization;
    private readonly IReadOnlyProject _project;

    public AxisValidationRatedCurrentForExpansionRule(ISizerGlobalization globalization, IReadOnlyProject project)
    {
        _globalization = globalization;
        _project = project;
    }

    /// <summary>
    /// RuleId is the Expansion1 entry, so the Expansion2 id is reachable only through
    /// RelevantRuleIds.
    /// </summary>
    public override Guid RuleId => RelevantRuleIds[CombiSlotType.Expansion1];

    /// <summary>
    /// Maps each expansion slot to its own rule id. A new dictionary is created on every access.
    /// </summary>
    protected internal override IDictionary<CombiSlotType, Guid> RelevantRuleIds =>
        new Dictionary<CombiSlotType, Guid>
        {
            { CombiSlotType.Expansion1, Guid.Parse("B9536D2F-D05C-4D0B-B175-D9564D1929E5") },
            { CombiSlotType.Expansion2, Guid.Parse("E6799E01-412A-47E4-B26F-EB92F6B41D24") }
        };

    /// <inheritdoc />
    public override (string Title, string Message, CalculationResultType Type) CheckValue(
        AxisValidationStatusItem statusItem)
    {
        var title = string.Empty;
        var message = string.Empty;
        var calculationResult = CalculationResultType.None;
        // A null item returns the empty defaults before any project lookup or translation is
        // attempted.
        if (statusItem is null) return (title, message, calculationResult);

        if (statusItem.RatedCurrentLimitValidation == ValidationResult.Error)
        {
            var axisName = _project.GetAxis(statusItem.AxisId).Name;
            var cdmTypeText = _globalization.GetTranslatedText(statusItem.SlotType.GetTextId());
            // The title template gets one argument made of the slot text, a dash and the axis
            // name. For example, slot text T and an axis named Axis_3 give "T - Axis_3".
            title = string.Format(_globalization.GetTranslatedText("Sizer_ID_LineModule_Combi_RatedCurrent_Expansion_Title"),
                                  cdmTypeText + " - " + axisName);
            message = "Sizer_ID_LineModule_Combi_RatedCurrent_Expansion_Message";
            calculationResult = GetTstCalculationResultTypeForValidationResult(statusItem.RatedCurrentLimitValidation);
        }

        return (title, message, calculationResult);
    }
}
