/*
 * Declares an error-level DriveCliq validation rule for control-unit and frequency-converter
 * devices, tied to the storage flag ManualReroutingNotSupportedError. Unlike its siblings, it
 * builds its description from translated text, using the globalization service injected through
 * the constructor.
 */
using System;
using System.Collections.Generic;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Cyravex.Plugin;
using Shared.Base.GuidPool;
using Shared.Common.Infrastructure.Globalization;

namespace Desktop.DQ.Infrastructure.Rules.Topology;

public sealed class ManualReroutingNotSupportedRule : FlagTriggeredRuleBase
{
    /// <summary>
    /// This service is held only for building the description. The rule provider passes in its own
    /// instance.
    /// </summary>
    private readonly ISizerGlobalization _globalization;

    public ManualReroutingNotSupportedRule(ISizerGlobalization globalization)
    {
        _globalization = globalization;
    }

    public override string Name => nameof(ManualReroutingNotSupportedRule);

    public override Guid[] DeviceorGroupTypeGuid => [Guids4Plugin.ControlUnitDeviceTypeId, Guids4Plugin.FrequencyConverterDeviceTypeId];

    public override ExtensibleGroupType ExtGroupType => null;

    public override Guid RuleId => Guid.Parse("A0734320-EAC1-44B7-BC22-8F509BE0C8BF");

    public override IReadOnlyList<string> RelevantStoragePropertyNames => ["ManualReroutingNotSupportedError"];

    protected override CalculationResultType Status => CalculationResultType.Error;

    protected override string Title => "ID_DriveCliqValidationMessage_Title";

    protected override string Description
    {
        get
        {
            // The message template and the label of the generate-topology button are both
            // translated each time the description is read. string.Format then inserts the label
            // into the template. A template that uses a placeholder index above {0} would make
            // string.Format throw a FormatException.
            string template = _globalization.GetTranslatedText("Sizer_ID_DriveCliqValidationErrorMessage_ManualReroutingNotSupported", true);
            string tabName = _globalization.GetTranslatedText("ID_DriveCliq_Button_GenerateTopology", true);
            return string.Format(template, tabName);
        }
    }
}
