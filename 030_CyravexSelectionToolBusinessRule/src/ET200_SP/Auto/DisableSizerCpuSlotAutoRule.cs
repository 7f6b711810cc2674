/*
 * Auto rule that disables the CPU slot once the base conditions hold and IterateDevices accepts
 * ET200_SP devices. It records completion with MarkAsDone, which other rules can query through
 * IsDone.
 */
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP.Auto
{
    public class DisableSizerCpuSlotAutoRule : BaseDisableSizerCpuSlotAutoRule
    {
        public override void Then()
        {
            DisableCpuSlot();

            this.MarkAsDone<DisableSizerCpuSlotAutoRule>();

        }

        public override bool When()
        {
            var baseWhen = base.When();
            if (!baseWhen)
            {
                return false;
            }
            return IterateDevices(d => "ET200_SP" == d.DeviceTypeId);
        }
    }
}
