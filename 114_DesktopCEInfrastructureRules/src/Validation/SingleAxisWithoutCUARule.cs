/*
 * Configures FlagTriggeredRuleBase for an Error-level rule on sizer control unit devices, tied to
 * the stored property "SingleAxisWithoutCUAError".
 */
using System;
using System.Collections.Generic;
using Desktop.CE.PlugIn.Types.ControlUnit;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Cyravex.Plugin;

namespace Desktop.CE.Infrastructure.Rules.Validation
{
    public class SingleAxisWithoutCUARule : FlagTriggeredRuleBase
    {
        #region Properties

        /// <summary>
        /// nameof gives a compile-time constant, so the name follows any rename of the class.
        /// </summary>
        public override string Name => nameof(SingleAxisWithoutCUARule);

        public override Guid[] DeviceorGroupTypeGuid => new[] { ControlUnitDeviceType.SizerDeviceTypeId };

        public override ExtensibleGroupType ExtGroupType => null;

        public override Guid RuleId => Guid.Parse("ADC5EAA6-B0F3-4E1C-AA05-B3778F9EC276");

        public override IReadOnlyList<string> RelevantStoragePropertyNames => new[] { "SingleAxisWithoutCUAError" };

        protected override CalculationResultType Status => CalculationResultType.Error;

        protected override string Title => "ID_DimensioningCriteria";

        /// <summary>
        /// Only the description key refers to CUA; the title is the shared ID_DimensioningCriteria
        /// key.
        /// </summary>
        protected override string Description => "Sizer_ID_ControlUnit_Error_CUA_Msg";

        #endregion
    }
}
