using System;
using Desktop.Converter.PlugIn.Types.FrequencyConverter;

namespace Desktop.Converter.Infrastructure.Rules.FrequencyConverter
{
    /// <summary>
    /// Shows a warning when no frequency converter is selected.
    /// </summary>
    /// <seealso cref="Common.EmptyConverterRuleBase" />
    [System.Diagnostics.DebuggerDisplay("{Name}")]
    public sealed class WarnEmptyFreqConvRule : Common.EmptyConverterRuleBase
    {
        /// <inheritdoc />
        public override string Name => GetType().Name;

        /// <inheritdoc />
        public override Guid RuleId => Guid.Parse("680905d6-e79c-4f20-9800-263ecde62e20");

        /// <inheritdoc />
        protected override string DeviceTypeId => FrequencyConverterDeviceType.SizerDeviceTypeId.ToString();

        /// <inheritdoc />
        protected override string TitleId => "ID_NoSelectedFreqConv";

        /// <inheritdoc />
        protected override string MessageId => "ID_MsgNoSelectedFreqConv";

        /// <inheritdoc />
        protected override string FilterProperty { get; } = "DataId_Basetype";
    }
}
