/*
 * Configures FlagTriggeredRuleBase for an Error-level rule on sizer control unit devices, tied to
 * the stored property "MaxLineModuleCountExceededError".
 */
using System;
using System.Collections.Generic;
using Desktop.CE.PlugIn.Types.ControlUnit;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Cyravex.Plugin;

namespace Desktop.CE.Infrastructure.Rules.Validation
{
    public class MaxLineModuleCountExceededErrorRule : FlagTriggeredRuleBase
    {
        #region Properties

        public override string Name => nameof(MaxLineModuleCountExceededErrorRule);

        public override Guid[] DeviceorGroupTypeGuid => new[] { ControlUnitDeviceType.SizerDeviceTypeId };

        public override ExtensibleGroupType ExtGroupType => null;

        /// <summary>
        /// The lowercase id string parses to the same value as its uppercase form, since Guid.Parse
        /// ignores case.
        /// </summary>
        public override Guid RuleId => Guid.Parse("6c3ae500-66f1-11e7-9598-0800200c9a66");

        public override IReadOnlyList<string> RelevantStoragePropertyNames => new[] { "MaxLineModuleCountExceededError" };

        protected override CalculationResultType Status => CalculationResultType.Error;

        /// <summary>
        /// ID_DimensioningCriteria is a title key shared with several other rules here; only the
        /// description key sets this rule apart.
        /// </summary>
        protected override string Title => "ID_DimensioningCriteria";

        protected override string Description => "ID_CU_Assignment_MaxLineModuleCountExceeded";

        #endregion
    }
}
