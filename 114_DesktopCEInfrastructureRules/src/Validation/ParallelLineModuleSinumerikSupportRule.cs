/*
 * Supplies FlagTriggeredRuleBase with the configuration of a sealed, Error-level rule for sizer
 * control unit devices, tied to the stored property "ParallelLineModuleSinumerikSupportError".
 */
using System;
using System.Collections.Generic;
using Desktop.CE.PlugIn.Types.ControlUnit;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Cyravex.Plugin;

namespace Desktop.CE.Infrastructure.Rules.Validation
{
    public sealed class ParallelLineModuleSinumerikSupportRule : FlagTriggeredRuleBase
    {
        #region Properties

        public override string Name => nameof(ParallelLineModuleSinumerikSupportRule);

        public override Guid[] DeviceorGroupTypeGuid => new[] { ControlUnitDeviceType.SizerDeviceTypeId };
       
        public override ExtensibleGroupType ExtGroupType => null;

        public override Guid RuleId => Guid.Parse("2D71341C-376C-44A1-BEF8-B800110A9DB8");

        /// <summary>
        /// Unlike most rules here, the class name has no ErrorRule suffix, though the stored
        /// property ends in Error.
        /// </summary>
        public override IReadOnlyList<string> RelevantStoragePropertyNames => new[] { "ParallelLineModuleSinumerikSupportError" };

        protected override CalculationResultType Status => CalculationResultType.Error;

        /// <summary>
        /// The title and description keys share one prefix and differ only in their last word.
        /// </summary>
        protected override string Title => "Sizer_ID_CU_Suitability_ParallelLineModuleSinumerikSupport_Rule_Title";

        protected override string Description => "Sizer_ID_CU_Suitability_ParallelLineModuleSinumerikSupport_Rule_Description";

        #endregion
    }
}
