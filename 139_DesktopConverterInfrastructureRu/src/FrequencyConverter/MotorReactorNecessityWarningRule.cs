/*
 * Shows a fixed Warning that a motor reactor may be needed, tied to the
 * "MotorReactorNecessityWarning_FreqConv" storage entry. The class only overrides the device
 * scope, storage key, status and text identifiers that FlagTriggeredRuleBase works with.
 */
using System;
using System.Collections.Generic;
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Desktop.Converter.PlugIn.Types.FrequencyConverter;
using Cyravex.Plugin;

namespace Desktop.Converter.Infrastructure.Rules.FrequencyConverter
{
    public class MotorReactorNecessityWarningRule : FlagTriggeredRuleBase
    {
        public override string Name => GetType().Name;

        public override Guid[] DeviceorGroupTypeGuid => new[] { FrequencyConverterDeviceType.SizerDeviceTypeId };

        public override ExtensibleGroupType ExtGroupType => null;

        public override Guid RuleId => Guid.Parse("2223962C-81C8-4D64-93D6-FBAE15CE1F96");

        /// <summary>
        /// A new single-element array is returned on each access; it satisfies
        /// IReadOnlyList&lt;string&gt;.
        /// </summary>
        public override IReadOnlyList<string> RelevantStoragePropertyNames => new string[] { "MotorReactorNecessityWarning_FreqConv" };

        /// <summary>
        /// Warning severity, unlike the Info hint rules for the same device type.
        /// </summary>
        protected override CalculationResultType Status => CalculationResultType.Warning;

        protected override string Title => "Sizer_ID_MotorReactorNecessityWarning_Title";

        protected override string Description => "Sizer_ID_MotorReactorNecessityWarning_FcMessage";
    }
}
