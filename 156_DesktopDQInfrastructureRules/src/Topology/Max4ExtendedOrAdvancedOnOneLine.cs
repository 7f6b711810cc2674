/*
 * Declares an error-level DriveCliq validation rule for control-unit and frequency-converter
 * devices, tied to the storage flag Max4ExtendedOrAdvancedOnOneLineError. It has no evaluation
 * logic. It only supplies FlagTriggeredRuleBase with its id, the watched property and the title
 * and description resource keys.
 */
using System;
using System.Collections.Generic;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Cyravex.Plugin;
using Shared.Base.GuidPool;

namespace Desktop.DQ.Infrastructure.Rules.Topology;

public class Max4ExtendedOrAdvancedOnOneLine : FlagTriggeredRuleBase
{
    public override string Name => "Max4ExtendedOrAdvancedOnOneLine";

    public override Guid[] DeviceorGroupTypeGuid => [Guids4Plugin.ControlUnitDeviceTypeId, Guids4Plugin.FrequencyConverterDeviceTypeId];

    public override ExtensibleGroupType ExtGroupType => null;

    public override Guid RuleId => new("D7FAC445-1D9D-483F-AD89-76C1F34046E6");
    
    /// <summary>
    /// A new single-element list is created on each read. Its entry has to match the storage
    /// property name exactly.
    /// </summary>
    public override IReadOnlyList<string> RelevantStoragePropertyNames => ["Max4ExtendedOrAdvancedOnOneLineError"];

    protected override CalculationResultType Status => CalculationResultType.Error;

    protected override string Title => "ID_DriveCliqValidationMessage_Title";

    protected override string Description => "ID_DriveCliqValidationErrorMessage_Max4ExtendedOrAdvancedOnOneLine";
}
