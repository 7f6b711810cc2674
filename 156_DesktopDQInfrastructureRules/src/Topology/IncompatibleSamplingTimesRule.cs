/*
 * Declares a sealed, error-level DriveCliq validation rule for control-unit and
 * frequency-converter devices, tied to the storage flag IncompatibleSamplingTimesOnLineError. It
 * has no logic of its own and supplies only its configuration values to FlagTriggeredRuleBase.
 */
using System;
using System.Collections.Generic;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Cyravex.Plugin;
using Shared.Base.GuidPool;

namespace Desktop.DQ.Infrastructure.Rules.Topology;

public sealed class IncompatibleSamplingTimesRule : FlagTriggeredRuleBase
{
    /// <summary>
    /// Because the name comes from nameof, renaming the class also changes the rule name string.
    /// </summary>
    public override string Name => nameof(IncompatibleSamplingTimesRule);

    public override Guid[] DeviceorGroupTypeGuid => [Guids4Plugin.ControlUnitDeviceTypeId, Guids4Plugin.FrequencyConverterDeviceTypeId];

    public override ExtensibleGroupType ExtGroupType => null;

    /// <summary>
    /// The Guid string constructor parses the literal in the same way Guid.Parse does in the
    /// sibling rules.
    /// </summary>
    public override Guid RuleId => new("BB3B5282-9141-44A4-9B4D-02F1364C1A85");

    public override IReadOnlyList<string> RelevantStoragePropertyNames => ["IncompatibleSamplingTimesOnLineError"];

    protected override CalculationResultType Status => CalculationResultType.Error;

    protected override string Title => "ID_DriveCliqValidationMessage_Title";

    protected override string Description => "Sizer_ID_DriveCliqValidationMessage_Incompatible_Sampling_Times";
}
