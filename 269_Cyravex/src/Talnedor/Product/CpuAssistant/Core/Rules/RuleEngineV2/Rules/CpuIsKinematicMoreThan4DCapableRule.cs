/*
 * Yields CpuIsKinematicMoreThan4DCapableResult when the device's CPU reports 4D-plus kinematic
 * capability, and nothing otherwise. The Cpu property is read directly.
 */
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Talnedor.Product.CpuAssistant.Core.Rules.RuleEngineV2.Results;
using System.Collections.Generic;

namespace Cyravex.Talnedor.Product.CpuAssistant.Core.Rules.RuleEngineV2.Rules
{
    internal class CpuIsKinematicMoreThan4DCapableRule : IRule<IMotionControlDevice>
    {
        public IEnumerable<IResult> Execute(IMotionControlDevice input)
        {
            if (input.Cpu.IsKinematic4DPlusCapable)
            {
                yield return new CpuIsKinematicMoreThan4DCapableResult(input);
            }
        }
    }
}
