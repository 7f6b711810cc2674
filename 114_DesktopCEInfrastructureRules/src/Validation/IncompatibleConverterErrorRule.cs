/*
 * Supplies FlagTriggeredRuleBase with the settings for an Error-level validation rule on devices
 * of the sizer control unit type. The rule is tied to the stored property
 * "IncompatibleConverterError" and is reported with fixed title and message keys.
 */
using System;
using System.Collections.Generic;
using Desktop.CE.PlugIn.Types.ControlUnit;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Cyravex.Plugin;

namespace Desktop.CE.Infrastructure.Rules.Validation
{
    public sealed class IncompatibleConverterErrorRule : FlagTriggeredRuleBase
    {
        #region Properties

        public override string Name => nameof(IncompatibleConverterErrorRule);

        public override Guid[] DeviceorGroupTypeGuid => new[] { ControlUnitDeviceType.SizerDeviceTypeId };

        public override ExtensibleGroupType ExtGroupType => null;

        /// <summary>
        /// Guid.Parse runs on every read of RuleId but always yields the same value, and no other
        /// rule in this folder shares it.
        /// </summary>
        public override Guid RuleId => Guid.Parse("3240B0C9-5483-4BC2-B815-CF6940BB4966");

        public override IReadOnlyList<string> RelevantStoragePropertyNames => new [] { "IncompatibleConverterError" };

        protected override CalculationResultType Status => CalculationResultType.Error;

        protected override string Title => "Sizer_ID_IncompatibleConverterErrorRule_Title";

        protected override string Description => "Sizer_ID_IncompatibleConverterErrorRule_Message";

        #endregion
    }
}
