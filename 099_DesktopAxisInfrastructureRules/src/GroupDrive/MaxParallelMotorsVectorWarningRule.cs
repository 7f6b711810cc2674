/*
 * Declares the vector variant of the parallel-motor Warning rules for axis groups, built on
 * FlagTriggeredRuleWithDescriptionParameterBase. It watches MaxParallelMotorsVectorWarning and
 * gives the base MaxNumberParallelMotorsVector as the description parameter property, inheriting
 * all of its behaviour.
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
    /// Class implementation for 'MAX_PARALLEL_MOTORS_VECTOR_WARNING' rule.
    /// </summary>
    public class MaxParallelMotorsVectorWarningRule : FlagTriggeredRuleWithDescriptionParameterBase
    {
        /// <summary>
        /// An ISizerGlobalization is needed only because the base constructor requires one, and it
        /// is passed on unchanged.
        /// </summary>
        public MaxParallelMotorsVectorWarningRule(ISizerGlobalization globalization)
            : base(globalization) { }
        
        public override string Name => "MaxParallelMotorsVectorWarningRule";

        public override Guid[] DeviceorGroupTypeGuid => new Guid[] { AxisGroupType.AxisGroupTypeId };

        public override ExtensibleGroupType ExtGroupType => AxisGroupType.GetInstance();

        public override Guid RuleId => Guid.Parse("24E8C54A-E8C3-4D99-B9E9-6460B0C4CD91");

        public override IReadOnlyList<string> RelevantStoragePropertyNames => new[]
        {
            "MaxParallelMotorsVectorWarning"
        };

        protected override CalculationResultType Status => CalculationResultType.Warning;

        /// <summary>
        /// Uses the same title key as the other number-of-motors rules, so the vector case is told
        /// apart only by the description key below.
        /// </summary>
        protected override string Title =>
            "ID_Portfolio_group_drive_validation_against_numberofmotors_title";

        protected override string Description =>
            "ID_Portfolio_group_drive_validation_numberofmotors_higher_vector";

        protected override string DescriptionParameterPropertyName =>
            "MaxNumberParallelMotorsVector";
    }
}
