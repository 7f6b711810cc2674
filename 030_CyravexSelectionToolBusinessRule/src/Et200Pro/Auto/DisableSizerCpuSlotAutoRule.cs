using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.Et200Pro.Auto
{
    /// <summary>
    /// Disables the sizer CPU slot if possible.
    /// </summary>
    public class DisableSizerCpuSlotAutoRule : BaseDisableSizerCpuSlotAutoRule
    {
        /// <summary>
        /// Then function
        /// </summary>
        public override void Then()
        {
            // The slot is disabled before MarkAsDone, so the completion fact is never recorded
            // while the slot is still enabled.
            DisableCpuSlot();

            MarkAsDone<DisableSizerCpuSlotAutoRule>();
        }

        /// <summary>
        /// When function
        /// </summary>
        /// <returns>Returns true if some condition was fullfilled, else returns false</returns>
        public override bool When()
        {
            if (!base.When())
            {
                return false;
            }

            // Only ET200_PRO devices are collected; with none present the rule does not fire and
            // its done marker is never set.
            return IterateDevices(d => "ET200_PRO" == d.DeviceTypeId);
        }
    }
}
