/*
 * Sets up FlagTriggeredRuleBase for an Error-level rule on sizer control unit devices that reports
 * an advanced safety licence shortfall. It is tied to the stored property
 * "NoSufficientAdvancedLicenceError".
 */
using System;
using System.Collections.Generic;
using Desktop.CE.PlugIn.Types.ControlUnit;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Cyravex.Plugin;

namespace Desktop.CE.Infrastructure.Rules.Validation
{
    public class NoSufficientAdvancedSafetyLicenceErrorRule : FlagTriggeredRuleBase
    {
        #region Properties

        public override string Name => nameof(NoSufficientAdvancedSafetyLicenceErrorRule);

        public override Guid[] DeviceorGroupTypeGuid => new[] { ControlUnitDeviceType.SizerDeviceTypeId };

        public override ExtensibleGroupType ExtGroupType => null;

        /// <summary>
        /// This id and those of the other two safety licence rules differ only in the last digit of
        /// the first group.
        /// </summary>
        public override Guid RuleId => Guid.Parse("6C3B0C14-66F1-11E7-9598-0800200C9A66");

        public override IReadOnlyList<string> RelevantStoragePropertyNames => new[] { "NoSufficientAdvancedLicenceError" };

        protected override CalculationResultType Status => CalculationResultType.Error;

        protected override string Title => "ID_CU_Safety_License_Ordering";

        protected override string Description => "ID_CU_Safety_No_Sufficient_Advanced_License";

        #endregion
    }
}
