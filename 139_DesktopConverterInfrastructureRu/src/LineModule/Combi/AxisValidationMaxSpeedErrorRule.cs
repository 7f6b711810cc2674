/*
 * Produces the validation entry for one axis in a combi slot by handing the axis's motor module
 * dimensioning status to CommonMotorModuleRuleHelper.CheckMaxSpeed and turning the result into a
 * titled message. The helper returns a text id, which is translated and joined with the translated
 * slot name and the axis name from the project; the helper's message and result type pass through
 * unchanged.
 */
using Desktop.Converter.Infrastructure.Globalization;
using Desktop.Converter.Infrastructure.Rules.Common;
using Desktop.Converter.Infrastructure.Rules.Common.Combi;

using Cyravex.Plugin;

using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Globalization;
using Shared.Converter.DomainModel.LineModule.Validation;
using Shared.Project.Infrastructure.Adapter.Interfaces;

namespace Desktop.Converter.Infrastructure.Rules.LineModule.Combi;

public class AxisValidationMaxSpeedErrorRule(
    ISizerGlobalization globalization,
    IReadOnlyProject project) : AxisValidationRuleBase
{
    private readonly ISizerGlobalization _globalization = globalization;
    private readonly IReadOnlyProject _project = project;

    public override Guid RuleId => RelevantRuleIds[CombiSlotType.Spindle];

    /// <summary>
    /// Gives each of the six slot types its own rule id. Being expression-bodied, it builds a new
    /// dictionary on every read.
    /// </summary>
    protected internal override IDictionary<CombiSlotType, Guid> RelevantRuleIds => new Dictionary<CombiSlotType, Guid>
    {
        { CombiSlotType.Spindle, new("BED5D28D-5447-4AEF-AC18-1742625101FE") },
        { CombiSlotType.Feed1, new("C2BB4B1E-2804-4295-BE74-E753D831CD1C") },
        { CombiSlotType.Feed2, new("B95D48DD-520C-46BE-90F6-C0AFCCB5ECEB") },
        { CombiSlotType.Feed3, new("F29FA1E6-97CF-4E3E-8925-6108DD214C0B") },
        { CombiSlotType.Expansion1, new("175B6C9E-9570-4938-8CD7-C19BD316A5E0") },
        { CombiSlotType.Expansion2, new("9F5493FC-05C4-476D-B431-69823177467A") }
    };

    public override (string Title, string Message, CalculationResultType Type) CheckValue(AxisValidationStatusItem statusItem)
    {
        var (string_ID, Message, type) = CommonMotorModuleRuleHelper.CheckMaxSpeed(statusItem.MotorModuleDimensioningStatus);
        var slot = _globalization.GetTranslatedText(statusItem.SlotType.GetTextId(), true);
        var msg = _globalization.GetTranslatedText(string_ID, true);
        // The title has the form "slot - axis - message". For example, slot text S, axis name X
        // and translated text M give "S - X - M".
        return ($"{slot} - {_project.GetAxis(statusItem.AxisId).Name} - {msg}", Message, type);
    }
}
