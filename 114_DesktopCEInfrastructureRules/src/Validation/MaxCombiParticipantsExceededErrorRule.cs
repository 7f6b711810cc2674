/*
 * Sets up FlagTriggeredRuleBase for an Error-level rule on sizer control unit devices that watches
 * the stored property "MaxCombiParticipantsExceededError".
 */
using System;
using System.Collections.Generic;
using Desktop.CE.PlugIn.Types.ControlUnit;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Cyravex.Plugin;

namespace Desktop.CE.Infrastructure.Rules.Validation
{
    public class MaxCombiParticipantsExceededErrorRule : FlagTriggeredRuleBase
    {
        #region Properties

        public override string Name => nameof(MaxCombiParticipantsExceededErrorRule);

        public override Guid[] DeviceorGroupTypeGuid => new[] { ControlUnitDeviceType.SizerDeviceTypeId };

        public override ExtensibleGroupType ExtGroupType => null;

        public override Guid RuleId => Guid.Parse("8147127C-F1ED-416B-AD63-CDA1D8C39805");

        /// <summary>
        /// Each read of RelevantStoragePropertyNames builds a new one-element array.
        /// </summary>
        public override IReadOnlyList<string> RelevantStoragePropertyNames => new[] { "MaxCombiParticipantsExceededError" };

        protected override CalculationResultType Status => CalculationResultType.Error;

        /// <summary>
        /// The title key is a general combi validation key, while the description key names this
        /// specific participant limit.
        /// </summary>
        protected override string Title => "Sizer_ID_CombiValidation_Rule_Title";

        protected override string Description => "Sizer_ID_MaxCombiParticipantsExceededErrorRule_Message";

        #endregion
    }
}
