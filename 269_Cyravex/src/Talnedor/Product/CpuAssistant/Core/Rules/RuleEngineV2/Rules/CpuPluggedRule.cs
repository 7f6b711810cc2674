/*
 * Yields CpuPluggedResult when the device reports a plugged CPU, and yields an empty sequence
 * otherwise.
 */
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Talnedor.Product.CpuAssistant.Core.Rules.RuleEngineV2.Results;

namespace Cyravex.Talnedor.Product.CpuAssistant.Core.Rules.RuleEngineV2.Rules
{
    internal class CpuPluggedRule : IRule<IMotionControlDevice>
    {
        public IEnumerable<IResult> Execute(IMotionControlDevice device)
        {
            if (device.HasPluggedCpu())
            {
                yield return new CpuPluggedResult(device);
            }
        }
    }
}
