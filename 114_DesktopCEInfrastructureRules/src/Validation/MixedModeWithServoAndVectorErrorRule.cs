/*
 * Configures FlagTriggeredRuleBase for an Error-level rule on sizer control unit devices that
 * reports mixed servo and vector use through fixed title and description keys.
 */
using System;
using System.Collections.Generic;
using Desktop.CE.PlugIn.Types.ControlUnit;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Cyravex.Plugin;

namespace Desktop.CE.Infrastructure.Rules.Validation
{
    public class MixedModeWithServoAndVectorErrorRule : FlagTriggeredRuleBase
    {
        #region Properties

        public override string Name => nameof(MixedModeWithServoAndVectorErrorRule);

        public override Guid[] DeviceorGroupTypeGuid => new[] { ControlUnitDeviceType.SizerDeviceTypeId };

        public override ExtensibleGroupType ExtGroupType => null;

        public override Guid RuleId => Guid.Parse("6c3abdff-66f1-11e7-9598-0800200c9a66");

        /// <summary>
        /// The watched stored property is "VectorXORServoError", a name that differs from the class
        /// name, so a search by class name will not find it.
        /// </summary>
        public override IReadOnlyList<string> RelevantStoragePropertyNames => new[] { "VectorXORServoError" };

        protected override CalculationResultType Status => CalculationResultType.Error;

        protected override string Title => "ID_DimensioningCriteria";

        protected override string Description => "ID_CU_MixedMode_ServoAndVector";

        #endregion
    }
}
