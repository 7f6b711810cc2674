using System.Collections.Generic;
using Desktop.Converter.Infrastructure.Rules.Common;
using Desktop.Converter.PlugIn.Types.FrequencyConverter;
using Cyravex.Plugin;

namespace Desktop.Converter.Infrastructure.Rules.FrequencyConverter;

/// <summary>
///     This rule checks if an overload situation occurs during the operation of the frequency converter and shows a
///     corresponding info message.
/// </summary>
public class FreqConvOverloadInfoValidationRule : OverloadInfoValidationRuleBase
{
    public override Guid RuleId => Guid.Parse("50999B9F-347C-452E-BBA9-49CA61F6F50A");
    public override string Name => GetType().Name;
    public override Guid[] DeviceorGroupTypeGuid => [FrequencyConverterDeviceType.SizerDeviceTypeId];
    public override ExtensibleGroupType ExtGroupType => null;

    public override IReadOnlyList<string> RelevantStoragePropertyNames => new List<string> { "ValFreqConv_VS" };
    /// <summary>
    /// The base class reads overload data from the dimensioning state under this key.
    /// </summary>
    protected override string StorageProperty => "ValFreqConv_DimState";
}
