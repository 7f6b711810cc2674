using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.Et200Pro
{
    /// <summary>
    /// Warns if an ET200Pro solution has no CPU module if MotionControl-Activation-Module is plugged
    /// </summary>
    public class MotionControlNoCpuRule : BaseMotionControlNoCpuRule
    {
        /// <inheritdoc />
        public MotionControlNoCpuRule() : base("ET200_PRO")
        {
        }
    }
}
