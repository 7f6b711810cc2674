/*
 * Declares a flag rule for the storage property MaxExtendedOrAdvancedSafetyCountExceededError,
 * reporting Error with the shared title and a safety-count description identifier. It targets
 * control unit and frequency converter device types. Evaluation is inherited from
 * FlagTriggeredRuleBase.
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
	public class MaxExtendedOrAdvancedSafetyCountExceededErrorRule : FlagTriggeredRuleBase
	{
        public override string Name => nameof(MaxExtendedOrAdvancedSafetyCountExceededErrorRule);

        public override Guid[] DeviceorGroupTypeGuid => new[] { Guids4Plugin.ControlUnitDeviceTypeId, Guids4Plugin.FrequencyConverterDeviceTypeId };

		public override ExtensibleGroupType ExtGroupType => null;

		/// <summary>
		/// The literal is parsed on each access, and Guid.Parse throws FormatException if it is
		/// malformed.
		/// </summary>
		public override Guid RuleId => Guid.Parse("6C3B0C1B-66F1-11E7-9598-0800200C9A66");

        public override IReadOnlyList<string> RelevantStoragePropertyNames => ["MaxExtendedOrAdvancedSafetyCountExceededError"];

        protected override CalculationResultType Status => CalculationResultType.Error;

		protected override string Title => "ID_DriveCliqValidationMessage_Title";

		protected override string Description => "ID_DriveCliqValidationErrorMessage_MaxExtendedOrAdvancedSafetyCountExceeded";
	}
}
