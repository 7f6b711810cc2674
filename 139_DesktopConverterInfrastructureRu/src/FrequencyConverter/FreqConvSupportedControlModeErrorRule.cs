using System;
using Desktop.Converter.Infrastructure.Rules.Common;
using Desktop.Converter.PlugIn.Types.FrequencyConverter;
using Shared.Base.GuidPool;
using Shared.Common.Infrastructure.Globalization;

namespace Desktop.Converter.Infrastructure.Rules.FrequencyConverter
{
    /// <summary>
    /// Evaluates the flag from the speed range converter when the supported control mode is not fulfilled
    /// and produces a result in form of UI message
    /// </summary>
    public class FreqConvSupportedControlModeErrorRule : SupportedControlModeErrorRuleBase
    {
        /// <summary>
        /// Unlike the other converter rules, this one also applies to the axis group type.
        /// </summary>
        public override Guid[] DeviceorGroupTypeGuid => new[] { FrequencyConverterDeviceType.SizerDeviceTypeId, Guids4Plugin.AxisGroupTypeId };
        public override Guid RuleId => Guid.Parse("8B004471-42B8-48DA-94CB-FC9A7F01E875");
        public override string DeviceTypeId => FrequencyConverterDeviceType.GetInstance().DeviceTypeId;
        public override string DeviceTextId => "ID_FrequencyConverter";

        /// <summary>
        /// Declare your constructor and use DI
        /// </summary>
        public FreqConvSupportedControlModeErrorRule(ISizerGlobalization globalization) : base(globalization) { }
    }
}
