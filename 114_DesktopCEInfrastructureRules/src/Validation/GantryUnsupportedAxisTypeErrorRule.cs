/*
 * Configures a FlagTriggeredRuleBase rule on the control unit device type for the storage flag
 * GantryUnsupportedAxisTypeError. It carries Error severity and gantry-specific title and message
 * keys, and every member returns a constant.
 */
using System;
using System.Collections.Generic;
using Desktop.CE.PlugIn.Types.ControlUnit;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Cyravex.Plugin;
using Shared.Base.GuidPool;

namespace Desktop.CE.Infrastructure.Rules.Validation
{
    public class GantryUnsupportedAxisTypeErrorRule : FlagTriggeredRuleBase
    {
        public override string Name => "GantryUnsupportedAxisTypeErrorRule";

        /// <summary>
        /// The GUID text is parsed per access, so it must stay well-formed.
        /// </summary>
        public override Guid RuleId => Guid.Parse("5E70175C-CB29-4BC5-A750-74FFCABDAA28");

        public override IReadOnlyList<string> RelevantStoragePropertyNames =>
            new[] { "GantryUnsupportedAxisTypeError" };

        public override Guid[] DeviceorGroupTypeGuid => new[] { ControlUnitDeviceType.SizerDeviceTypeId };
        /// <summary>
        /// Null binds the rule to no extensible group type.
        /// </summary>
        public override ExtensibleGroupType ExtGroupType => null;
        /// <summary>
        /// Error severity, unlike the Warning used by the coupled drives rule.
        /// </summary>
        protected override CalculationResultType Status => CalculationResultType.Error;
        protected override string Title => "Sizer_ID_Validation_GantryUnsupportedAxisType_Title";
        protected override string Description => "Sizer_ID_Validation_GantryUnsupportedAxisType_Msg";
    }
}
