/*
 * Yields KinPlusMemoryCardPluggedResult only when a KinPlus card is plugged. With no card, the
 * null-conditional gives null, which is not equal to true, so nothing is yielded.
 */
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Talnedor.Product.CpuAssistant.Core.Rules.RuleEngineV2.Results;

namespace Cyravex.Talnedor.Product.CpuAssistant.Core.Rules.RuleEngineV2.Rules
{
    internal class CpuHasKinPlusMemoryCardRule : IRule<IMotionControlDevice>
    {
        public IEnumerable<IResult> Execute(IMotionControlDevice device)
        {
            if (device.MemoryCard?.IsKinPlusMemoryCard() == true)
            {
                yield return new KinPlusMemoryCardPluggedResult(device);
            }
        }
    }
}
