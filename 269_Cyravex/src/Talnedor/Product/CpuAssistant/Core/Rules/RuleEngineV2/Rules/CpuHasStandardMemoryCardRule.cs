/*
 * Yields StandardMemoryCardPluggedResult only for a card that is present and not KinPlus.
 * Comparing to false instead of negating keeps a missing card, which gives null, from counting as
 * standard.
 */
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Talnedor.Product.CpuAssistant.Core.Rules.RuleEngineV2.Results;

namespace Cyravex.Talnedor.Product.CpuAssistant.Core.Rules.RuleEngineV2.Rules
{
    internal class CpuHasStandardMemoryCardRule : IRule<IMotionControlDevice>
    {
        public IEnumerable<IResult> Execute(IMotionControlDevice device)
        {
            if (device.MemoryCard?.IsKinPlusMemoryCard() == false)
            {
                yield return new StandardMemoryCardPluggedResult(device);
            }
        }
    }
}
