/*
 * Error rule for DC link groups tied to the IncompatibleLineModuleError storage property. The
 * overrides give FlagTriggeredRuleBase the DC link group type id, that single property name, the
 * error severity and the resource keys for the title and description.
 */
using Shared.Common.Infrastructure.PropertyNames.DcLink;
using System;
using System.Collections.Generic;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Desktop.DCLink.PlugIn.Types;
using Cyravex.Plugin;

namespace Desktop.DCLink.Infrastructure.Rules.DcLinkCapacitance
{
    public sealed class IncompatibleLineModuleErrorRule : FlagTriggeredRuleBase
    {
        public override string Name => GetType().Name;
        
        public override Guid[] DeviceorGroupTypeGuid => [DcLinkGroupType.GroupTypeId];
        
        /// <summary>
        /// No extensible group type is set, so DeviceorGroupTypeGuid alone selects DC link groups.
        /// </summary>
        public override ExtensibleGroupType ExtGroupType => null;
        
        public override Guid RuleId => Guid.Parse("1AB048ED-4D2C-4D53-AB0B-C6AB5A3A26DD");
        
        public override IReadOnlyList<string> RelevantStoragePropertyNames => [DcLinkStoragePropertyNames.IncompatibleLineModuleError];
        protected override CalculationResultType Status => CalculationResultType.Error;
        protected override string Title => "Sizer_ID_DcLinkCapacitance_IncompatibleLineModule_ErrorTitle";
        protected override string Description => "Sizer_ID_DcLinkCapacitance_IncompatibleLineModule_ErrorMsg";
    }
}
