/*
 * Binds the shared motion-control-without-CPU check to the ET200_SP device type id.
 */
using Cyravex.SelectionTool.Business.Rules.Base;

namespace Cyravex.SelectionTool.Business.Rules.ET200_SP
{
    public class MotionControlNoCpuRule : BaseMotionControlNoCpuRule
    {
        public MotionControlNoCpuRule() : base("ET200_SP")
        {
        }
    }
}
