/*
 * Configures a FlagTriggeredRuleBase rule on the control unit device type for the storage flag
 * CoupledDrivesCountLimitWarning. Unlike the error rules beside it, it reports Warning severity,
 * with its own title and message keys. All members are constants, grouped by the interface or base
 * class they implement.
 */
using System;
using System.Collections.Generic;
using Desktop.CE.PlugIn.Types.ControlUnit;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Cyravex.Plugin;
using Shared.Base.GuidPool;

namespace Desktop.CE.Infrastructure.Rules.Validation
{
    public class CoupledDrivesCountLimitWarningRule : FlagTriggeredRuleBase
    {
        #region Implementation of IRuleBase

        /// <summary>
        /// nameof keeps the name in step with the class name if the class is renamed.
        /// </summary>
        public override string Name { get => nameof(CoupledDrivesCountLimitWarningRule); }
        /// <summary>
        /// Parsed on every access; a malformed string would throw FormatException.
        /// </summary>
        public override Guid RuleId => Guid.Parse("5A9A9114-F32F-491C-98AC-3399B5A188F1");
        public override IReadOnlyList<string> RelevantStoragePropertyNames =>
            new[] { "CoupledDrivesCountLimitWarning" };

        #endregion Implementation of IRuleBase

        #region Implementation of FlagTriggeredRuleBase

        public override Guid[] DeviceorGroupTypeGuid => new[] { ControlUnitDeviceType.SizerDeviceTypeId };

        /// <summary>
        /// Null: the rule is not bound to an extensible group type.
        /// </summary>
        public override ExtensibleGroupType ExtGroupType => null;

        /// <summary>
        /// Warning, so this result is weaker than the Error results of the other flag rules.
        /// </summary>
        protected override CalculationResultType Status => CalculationResultType.Warning;
        protected override string Title => "Sizer_ID_Validation_CoupledDrivesCountLimit_Title";
        protected override string Description => "Sizer_ID_Validation_CoupledDrivesCountLimit_Msg";

        #endregion Implementation of FlagTriggeredRuleBase
    }
}
