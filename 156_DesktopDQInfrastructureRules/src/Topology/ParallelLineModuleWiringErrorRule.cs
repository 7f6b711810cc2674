/*
 * Declares a sealed flag rule for the storage property ParallelLineModuleWiringError, with Error
 * severity and the shared title identifier. It inherits its evaluation from FlagTriggeredRuleBase.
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
	public sealed class ParallelLineModuleWiringErrorRule : FlagTriggeredRuleBase
    {
        public override string Name => nameof(ParallelLineModuleWiringErrorRule);

        /// <summary>
        /// Only the control unit device type is listed here. The other topology rules also list the
        /// frequency converter type.
        /// </summary>
        public override Guid[] DeviceorGroupTypeGuid => new[] { Guids4Plugin.ControlUnitDeviceTypeId };

        public override ExtensibleGroupType ExtGroupType => null;

        public override Guid RuleId => Guid.Parse("B8DE8E45-35A2-4B6A-B947-E55089D6EC51");

        public override IReadOnlyList<string> RelevantStoragePropertyNames => ["ParallelLineModuleWiringError"];

        protected override CalculationResultType Status => CalculationResultType.Error;

        protected override string Title => "ID_DriveCliqValidationMessage_Title";

        protected override string Description => "Sizer_ID_DriveCliqValidationErrorMessage_ParallelLineModule_Wiring";
    }
}
