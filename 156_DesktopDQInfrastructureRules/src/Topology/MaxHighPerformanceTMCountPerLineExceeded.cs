/*
 * Declares a flag rule for the storage property MaxHighPerformanceTMCountPerLineExceededError,
 * with Error severity. It applies to control unit and frequency converter device types and
 * inherits all evaluation from FlagTriggeredRuleBase.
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
	public class MaxHighPerformanceTMCountPerLineExceeded : FlagTriggeredRuleBase
	{
        public override string Name => nameof(MaxHighPerformanceTMCountPerLineExceeded);

        public override Guid[] DeviceorGroupTypeGuid => new[] { Guids4Plugin.ControlUnitDeviceTypeId, Guids4Plugin.FrequencyConverterDeviceTypeId };

		public override ExtensibleGroupType ExtGroupType => null;

		public override Guid RuleId => Guid.Parse("37E7E615-32EC-4E0B-A7ED-1543F969EFFE");

        public override IReadOnlyList<string> RelevantStoragePropertyNames => ["MaxHighPerformanceTMCountPerLineExceededError"];

        protected override CalculationResultType Status => CalculationResultType.Error;

		protected override string Title => "ID_DriveCliqValidationMessage_Title";

		/// <summary>
		/// Unlike the neighbouring topology rules, this description identifier does not follow the
		/// ID_DriveCliqValidationErrorMessage_ pattern.
		/// </summary>
		protected override string Description => "ID_MaxHighPerformanceTMCountPerLine_Error";
	}
}
