/*
 * Builds the pulse frequency limit entry for an axis in a combi slot.
 * CommonMotorModuleRuleHelper.CheckPulseFrequency reads the axis's motor module dimensioning
 * status and returns a text id, a message and a result type. The text id is translated and placed
 * after the translated slot name and the axis name to form the title, as in "S - X - M"; the other
 * two values are returned unchanged.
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

public class AxisValidationPulseFrequencyLimitRule(
    ISizerGlobalization globalization,
    IReadOnlyProject project) : AxisValidationRuleBase
{
    private readonly ISizerGlobalization _globalization = globalization;
    private readonly IReadOnlyProject _project = project;

    public override Guid RuleId => RelevantRuleIds[CombiSlotType.Spindle];

    /// <summary>
    /// A fresh map is created on each read. Each slot type keeps a distinct rule id, so every slot
    /// reports under its own id.
    /// </summary>
    protected internal override IDictionary<CombiSlotType, Guid> RelevantRuleIds => new Dictionary<CombiSlotType, Guid>
    {
        { CombiSlotType.Spindle, new("1CF7E4BA-8229-4533-83FA-4A019069CEA3") },
        { CombiSlotType.Feed1, new("5AC9ADF4-61F1-46D1-8723-EB382A4202CE") },
        { CombiSlotType.Feed2, new("B5232572-CBE9-449D-A588-001E4468C5AB") },
        { CombiSlotType.Feed3, new("52C7D0D4-BC53-4615-A08F-F3785DE7FFF6") },
        { CombiSlotType.Expansion1, new("38335C78-6FCE-4EC0-B873-5E7BAE71E910") },
        { CombiSlotType.Expansion2, new("E9559F0F-CA20-4096-8B39-8201E22CA81D") }
    };

    public override (string Title, string Message, CalculationResultType Type) CheckValue(AxisValidationStatusItem statusItem)
    {
        var (string_ID, Message, type) = CommonMotorModuleRuleHelper.CheckPulseFrequency(statusItem.MotorModuleDimensioningStatus);
        var slot = _globalization.GetTranslatedText(statusItem.SlotType.GetTextId(), true);
        var msg = _globalization.GetTranslatedText(string_ID, true);
        return ($"{slot} - {_project.GetAxis(statusItem.AxisId).Name} - {msg}", Message, type);
    }
}
