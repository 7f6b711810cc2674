/*
 * Declares a Warning-level axis-group rule that derives from
 * FlagTriggeredRuleWithDescriptionParameterBase instead of the plain flag base, so it needs an
 * ISizerGlobalization when constructed. Besides the watched flag property, it names a second
 * property, MaxNumberParallelMotorsServo, which is handed to the base for the description
 * parameter. Everything else is a constant override.
 */
using System;
using System.Collections.Generic;
using Desktop.Axis.PlugIn.Types.AxisGroup;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Cyravex.Plugin;
using Shared.Base.GuidPool;
using Shared.Common.Infrastructure.Globalization;

namespace Desktop.Axis.Infrastructure.Rules.GroupDrive
{
    /// <summary>
    /// Class implementation for 'MAX_PARALLEL_MOTORS_SERVO_HIGHER' rule.
    /// </summary>
    public class MaxParallelMotorsServoHigherWarningRule : FlagTriggeredRuleWithDescriptionParameterBase
    {
        /// <summary>
        /// The globalization service is passed straight to the base constructor, and this type
        /// keeps no reference of its own.
        /// </summary>
        public MaxParallelMotorsServoHigherWarningRule(ISizerGlobalization globalization)
            : base(globalization) { }
        
        public override string Name => "MaxParallelMotorsServoHigherWarningRule";

        public override Guid[] DeviceorGroupTypeGuid => new Guid[] { AxisGroupType.AxisGroupTypeId };

        public override ExtensibleGroupType ExtGroupType => AxisGroupType.GetInstance();

        public override Guid RuleId => Guid.Parse("522D2DCE-8637-4714-8E75-6CC53E516CA7");

        public override IReadOnlyList<string> RelevantStoragePropertyNames => new[]
        {
            "MaxParallelMotorsServoHigherWarning"
        };

        protected override CalculationResultType Status => CalculationResultType.Warning;

        protected override string Title =>
            "ID_Portfolio_group_drive_validation_against_numberofmotors_title";

        protected override string Description =>
            "ID_Portfolio_group_drive_validation_numberofmotors_higher_servo";

        /// <summary>
        /// This name differs from the flag name in RelevantStoragePropertyNames, and both must name
        /// properties the base class can read.
        /// </summary>
        protected override string DescriptionParameterPropertyName =>
            "MaxNumberParallelMotorsServo";
    }
}
