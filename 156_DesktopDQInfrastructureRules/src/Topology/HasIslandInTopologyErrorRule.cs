/*
 * Declares an error-level DriveCliq validation rule for control-unit and frequency-converter
 * devices, tied to the storage flag HasIslandInTopologyError. It holds no evaluation logic. It
 * only feeds FlagTriggeredRuleBase its id, the relevant property name and message resource keys.
 */
using System;
using System.Collections.Generic;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Cyravex.Plugin;
using Shared.Base.GuidPool;

namespace Desktop.DQ.Infrastructure.Rules.Topology;

public class HasIslandInTopologyErrorRule : FlagTriggeredRuleBase
{
    public override string Name => "HasIslandInTopologyErrorRule";

    public override Guid[] DeviceorGroupTypeGuid => [Guids4Plugin.ControlUnitDeviceTypeId, Guids4Plugin.FrequencyConverterDeviceTypeId];

    public override ExtensibleGroupType ExtGroupType => null;

    public override Guid RuleId => Guid.Parse("6C3B0C1C-66F1-11E7-9598-0800200C9A66");

    public override IReadOnlyList<string> RelevantStoragePropertyNames => [ "HasIslandInTopologyError" ];

    protected override CalculationResultType Status => CalculationResultType.Error;

    protected override string Title => "ID_DriveCliqValidationMessage_Title";

    /// <summary>
    /// This is a resource key, not display text, unlike ManualReroutingNotSupportedRule, which
    /// returns already-translated text.
    /// </summary>
    protected override string Description => "ID_DriveCliqValidationErrorMessage_HasIslandInTopology";

}
