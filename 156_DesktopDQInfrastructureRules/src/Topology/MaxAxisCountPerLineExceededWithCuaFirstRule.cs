/*
 * Declares an error-level DriveCliq validation rule for control-unit and frequency-converter
 * devices, tied to the storage flag MaxAxisCountPerLineExceededWithCuaFirstError. It holds no
 * logic itself. It only feeds FlagTriggeredRuleBase its id, property name and message resource
 * keys.
 */
using System;
using System.Collections.Generic;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Cyravex.Plugin;
using Shared.Base.GuidPool;

namespace Desktop.DQ.Infrastructure.Rules.Topology;

public class MaxAxisCountPerLineExceededWithCuaFirstRule : FlagTriggeredRuleBase
{
    public override string Name => nameof(MaxAxisCountPerLineExceededWithCuaFirstRule);

    public override Guid[] DeviceorGroupTypeGuid => [Guids4Plugin.ControlUnitDeviceTypeId, Guids4Plugin.FrequencyConverterDeviceTypeId];

    public override ExtensibleGroupType ExtGroupType => null;

    public override Guid RuleId => Guid.Parse("41F3068A-CBE1-4A18-B709-A2FDC15DDFC9");

    /// <summary>
    /// This is the only difference from MaxAxisCountPerLineExceededWithNotCuaFirstRule apart from
    /// the name, the id and the description key.
    /// </summary>
    public override IReadOnlyList<string> RelevantStoragePropertyNames =>
    [
        "MaxAxisCountPerLineExceededWithCuaFirstError"
    ];

    protected override CalculationResultType Status => CalculationResultType.Error;

    protected override string Title => "ID_DriveCliqValidationMessage_Title";

    protected override string Description => "Sizer_ID_MaxAxisCountPerLineExceededWithCuaFirstRule_Message";
}
