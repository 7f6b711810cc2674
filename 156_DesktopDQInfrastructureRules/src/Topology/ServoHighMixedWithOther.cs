/*
 * Declares a flag rule for the storage property ServoHighMixedWithOtherError, with Error severity
 * and the shared title identifier. It applies to control unit and frequency converter device
 * types, and FlagTriggeredRuleBase does the evaluation.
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
	public class ServoHighMixedWithOther : FlagTriggeredRuleBase
	{
        public override string Name => nameof(ServoHighMixedWithOther);

        public override Guid[] DeviceorGroupTypeGuid => new[] { Guids4Plugin.ControlUnitDeviceTypeId, Guids4Plugin.FrequencyConverterDeviceTypeId };

		public override ExtensibleGroupType ExtGroupType => null;

		/// <summary>
		/// new Guid(string) parses the literal like Guid.Parse on every access and throws
		/// FormatException if it is malformed.
		/// </summary>
		public override Guid RuleId { get { return new Guid("19D06B33-2523-4465-94FE-2D7DF8A51AC0"); } }

        public override IReadOnlyList<string> RelevantStoragePropertyNames => ["ServoHighMixedWithOtherError"];

        protected override CalculationResultType Status => CalculationResultType.Error;

		protected override string Title => "ID_DriveCliqValidationMessage_Title";

		protected override string Description => "ID_DriveCliqValidationErrorMessage_ServoHighMixedWithOther";
	}
}
