/*
 * Defines an Error-level rule for axis groups that has no logic of its own. Every member is a
 * constant override, and all evaluation comes from FlagTriggeredRuleBase. That base class receives
 * the group type, the single storage property to watch and the text IDs to show.
 */
using System;
using System.Collections.Generic;
using Desktop.Axis.PlugIn.Types.AxisGroup;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Cyravex.Plugin;
using Shared.Base.GuidPool;

namespace Desktop.Axis.Infrastructure.Rules.GroupDrive
{
    /// <summary>
    /// Class implementation for 'GROUP_DRIVE_VALIDATION_ERROR_PORTFOLIO_SETTINGS' rule.
    /// </summary>
    public class GroupDriveValidationAgainstPortfolioSettingsErrorRule : FlagTriggeredRuleBase
    {
        public override string Name => "GroupDriveValidationAgainstPortfolioSettingsErrorRule";

        public override Guid[] DeviceorGroupTypeGuid => new Guid[] { AxisGroupType.AxisGroupTypeId };

        public override ExtensibleGroupType ExtGroupType => AxisGroupType.GetInstance();

        /// <summary>
        /// The string is parsed again on every read, but because the literal is fixed the ID stays
        /// the same across calls. Editing it makes the rule report under a different ID.
        /// </summary>
        public override Guid RuleId => Guid.Parse("042BF27E-2833-4445-9614-FA9BB64A0C20");

        public override IReadOnlyList<string> RelevantStoragePropertyNames => new[]
        {
            "GroupDriveValidationAgainstPortfolioSettingsError"
        };

        protected override CalculationResultType Status => CalculationResultType.Error;

        protected override string Title =>
            "ID_Portfolio_group_drive_validation_against_portfolio_title";

        protected override string Description =>
            "ID_Portfolio_group_drive_validation_against_portfolio";
    }
}
