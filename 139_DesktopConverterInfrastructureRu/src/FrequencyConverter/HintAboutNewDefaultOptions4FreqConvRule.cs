/*
 * Shows a fixed Info hint about new default frequency converter options, tied to the
 * "FreqConvAcknowledgeFlag4NewOptions" storage entry. The class only overrides the device scope,
 * storage key, status and text identifiers that FlagTriggeredRuleBase works with.
 */
using System;
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Desktop.Converter.PlugIn.Types.FrequencyConverter;
using Cyravex.Plugin;
using System.Collections.Generic;

namespace Desktop.Converter.Infrastructure.Rules.FrequencyConverter
{
    public class HintAboutNewDefaultOptions4FreqConvRule : FlagTriggeredRuleBase
    {
        public override string Name => GetType().Name;

        public override Guid RuleId => Guid.Parse("6c3a48c5-66f1-11e7-9598-0800200c9a66");

        public override Guid[] DeviceorGroupTypeGuid => new[] { FrequencyConverterDeviceType.SizerDeviceTypeId };

        public override ExtensibleGroupType ExtGroupType => null;

        public override IReadOnlyList<string> RelevantStoragePropertyNames
        {
            // The storage key whose flag value is tied to this hint; a new list is built on each
            // access.
            get { return new List<string>(1) { "FreqConvAcknowledgeFlag4NewOptions" }; }
        }

        /// <summary>
        /// The status, title and description are constants, so the hint always reads the same.
        /// </summary>
        protected override CalculationResultType Status => CalculationResultType.Info;

        protected override string Title => "ID_NewDefaultFreqConvOptions";

        protected override string Description => "ID_MsgAboutNewDefaultOptions4FreqConv";
    }
}
