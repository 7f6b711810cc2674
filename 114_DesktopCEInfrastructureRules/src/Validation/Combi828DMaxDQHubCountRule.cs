/*
 * Configures a FlagTriggeredRuleBase rule for the control unit device type around the storage flag
 * Combi828DMaxDQHubCountExceededError. It fixes an Error severity, a shared combi validation title
 * key and its own message key. Every member returns a constant, and the rule has no logic of its
 * own.
 */
using System;
using System.Collections.Generic;
using Desktop.CE.PlugIn.Types.ControlUnit;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Cyravex.Plugin;
using Shared.Base.GuidPool;

namespace Desktop.CE.Infrastructure.Rules.Validation
{
    public sealed class Combi828DMaxDQHubCountRule : FlagTriggeredRuleBase
    {
        public override string Name => "Combi828DMaxDQHubCountRule";
        public override Guid[] DeviceorGroupTypeGuid => new Guid[] { ControlUnitDeviceType.SizerDeviceTypeId };
        /// <summary>
        /// Null means the rule is not bound to any extensible group type.
        /// </summary>
        public override ExtensibleGroupType ExtGroupType => null;
        /// <summary>
        /// The GUID text is parsed on every read; it must stay well-formed or the getter throws
        /// FormatException.
        /// </summary>
        public override Guid RuleId => Guid.Parse("D51275CA-1B80-44E7-9D18-20D3DE99A4C3");

        /// <summary>
        /// A new one-element array is created on each access.
        /// </summary>
        public override IReadOnlyList<string> RelevantStoragePropertyNames =>
            new[] { "Combi828DMaxDQHubCountExceededError" };
        protected override CalculationResultType Status => CalculationResultType.Error;
        protected override string Title => "Sizer_ID_CombiValidation_Rule_Title";
        protected override string Description => "Sizer_ID_CU_828DCombi_MaxDQHubCountExceeded_Message";
    }
}
