/*
 * Turns the overall motor module dimensioning status of an axis in a combi slot into a validation
 * entry by delegating to CommonMotorModuleRuleHelper.CheckStatus. The helper's text id is
 * translated and placed in the title, next to the translated slot name and the axis name looked up
 * in the project. The helper's message and result type are returned as it gave them.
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

public class AxisValidationMotorModuleStatusRule(
    ISizerGlobalization globalization,
    IReadOnlyProject project) : AxisValidationRuleBase
{
    private readonly IReadOnlyProject _project = project;
    private readonly ISizerGlobalization _globalization = globalization;

    public override Guid RuleId => RelevantRuleIds[CombiSlotType.Spindle];

    /// <summary>
    /// Maps six slot types to one rule id each, and RuleId picks the Spindle id. A slot type absent
    /// from this map throws KeyNotFoundException on lookup.
    /// </summary>
    protected internal override IDictionary<CombiSlotType, Guid> RelevantRuleIds => new Dictionary<CombiSlotType, Guid>
    {
        { CombiSlotType.Spindle, new("B62EF89B-ADE8-4631-848A-A15295FF7FB6") },
        { CombiSlotType.Feed1, new("D5E09B6E-896D-48D3-9314-E04CA24D0A19") },
        { CombiSlotType.Feed2, new("5EE86387-B8CE-47F9-A5ED-954BDC3B189D") },
        { CombiSlotType.Feed3, new("5536C9B5-81F4-4FAF-A94D-7A5265D49085") },
        { CombiSlotType.Expansion1, new("738E4A10-B648-466B-9FFD-9E1DED5DB4DD") },
        { CombiSlotType.Expansion2, new("7D5720AA-1E77-491B-8D06-29EDC3930FF5") }
    };

    public override (string Title, string Message, CalculationResultType Type) CheckValue(AxisValidationStatusItem statusItem)
    {
        var (string_ID, Message, type) = CommonMotorModuleRuleHelper.CheckStatus(statusItem.MotorModuleDimensioningStatus);
        var slot = _globalization.GetTranslatedText(statusItem.SlotType.GetTextId(), true);
        var msg = _globalization.GetTranslatedText(string_ID, true);
        return ($"{slot} - {_project.GetAxis(statusItem.AxisId).Name} - {msg}", Message, type);
    }
}
