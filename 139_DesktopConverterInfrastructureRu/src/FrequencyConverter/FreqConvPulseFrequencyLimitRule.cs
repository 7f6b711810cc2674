/*
 * Binds the shared pulse-frequency limit check to the frequency-converter device type. It supplies
 * a rule id, the relevant validation-state key and the dimensioning-status key.
 */
using System;
using System.Collections.Generic;
using Desktop.Converter.Infrastructure.Rules.Common;
using Desktop.Converter.PlugIn.Types.FrequencyConverter;

namespace Desktop.Converter.Infrastructure.Rules.FrequencyConverter;

/// <summary>
///     This rule checks the pulsed frequency limit for frequency converters
/// </summary>
public sealed class FreqConvPulseFrequencyLimitRule : PulseFrequencyLimitRuleBase
{
    public override string Name => GetType().Name;

    public override Guid[] DeviceorGroupTypeGuid => [FrequencyConverterDeviceType.SizerDeviceTypeId];

    public override Cyravex.Plugin.ExtensibleGroupType ExtGroupType => null;
    public override Guid RuleId => Guid.Parse("50EEA132-A97F-48BC-89AC-DB77A857A47B");

    public override IReadOnlyList<string> RelevantStoragePropertyNames => new List<string> { "ValFreqConv_VS" };
    /// <summary>
    /// This storage key is handed to the base class. In the other frequency-converter rules, the
    /// same key holds FreqConvDimensioningStatus.
    /// </summary>
    protected override string StorageProperty => "ValFreqConv_DimState";
}
