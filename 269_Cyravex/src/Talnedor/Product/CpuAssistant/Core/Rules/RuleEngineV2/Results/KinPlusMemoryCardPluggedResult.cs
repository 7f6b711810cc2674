/*
 * CpuHasKinPlusMemoryCardRule yields this for a plugged KinPlus card. MemoryCard is captured at
 * construction, so it still refers to the old card after a later swap.
 */
using Cyravex.Business.SelectionTool.RulePrototype;

namespace Cyravex.Talnedor.Product.CpuAssistant.Core.Rules.RuleEngineV2.Results
{
    internal class KinPlusMemoryCardPluggedResult : IResult
    {
        public KinPlusMemoryCardPluggedResult(IMotionControlDevice device)
        {
            AssociatedObject = device;
            Device = device;
            MemoryCard = device.MemoryCard;
        }

        public IBusinessObject AssociatedObject { get; }
        public IMotionControlDevice Device { get; }
        public IMemoryCard MemoryCard { get; }
    }
}
