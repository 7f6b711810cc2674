/*
 * Configures a FlagTriggeredRuleBase rule for the control unit device type keyed on the storage
 * flag ControlModeValidationError. It carries Error severity and title and message translation
 * keys, with no logic beyond constant members.
 */
using System;
using System.Collections.Generic;
using Desktop.CE.PlugIn.Types.ControlUnit;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Cyravex.Plugin;
using Shared.Base.GuidPool;

namespace Desktop.CE.Infrastructure.Rules.Validation
{
    public class ControlModeErrorRule : FlagTriggeredRuleBase
    {
        public override string Name => GetType().Name;

        public override Guid[] DeviceorGroupTypeGuid => new[] { ControlUnitDeviceType.SizerDeviceTypeId };

        /// <summary>
        /// Null: the rule is not tied to an extensible group type.
        /// </summary>
        public override ExtensibleGroupType ExtGroupType => null;

        /// <summary>
        /// Parsed on each read; the text must remain a valid GUID.
        /// </summary>
        public override Guid RuleId => Guid.Parse("56288157-ED80-4609-90D6-0D6FEAE53F00");

        public override IReadOnlyList<string> RelevantStoragePropertyNames =>
            new[] { "ControlModeValidationError" };
        protected override CalculationResultType Status => CalculationResultType.Error;
        protected override string Title => "ID_DimensioningCriteria";
        protected override string Description => "ID_CU_ControlMethodValidation";
    }
}
