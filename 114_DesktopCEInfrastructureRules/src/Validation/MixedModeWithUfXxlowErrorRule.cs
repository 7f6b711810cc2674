/*
 * Supplies FlagTriggeredRuleBase with the settings of an Error-level rule for sizer control unit
 * devices, tied to the stored property "MixedModeWithXxlowError".
 */
using System;
using System.Collections.Generic;
using Desktop.CE.PlugIn.Types.ControlUnit;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Cyravex.Plugin;

namespace Desktop.CE.Infrastructure.Rules.Validation
{
    public class MixedModeWithUfXxlowErrorRule : FlagTriggeredRuleBase
    {
        #region Properties

        public override string Name => nameof(MixedModeWithUfXxlowErrorRule);

        public override Guid[] DeviceorGroupTypeGuid => new[] { ControlUnitDeviceType.SizerDeviceTypeId };

        public override ExtensibleGroupType ExtGroupType => null;

        public override Guid RuleId => Guid.Parse("6c3abe01-66f1-11e7-9598-0800200c9a66");

        /// <summary>
        /// The stored property name drops the "Uf" found in the class name; the two are independent
        /// strings.
        /// </summary>
        public override IReadOnlyList<string> RelevantStoragePropertyNames => new[] { "MixedModeWithXxlowError" };

        protected override CalculationResultType Status => CalculationResultType.Error;

        /// <summary>
        /// Shares the ID_DimensioningCriteria title key with the other dimensioning rules.
        /// </summary>
        protected override string Title => "ID_DimensioningCriteria";

        protected override string Description => "ID_CU_MixedMode_Uf_Xxlow";

        #endregion
    }
}
