/*
 * Limits the base slot-assignment rule to S7_1500 devices. Because of &&, devices are only
 * iterated when the base When passes. Then marks the rule done after the base work.
 */
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.S71500.Auto
{
    public class SetSlotsForModuleAutoRule : SetSlotsForModuleAutoRuleBase
    {
        public override bool When()
        {
            return base.When() &&
                   IterateDevices(d => "S7_1500" == d.DeviceTypeId);
        }
        
        public override void Then()
        {
            base.Then();
            this.MarkAsDone<SetSlotsForModuleAutoRule>();
        }
    }
}
