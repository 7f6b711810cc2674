/*
 * Declares a flag rule by handing FlagTriggeredRuleBase four things: the storage property
 * MaxDriveObjectsCountPerLineExceededError, Error severity, and the title and description
 * identifiers. It applies to control unit and frequency converter device types. No evaluation
 * logic is overridden here.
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
    public class MaxDriveObjectsCountPerLineRule : FlagTriggeredRuleBase
    {
        public override string Name => nameof(MaxDriveObjectsCountPerLineRule);

        /// <summary>
        /// A fresh array is created on each access, so one caller changing its copy does not affect
        /// another caller.
        /// </summary>
        public override Guid[] DeviceorGroupTypeGuid => new[] { Guids4Plugin.ControlUnitDeviceTypeId, Guids4Plugin.FrequencyConverterDeviceTypeId };

        public override ExtensibleGroupType ExtGroupType => null;

        public override Guid RuleId => Guid.Parse("6C3B0C18-66F1-11E7-9598-0800200C9A66");

        public override IReadOnlyList<string> RelevantStoragePropertyNames => ["MaxDriveObjectsCountPerLineExceededError"];

        protected override CalculationResultType Status => CalculationResultType.Error;

        protected override string Title => "ID_DriveCliqValidationMessage_Title";

        protected override string Description => "ID_DriveCliqValidationErrorMessage_MaxDriveObjectsCountPerLine";
    }
}
