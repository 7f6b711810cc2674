/*
 * Configures FlagTriggeredRuleBase as an Error-level rule for sizer control unit devices. It is
 * keyed on the stored property "InvalidTerminalModuleError" and reported with title and message
 * keys about terminal modules that are not supported.
 */
using System;
using System.Collections.Generic;
using Desktop.CE.PlugIn.Types.ControlUnit;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Cyravex.Plugin;

namespace Desktop.CE.Infrastructure.Rules.Validation
{
    public class InvalidTerminalModuleErrorRule : FlagTriggeredRuleBase
    {
        #region Properties

        /// <summary>
        /// GetType().Name yields the runtime class name, so a subclass of this unsealed class would
        /// report its own name instead.
        /// </summary>
        public override string Name => GetType().Name;

        public override Guid[] DeviceorGroupTypeGuid => new[] { ControlUnitDeviceType.SizerDeviceTypeId };

        public override ExtensibleGroupType ExtGroupType => null;

        public override Guid RuleId => Guid.Parse("61F531B6-4986-4196-901C-739E5F7644F0");

        public override IReadOnlyList<string> RelevantStoragePropertyNames => new[] { "InvalidTerminalModuleError" };

        protected override CalculationResultType Status => CalculationResultType.Error;

        protected override string Title => "ID_Validation_TerminalModulesNotSupportedTitle";

        protected override string Description => "ID_Validation_TerminalModulesNotSupportedMessage";

        #endregion
    }
}
