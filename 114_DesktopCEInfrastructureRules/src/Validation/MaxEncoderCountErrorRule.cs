/*
 * Provides FlagTriggeredRuleBase with the configuration of a sealed, Error-level rule for sizer
 * control unit devices that is tied to the stored property "MaxEncoderCountError".
 */
using System;
using System.Collections.Generic;
using Desktop.CE.PlugIn.Types.ControlUnit;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Cyravex.Plugin;

namespace Desktop.CE.Infrastructure.Rules.Validation
{
    public sealed class MaxEncoderCountErrorRule : FlagTriggeredRuleBase
    {
        #region Properties

        public override string Name => nameof(MaxEncoderCountErrorRule);

        public override Guid[] DeviceorGroupTypeGuid => new[] { ControlUnitDeviceType.SizerDeviceTypeId };

        /// <summary>
        /// ExtGroupType is null, so the rule names no extensible group; DeviceorGroupTypeGuid
        /// carries the only type it is tied to.
        /// </summary>
        public override ExtensibleGroupType ExtGroupType => null;

        public override Guid RuleId => Guid.Parse("4B261C9A-96EE-4359-AE5C-87637161824F");

        public override IReadOnlyList<string> RelevantStoragePropertyNames => new[] { "MaxEncoderCountError" };

        protected override CalculationResultType Status => CalculationResultType.Error;

        protected override string Title => "ID_CU_MaxEncoderCount_Title";

        protected override string Description => "ID_CU_MaxEncoderCount_Message";

        #endregion
    }
}
