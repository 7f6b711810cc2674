/*
 * Error rule on DC link groups that is tied to the InsufficientDcLinkCapacitanceError storage
 * property. It supplies FlagTriggeredRuleBase with the group type id, that property name, error
 * severity and the resource keys for title and description.
 */
using Shared.Common.Infrastructure.PropertyNames.DcLink;
using System;
using System.Collections.Generic;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Desktop.DCLink.PlugIn.Types;
using Cyravex.Plugin;

namespace Desktop.DCLink.Infrastructure.Rules.DcLinkCapacitance
{
    /// <summary>
    /// The class is not sealed, so it can be derived from.
    /// </summary>
    public class InsufficientDcLinkCapacitanceErrorRule : FlagTriggeredRuleBase
    {
        public override string Name => GetType().Name;
        
        public override Guid[] DeviceorGroupTypeGuid => [DcLinkGroupType.GroupTypeId];
        
        public override ExtensibleGroupType ExtGroupType => null;
        
        public override Guid RuleId => Guid.Parse("7346D325-074D-4503-9F20-1C8FDC944221");
        
        public override IReadOnlyList<string> RelevantStoragePropertyNames => [DcLinkStoragePropertyNames.InsufficientDcLinkCapacitanceError];
        protected override CalculationResultType Status => CalculationResultType.Error;
        protected override string Title => "Sizer_ID_InsufficientDcLinkCapacitance_ErrorTitle";
        protected override string Description => "Sizer_ID_InsufficientDcLinkCapacitance_ErrorMsg";
    }
}
