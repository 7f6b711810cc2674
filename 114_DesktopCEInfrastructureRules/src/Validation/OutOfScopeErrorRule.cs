/*
 * Configures FlagTriggeredRuleBase for a sealed, Error-level rule on sizer control unit devices,
 * tied to the stored property "OutOfScopeError".
 */
using System;
using System.Collections.Generic;
using Desktop.CE.PlugIn.Types.ControlUnit;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Cyravex.Plugin;

namespace Desktop.CE.Infrastructure.Rules.Validation
{
    public sealed class OutOfScopeErrorRule : FlagTriggeredRuleBase
    {
        #region Properties

        public override string Name => nameof(OutOfScopeErrorRule);

        public override Guid[] DeviceorGroupTypeGuid => new[] { ControlUnitDeviceType.SizerDeviceTypeId };

        public override ExtensibleGroupType ExtGroupType => null;

        public override Guid RuleId => Guid.Parse("67C23011-A54C-42AD-B00E-F69B7723894C");

        public override IReadOnlyList<string> RelevantStoragePropertyNames => new[] { "OutOfScopeError" };

        protected override CalculationResultType Status => CalculationResultType.Error;

        protected override string Title => "ID_DimensioningCriteria";

        /// <summary>
        /// The description key speaks of an unsuitable drive object rather than of scope, so the
        /// message key and the class name do not match word for word.
        /// </summary>
        protected override string Description => "Sizer_ID_ControlUnit_Error_UnsuitableDriveObject_Msg";

        #endregion
    }
}
