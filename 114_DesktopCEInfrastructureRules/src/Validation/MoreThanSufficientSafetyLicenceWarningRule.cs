/*
 * Configures FlagTriggeredRuleBase for a rule on sizer control unit devices that flags a safety
 * licence beyond what is needed. It is tied to the stored property
 * "MoreThanSufficientLicenceWarning".
 */
using System;
using System.Collections.Generic;
using Desktop.CE.PlugIn.Types.ControlUnit;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Cyravex.Plugin;

namespace Desktop.CE.Infrastructure.Rules.Validation
{
    public class MoreThanSufficientSafetyLicenceWarningRule : FlagTriggeredRuleBase
    {
        #region Properties

        public override string Name => nameof(MoreThanSufficientSafetyLicenceWarningRule);

        public override Guid[] DeviceorGroupTypeGuid => new[] { ControlUnitDeviceType.SizerDeviceTypeId };

        public override ExtensibleGroupType ExtGroupType => null;

        public override Guid RuleId => Guid.Parse("6C3B0C15-66F1-11E7-9598-0800200C9A66");

        public override IReadOnlyList<string> RelevantStoragePropertyNames => new[] { "MoreThanSufficientLicenceWarning" };

        /// <summary>
        /// This rule reports a warning level, while every other rule in this folder reports an
        /// error.
        /// </summary>
        protected override CalculationResultType Status => CalculationResultType.Warning;

        /// <summary>
        /// Same title key as the two insufficient-licence error rules.
        /// </summary>
        protected override string Title => "ID_CU_Safety_License_Ordering";

        protected override string Description => "ID_CU_Safety_More_Than_Sufficient_License";

        #endregion
    }
}
