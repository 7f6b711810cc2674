/*
 * Error rule for DC link groups that is driven by a stored flag. It points FlagTriggeredRuleBase
 * at the DC link group type and at the ExcessCapacitorModulesError storage property, and supplies
 * the error severity and the resource keys for the title and message.
 */
using Shared.Common.Infrastructure.PropertyNames.DcLink;
using System;
using System.Collections.Generic;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Desktop.DCLink.PlugIn.Types;
using Cyravex.Plugin;

namespace Desktop.DCLink.Infrastructure.Rules.DcLinkCapacitance
{
    public sealed class ExcessCapacitorModulesErrorRule : FlagTriggeredRuleBase
    {
        public override string Name => GetType().Name;
        
        public override Guid[] DeviceorGroupTypeGuid => [DcLinkGroupType.GroupTypeId];
        
        /// <summary>
        /// Null here, so the group type is given only through DeviceorGroupTypeGuid.
        /// </summary>
        public override ExtensibleGroupType ExtGroupType => null;
        
        public override Guid RuleId => Guid.Parse("F042186C-3240-474A-AC1B-4DCD4346D471");
        
        public override IReadOnlyList<string> RelevantStoragePropertyNames => [DcLinkStoragePropertyNames.ExcessCapacitorModulesError];
        protected override CalculationResultType Status => CalculationResultType.Error;
        protected override string Title => "Sizer_ID_DcLinkCapacitance_ExcessCapacitorModules_ErrorTitle";
        protected override string Description => "Sizer_ID_DcLinkCapacitance_ExcessCapacitorModules_ErrorMsg";
    }
}
