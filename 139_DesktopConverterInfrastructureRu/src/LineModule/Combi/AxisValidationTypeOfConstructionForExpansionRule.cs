/*
 * Checks one axis validation item for a type-of-construction mismatch on an expansion CDM slot and
 * reports it. When TypeOfConstructionValidation is Error, the axis name from the project and the
 * translated slot text fill the translated title. The message then remains a text id, and the
 * result type is mapped from the validation result. Otherwise, and for a null item, everything
 * stays empty with type None.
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
///     This rule validates if the assigned expansion CDM has wrong type of construction
/// </summary>
public class AxisValidationTypeOfConstructionForExpansionRule : AxisValidationRuleBase
{
    private readonly ISizerGlobalization _globalization;
    private readonly IReadOnlyProject _project;

    public AxisValidationTypeOfConstructionForExpansionRule(ISizerGlobalization globalization, IReadOnlyProject project)
    {
        _globalization = globalization;
        _project = project;
    }

    /// <summary>
    /// Only the Expansion1 id is exposed as RuleId. Both slot ids are listed in RelevantRuleIds for
    /// the base class.
    /// </summary>
    public override Guid RuleId => RelevantRuleIds[CombiSlotType.Expansion1];

    protected internal override IDictionary<CombiSlotType, Guid> RelevantRuleIds =>
        new Dictionary<CombiSlotType, Guid>
        {
            { CombiSlotType.Expansion1, Guid.Parse("A1D28F4C-86BF-4E40-81E9-5F398076D99F") },
            { CombiSlotType.Expansion2, Guid.Parse("A7E7C61D-A515-47FE-97CF-EF3B39537A97") }
        };

    /// <inheritdoc />
    public override (string Title, string Message, CalculationResultType Type) CheckValue(
        AxisValidationStatusItem statusItem)
    {
        var title = string.Empty;
        var message = string.Empty;
        var calculationResult = CalculationResultType.None;
        // A null item returns the empty defaults before the project or the globalization service
        // is touched.
        if (statusItem is null) return (title, message, calculationResult);

        if (statusItem.TypeOfConstructionValidation == ValidationResult.Error)
        {
            var axisName = _project.GetAxis(statusItem.AxisId).Name;
            var cdmTypeText = _globalization.GetTranslatedText(statusItem.SlotType.GetTextId());
            // Slot text and axis name are joined with " - " before formatting. For example, slot
            // text T and axis Axis_1 give "T - Axis_1" as the single title argument.
            title = string.Format(
                _globalization.GetTranslatedText("Sizer_ID_LineModule_Combi_TypeOfConstruction_Expansion_Title"),
                cdmTypeText + " - " + axisName);
            message = "Sizer_ID_LineModule_Combi_TypeOfConstruction_Expansion_Message";
            calculationResult = GetTstCalculationResultTypeForValidationResult(statusItem.TypeOfConstructionValidation);
        }

        return (title, message, calculationResult);
    }
}
