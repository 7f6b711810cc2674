using System;
using System.Collections.Generic;
using Desktop.Converter.Infrastructure.Rules.Common;
using Desktop.Converter.PlugIn.Types.FrequencyConverter;
using Cyravex.Plugin;

namespace Desktop.Converter.Infrastructure.Rules.FrequencyConverter;

/// <summary>
///     This rule is used to show the InfoNotification for the corresponding dim state that motor can be operated at 0Hz
///     with DF -1 or loadglaw 5
/// </summary>
public sealed class FreqConvDeratingFactorZeroRule : DeratingFactorZeroRuleBase
{
    public override string Name => GetType().Name;
    public override Guid[] DeviceorGroupTypeGuid => new[] { FrequencyConverterDeviceType.SizerDeviceTypeId };
    public override ExtensibleGroupType ExtGroupType => null;
    public override Guid RuleId => Guid.Parse("40981835-0B67-44A5-8BF9-D7785D77DC41");

    public override IReadOnlyList<string> RelevantStoragePropertyNames => new List<string> { "ValFreqConv_VS" };

    /// <summary>
    /// The base class reads this storage key to decide on the 0 Hz info; the key name must match
    /// what the writer stores.
    /// </summary>
    protected override string StorageProperty => "FreqConvOperatingAt0HzError";
}
