/*
 * Configures FlagTriggeredRuleBase for an Error-level rule on sizer control unit devices, tied to
 * the stored property "NoSufficientExtendedLicenceError".
 */
using System;
using System.Collections.Generic;
using Desktop.CE.PlugIn.Types.ControlUnit;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Cyravex.Plugin;

namespace Desktop.CE.Infrastructure.Rules.Validation
{
    public class NoSufficientExtendedSafetyLicenceErrorRule : FlagTriggeredRuleBase
    {
        #region Properties

        public override string Name => nameof(NoSufficientExtendedSafetyLicenceErrorRule);

        public override Guid[] DeviceorGroupTypeGuid => new[] { ControlUnitDeviceType.SizerDeviceTypeId };

        public override ExtensibleGroupType ExtGroupType => null;

        public override Guid RuleId => Guid.Parse("6C3B0C16-66F1-11E7-9598-0800200C9A66");

        public override IReadOnlyList<string> RelevantStoragePropertyNames => new[] { "NoSufficientExtendedLicenceError" };

        /// <summary>
        /// Error level, the same as the advanced licence rule, while the surplus licence rule is
        /// only a warning.
        /// </summary>
        protected override CalculationResultType Status => CalculationResultType.Error;

        protected override string Title => "ID_CU_Safety_License_Ordering";

        /// <summary>
        /// The description key covers both the extended and the advanced licence, while the stored
        /// property names only the extended one.
        /// </summary>
        protected override string Description => "ID_CU_Safety_No_Sufficient_Extended_Or_Advanced_License";

        #endregion
    }
}
