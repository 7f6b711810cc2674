/*
 * Reports whether the motor and converter combination of an axis in a combi slot passed
 * validation. The title joins the translated slot name, the axis name from the project and a fixed
 * translated heading. The message is a text id chosen from the stored combination result and is
 * returned untranslated.
 */
using Desktop.Converter.Infrastructure.Globalization;
using Desktop.Converter.Infrastructure.Rules.Common.Combi;

using Cyravex.Plugin;

using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Globalization;
using Shared.Converter.DomainModel.LineModule.Validation;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.Converter.Infrastructure.Rules.LineModule.Combi;

public class AxisValidationMotorConverterCombinationRule(
    ISizerGlobalization globalization,
    IReadOnlyProject project) : AxisValidationRuleBase
{
    private readonly ISizerGlobalization _globalization = globalization;
    private readonly IReadOnlyProject _project = project;

    public override Guid RuleId => RelevantRuleIds[CombiSlotType.Spindle];

    /// <summary>
    /// Each slot type has its own rule id, and RuleId uses the Spindle one. The dictionary is
    /// rebuilt on every read.
    /// </summary>
    protected internal override IDictionary<CombiSlotType, Guid> RelevantRuleIds => new Dictionary<CombiSlotType, Guid>
    {
        { CombiSlotType.Spindle, new("CAE8F5C0-EA5E-4CBB-A8CB-3EB245F2CF99") },
        { CombiSlotType.Feed1, new("107D13A8-9868-4513-9770-F25C8A15170E") },
        { CombiSlotType.Feed2, new("5141163C-6153-4F65-A42D-7E4DFA0000C0") },
        { CombiSlotType.Feed3, new("3D007CD2-A543-4425-BDC4-352AECFA1C09") },
        { CombiSlotType.Expansion1, new("B3D7CC20-1341-45CF-A34B-78E486787AC8") },
        { CombiSlotType.Expansion2, new("76DF341D-56C2-46F0-9027-1C57AE8F2C60") }
    };

    public override (string Title, string Message, CalculationResultType Type) CheckValue(AxisValidationStatusItem statusItem)
    {
        var slot = _globalization.GetTranslatedText(statusItem.SlotType.GetTextId(), true);
        var msgTitle = _globalization.GetTranslatedText("ID_ValidationMotorFreqConvCombination", true);
        var title = $"{slot} - {_project.GetAxis(statusItem.AxisId).Name} - {msgTitle}";
        var message = string.Empty;
        // The enum's zero value stays, with an empty message, when the result is neither Warning
        // nor Error.
        var type = new CalculationResultType();
        // The severity drops one level: a Warning result is reported as Info, and an Error result
        // is reported as Warning.
        if (statusItem.MotorConverterCombinationValidation == ValidationResult.Warning)
        {
            message = "ID_MsgWarningValidationMotorFreqConvCombination";
            type = CalculationResultType.Info;
        }
        else if (statusItem.MotorConverterCombinationValidation == ValidationResult.Error)
        {
            message = "ID_MsgErrorValidationMotorFreqConvCombination";
            type = CalculationResultType.Warning;
        }
        return (title, message, type);
    }
}
