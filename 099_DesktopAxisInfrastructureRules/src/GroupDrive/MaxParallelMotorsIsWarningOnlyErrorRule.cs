/*
 * Declares an Error-level axis-group rule made only of constant overrides, so all of its behaviour
 * comes from FlagTriggeredRuleBase. It watches one storage property and reuses the
 * number-of-motors title shared with the Warning rules next to it.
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
    /// Class implementation for 'MAX_PARALLEL_MOTORS_IS_WARNING_ONLY_ERROR' rule.
    /// </summary>
    public class MaxParallelMotorsIsWarningOnlyErrorRule : FlagTriggeredRuleBase
    {
        public override string Name => "MaxParallelMotorsIsWarningOnlyErrorRule";

        public override Guid[] DeviceorGroupTypeGuid => new Guid[] { AxisGroupType.AxisGroupTypeId };

        public override ExtensibleGroupType ExtGroupType => AxisGroupType.GetInstance();

        public override Guid RuleId => Guid.Parse("398777F5-4A37-4EDF-A1CD-9244C8F47986");

        public override IReadOnlyList<string> RelevantStoragePropertyNames => new[]
        {
            "MaxParallelMotorsIsWarningOnlyError"
        };

        /// <summary>
        /// This rule is Error rather than Warning even though it shares its title key with the
        /// Warning-level parallel-motor rules. Only the description key tells them apart in text.
        /// </summary>
        protected override CalculationResultType Status => CalculationResultType.Error;

        protected override string Title =>
            "ID_Portfolio_group_drive_validation_against_numberofmotors_title";

        protected override string Description =>
            "ID_Portfolio_group_drive_validation_against_numberofmotors";
    }
}
