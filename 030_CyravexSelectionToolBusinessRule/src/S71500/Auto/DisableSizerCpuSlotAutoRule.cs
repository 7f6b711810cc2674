/*
 * Applies the inherited CPU-slot disabling to S1500 controllers and marks itself done; Then calls
 * DisableCpuSlot directly instead of base.Then().
 */
using Cyravex.Rule;
using Cyravex.SelectionTool.Business.Rules.Base;
using Cyravex.Business.SelectionTool.Model;

namespace Cyravex.SelectionTool.Business.Rules.S71500.Auto
{
    public class DisableSizerCpuSlotAutoRule : BaseDisableSizerCpuSlotAutoRule
    {
        public override void Then()
        {
            DisableCpuSlot();

            MarkAsDone<DisableSizerCpuSlotAutoRule>();
        }

        public override bool When()
        {
            if (!base.When()) return false;

            return IterateDevices(d => DeviceTypes.Controller.S1500 == d.DeviceTypeId);
        }
    }
}
