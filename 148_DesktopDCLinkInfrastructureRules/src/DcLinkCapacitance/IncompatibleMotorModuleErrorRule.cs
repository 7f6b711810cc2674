/*
 * Flag-based error rule on DC link groups. FlagTriggeredRuleBase is given the DC link group type
 * id, the IncompatibleMotorModuleError storage property as the only relevant property, error
 * severity, and resource keys for the title and message text.
 */
using Shared.Common.Infrastructure.PropertyNames.DcLink;
using System;
using System.Collections.Generic;
using Desktop.Common.Infrastructure.Commons.AdapterRulesEngine;
using Desktop.DCLink.PlugIn.Types;
using Cyravex.Plugin;

namespace Desktop.DCLink.Infrastructure.Rules.DcLinkCapacitance
{
    public sealed class IncompatibleMotorModuleErrorRule : FlagTriggeredRuleBase
    {
        public override string Name => GetType().Name;
        
        public override Guid[] DeviceorGroupTypeGuid => [DcLinkGroupType.GroupTypeId];
        
        public override ExtensibleGroupType ExtGroupType => null;
        
        public override Guid RuleId => Guid.Parse("F44BBEB3-4786-498D-8D69-E0FC6FADC1B1");
        
        /// <summary>
        /// A one-element list, so this rule is tied to exactly one stored property name.
        /// </summary>
        public override IReadOnlyList<string> RelevantStoragePropertyNames => [DcLinkStoragePropertyNames.IncompatibleMotorModuleError];
        protected override CalculationResultType Status => CalculationResultType.Error;
        protected override string Title => "Sizer_ID_DcLinkCapacitance_IncompatibleMotorModule_ErrorTitle";
        protected override string Description => "Sizer_ID_DcLinkCapacitance_IncompatibleMotorModule_ErrorMsg";
    }
}
