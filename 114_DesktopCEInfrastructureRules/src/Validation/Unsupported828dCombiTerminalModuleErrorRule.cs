/*
 * Configures FlagTriggeredRuleBase for an Error-level rule on sizer control unit devices. It is
 * tied to the stored property "Unsupported828dCombiTerminalModuleError" and reported with
 * dedicated title and message keys.
 */
using System;
using System.Collections.Generic;
using Desktop.CE.PlugIn.Types.ControlUnit;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Cyravex.Plugin;

namespace Desktop.CE.Infrastructure.Rules.Validation
{
    public class Unsupported828dCombiTerminalModuleErrorRule : FlagTriggeredRuleBase
    {
        #region Properties

        public override string Name => nameof(Unsupported828dCombiTerminalModuleErrorRule);

        /// <summary>
        /// Only the control unit device type is listed, so the array has one element.
        /// </summary>
        public override Guid[] DeviceorGroupTypeGuid => new[] { ControlUnitDeviceType.SizerDeviceTypeId };

        public override ExtensibleGroupType ExtGroupType => null;

        /// <summary>
        /// RuleId parses a fixed string each time it is read, so it stays the same across calls and
        /// instances.
        /// </summary>
        public override Guid RuleId => Guid.Parse("19446DE5-97BB-4F63-8D7A-5361CF8A56F8");

        public override IReadOnlyList<string> RelevantStoragePropertyNames => new[] { "Unsupported828dCombiTerminalModuleError" };

        protected override CalculationResultType Status => CalculationResultType.Error;

        protected override string Title => "Sizer_ID_828DCombi_TerminalModule_Non_Compatible_Title";

        protected override string Description => "Sizer_ID_828DCombi_TerminalModule_Non_Compatible_Message";

        #endregion
    }
}
