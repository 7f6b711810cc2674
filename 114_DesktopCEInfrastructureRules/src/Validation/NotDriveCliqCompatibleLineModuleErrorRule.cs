/*
 * Configures FlagTriggeredRuleBase for an Error-level rule on sizer control unit devices that
 * reports a line module flagged by the stored property "NotDriveCliqCompatibleLineModuleError".
 */
using System;
using System.Collections.Generic;
using Desktop.CE.PlugIn.Types.ControlUnit;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Cyravex.Plugin;

namespace Desktop.CE.Infrastructure.Rules.Validation
{
    public class NotDriveCliqCompatibleLineModuleErrorRule : FlagTriggeredRuleBase
    {
        #region Properties

        public override string Name => nameof(NotDriveCliqCompatibleLineModuleErrorRule);

        /// <summary>
        /// The rule is attached to the control unit device type, not the line module type, even
        /// though the message concerns a line module.
        /// </summary>
        public override Guid[] DeviceorGroupTypeGuid => new[] { ControlUnitDeviceType.SizerDeviceTypeId };

        public override ExtensibleGroupType ExtGroupType => null;

        public override Guid RuleId => Guid.Parse("1B60F582-0573-4AA9-9235-AE889100D581");

        public override IReadOnlyList<string> RelevantStoragePropertyNames => new[] { "NotDriveCliqCompatibleLineModuleError" };

        protected override CalculationResultType Status => CalculationResultType.Error;

        protected override string Title => "ID_DimensioningCriteria";

        protected override string Description => "ID_ControlUnit_NotDriveCliqCompatible_LineModule_Error_Message";

        #endregion
    }
}
