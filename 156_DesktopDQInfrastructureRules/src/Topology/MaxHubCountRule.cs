/*
 * Declares a flag rule for the storage property MaxHubCountExceededError, reporting Error with the
 * shared title and a hub-count description identifier. It targets control unit and frequency
 * converter device types and inherits its evaluation from FlagTriggeredRuleBase.
 */
using System;
using System.Collections.Generic;
using Desktop.Common.Infrastructure.Commons;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Cyravex.Plugin;
using Shared.Base.GuidPool;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Globalization;

namespace Desktop.DQ.Infrastructure.Rules.Topology
{
	public class MaxHubCountRule : FlagTriggeredRuleBase
	{
        public override string Name => nameof(MaxHubCountRule);

        public override Guid[] DeviceorGroupTypeGuid => new[] { Guids4Plugin.ControlUnitDeviceTypeId, Guids4Plugin.FrequencyConverterDeviceTypeId };

		public override ExtensibleGroupType ExtGroupType => null;

		public override Guid RuleId => Guid.Parse("6C3B0C19-66F1-11E7-9598-0800200C9A66");

        /// <summary>
        /// A single-element collection expression. This name is the only storage property the rule
        /// declares.
        /// </summary>
        public override IReadOnlyList<string> RelevantStoragePropertyNames => ["MaxHubCountExceededError"];

        protected override CalculationResultType Status => CalculationResultType.Error;

		protected override string Title => "ID_DriveCliqValidationMessage_Title";

		protected override string Description => "ID_DriveCliqValidationErrorMessage_MaxHubCount";
	}
}
