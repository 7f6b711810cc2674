/*
 * Configures a FlagTriggeredRuleBase rule on the control unit device type that watches the storage
 * flag CombiNotSupportedError. It reports Error severity with its own title and message keys, and
 * every member returns a fixed value.
 */
using System;
using System.Collections.Generic;
using Desktop.CE.PlugIn.Types.ControlUnit;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Cyravex.Plugin;
using Shared.Base.GuidPool;

namespace Desktop.CE.Infrastructure.Rules.Validation
{
    public class CombiNotSupportedErrorRule : FlagTriggeredRuleBase
    {
        /// <summary>
        /// The class is not sealed, so a derived rule would report its own type name here.
        /// </summary>
        public override string Name => GetType().Name;

        public override Guid[] DeviceorGroupTypeGuid => new[] { ControlUnitDeviceType.SizerDeviceTypeId };

        /// <summary>
        /// Null means no extensible group type binds this rule.
        /// </summary>
        public override ExtensibleGroupType ExtGroupType => null;

        /// <summary>
        /// The string is parsed per read; a malformed value throws FormatException.
        /// </summary>
        public override Guid RuleId => Guid.Parse("7EF17133-717B-41C3-8384-6384B611003B");

        public override IReadOnlyList<string> RelevantStoragePropertyNames =>
            new[] { "CombiNotSupportedError" };
        protected override CalculationResultType Status => CalculationResultType.Error;
        protected override string Title => "Sizer_ID_CU_CombiNotSupportedTitle";
        protected override string Description => "Sizer_ID_CU_CombiNotSupportedMessage";

    }
}
