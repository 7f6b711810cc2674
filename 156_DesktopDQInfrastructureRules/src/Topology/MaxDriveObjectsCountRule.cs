/*
 * Declares a flag rule for the storage property MaxDriveObjectsCountExceededError, with Error
 * severity and shared title identifiers. It applies to control unit and frequency converter device
 * types and leaves all evaluation to FlagTriggeredRuleBase.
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
	public class MaxDriveObjectsCountRule : FlagTriggeredRuleBase
	{
        public override string Name => nameof(MaxDriveObjectsCountRule);

        public override Guid[] DeviceorGroupTypeGuid => new[] { Guids4Plugin.ControlUnitDeviceTypeId, Guids4Plugin.FrequencyConverterDeviceTypeId };

		public override ExtensibleGroupType ExtGroupType => null;

		public override Guid RuleId => Guid.Parse("6C3B0C17-66F1-11E7-9598-0800200C9A66");

        /// <summary>
        /// This key, the RuleId and the description are the only values that set this rule apart
        /// from the per-line drive object rule.
        /// </summary>
        public override IReadOnlyList<string> RelevantStoragePropertyNames => ["MaxDriveObjectsCountExceededError"];

        protected override CalculationResultType Status => CalculationResultType.Error;

		protected override string Title => "ID_DriveCliqValidationMessage_Title";

		protected override string Description => "ID_DriveCliqValidationErrorMessage_MaxDriveObjectsCount";
	}
}
