/*
 * Declares an error-level DriveCliq validation rule for control-unit and frequency-converter
 * devices, tied to the storage flag MaxAxisCountPerLineExceededWithNotCuaFirstError. It is the
 * counterpart of the CuaFirst rule. It carries no evaluation logic and only supplies its
 * configuration values to FlagTriggeredRuleBase.
 */
using System;
using System.Collections.Generic;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Cyravex.Plugin;
using Shared.Base.GuidPool;

namespace Desktop.DQ.Infrastructure.Rules.Topology;

public class MaxAxisCountPerLineExceededWithNotCuaFirstRule : FlagTriggeredRuleBase
{
    public override string Name => nameof(MaxAxisCountPerLineExceededWithNotCuaFirstRule);

    public override Guid[] DeviceorGroupTypeGuid => [Guids4Plugin.ControlUnitDeviceTypeId, Guids4Plugin.FrequencyConverterDeviceTypeId];

    public override ExtensibleGroupType ExtGroupType => null;

    /// <summary>
    /// The id is parsed anew from a fixed literal on each read. It differs from the CuaFirst rule's
    /// id, so the two rules are told apart.
    /// </summary>
    public override Guid RuleId => Guid.Parse("C23BA8A2-F075-4979-A063-6F5486E1AD08");

    public override IReadOnlyList<string> RelevantStoragePropertyNames =>
    [
        "MaxAxisCountPerLineExceededWithNotCuaFirstError"
    ];

    protected override CalculationResultType Status => CalculationResultType.Error;

    protected override string Title => "ID_DriveCliqValidationMessage_Title";

    protected override string Description => "Sizer_ID_MaxAxisCountPerLineExceededWithNotCuaFirstRule_Message";
}
