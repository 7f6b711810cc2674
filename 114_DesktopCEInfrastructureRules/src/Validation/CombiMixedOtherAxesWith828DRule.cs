using System;
using System.Collections.Generic;
using Desktop.CE.PlugIn.Types.ControlUnit;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Cyravex.Plugin;

namespace Desktop.CE.Infrastructure.Rules.Validation
{
    /// <summary>
    /// Error raised through the flag "CombiMixedOtherAxesWith828DError" on a control unit. It
    /// shares its title key with the other combi rules, so only the description tells them apart in
    /// the output.
    /// </summary>
    public class CombiMixedOtherAxesWith828DRule : FlagTriggeredRuleBase
    {
        /// <summary>
        /// Name of the rule
        /// </summary>
        public override string Name => "CombiMixedOtherAxesWith828DRule";
        /// <summary>
        /// RuleId for CombiMixedOtherAxesWith828DRule
        /// </summary>
        public override Guid RuleId => Guid.Parse("F61AFD68-BFA9-442A-A562-4B9FFA6DFB7B");

        /// <summary>
        /// List of storage property names the rule depends on
        /// </summary>
        public override IReadOnlyList<string> RelevantStoragePropertyNames =>
            new[] { "CombiMixedOtherAxesWith828DError" };

        /// <summary>
        /// List of Guids of device or group types that are considered relevant for this rule
        /// </summary>
        public override Guid[] DeviceorGroupTypeGuid => new[] { ControlUnitDeviceType.SizerDeviceTypeId };
        /// <summary>
        /// Guid of the extensible group type for which the rule is applicable
        /// Null indicates that, rule is not bound to any group
        /// </summary>
        public override ExtensibleGroupType ExtGroupType => null;
        /// <summary>
        /// ResultState
        /// </summary>
        protected override CalculationResultType Status => CalculationResultType.Error;
        /// <summary>
        /// Title
        /// </summary>
        protected override string Title => "Sizer_ID_CombiValidation_Rule_Title";
        /// <summary>
        /// Description
        /// </summary>
        protected override string Description => "Sizer_ID_Validation_CombisDevices_Msg";
    }
}
