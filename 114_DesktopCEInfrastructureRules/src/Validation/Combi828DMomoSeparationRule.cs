/*
 * Configures a FlagTriggeredRuleBase rule on the control unit device type for the storage flag
 * Combi828DMomoSeparatedError. It reports Error severity with the shared combi validation title
 * key and a separation-specific message key. Each member is a constant, with no computation.
 */
using System;
using System.Collections.Generic;
using Desktop.CE.PlugIn.Types.ControlUnit;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Cyravex.Plugin;
using Shared.Base.GuidPool;

namespace Desktop.CE.Infrastructure.Rules.Validation
{
    public class Combi828DMomoSeparationRule : FlagTriggeredRuleBase
    {
        public override string Name => "Combi828DMomoSeparationRule";
        public override Guid[] DeviceorGroupTypeGuid => new Guid[] { ControlUnitDeviceType.SizerDeviceTypeId };
        /// <summary>
        /// Null leaves the rule unbound to any extensible group type.
        /// </summary>
        public override ExtensibleGroupType ExtGroupType => null;
        /// <summary>
        /// Parsed on each access, so a malformed GUID string would throw here.
        /// </summary>
        public override Guid RuleId => Guid.Parse("00C20AC7-3776-4A1E-826A-92816EC6BFEE");

        public override IReadOnlyList<string> RelevantStoragePropertyNames =>
            new[] { "Combi828DMomoSeparatedError" };
        /// <summary>
        /// Error rather than Warning severity.
        /// </summary>
        protected override CalculationResultType Status => CalculationResultType.Error;
        protected override string Title => "Sizer_ID_CombiValidation_Rule_Title";
        protected override string Description => "Sizer_ID_CombiValidation_828DMomoSeparation";
    }
}
