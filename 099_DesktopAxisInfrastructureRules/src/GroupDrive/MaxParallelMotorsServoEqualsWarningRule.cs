/*
 * Declares a Warning-level axis-group rule built only from constant overrides on
 * FlagTriggeredRuleBase. It is keyed to one storage property and to a description key that differs
 * from the one used by the higher-servo variant.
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
    /// Class implementation for 'MAX_PARALLEL_MOTORS_EQUALS_SERVO' rule.
    /// </summary>
    public class MaxParallelMotorsServoEqualsWarningRule : FlagTriggeredRuleBase
    {
        public override string Name => "MaxParallelMotorsServoEqualsWarningRule";

        /// <summary>
        /// A new one-element array is built on each read, so a caller that changes the returned
        /// array does not affect later reads.
        /// </summary>
        public override Guid[] DeviceorGroupTypeGuid => new Guid[] { AxisGroupType.AxisGroupTypeId };

        public override ExtensibleGroupType ExtGroupType => AxisGroupType.GetInstance();

        public override Guid RuleId => Guid.Parse("042010C1-25B9-440B-B61B-A11679C21DD4");

        /// <summary>
        /// Holds a single entry. The name must match the storage property the base class reads,
        /// because this class has no other link to the data.
        /// </summary>
        public override IReadOnlyList<string> RelevantStoragePropertyNames => new[]
        {
            "MaxParallelMotorsServoEqualsWarning"
        };

        protected override CalculationResultType Status => CalculationResultType.Warning;

        protected override string Title =>
            "ID_Portfolio_group_drive_validation_against_numberofmotors_title";

        protected override string Description =>
            "ID_Portfolio_group_drive_validation_numberofmotors_equals_servo";
    }
}
