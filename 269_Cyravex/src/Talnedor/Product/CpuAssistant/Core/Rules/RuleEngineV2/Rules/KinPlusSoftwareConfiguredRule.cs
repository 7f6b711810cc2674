/*
 * Yields KinPlusSoftwareConfiguredResult when the device's CPU contains the fixed article number
 * checked below, and nothing otherwise.
 */
using System.Collections.Generic;
using Cyravex.Business.SelectionTool.RulePrototype;
using Cyravex.Talnedor.Product.CpuAssistant.Core.Rules.RuleEngineV2.Results;

namespace Cyravex.Talnedor.Product.CpuAssistant.Core.Rules.RuleEngineV2.Rules
{
    internal class KinPlusSoftwareConfiguredRule : IRule<IMotionControlDevice>
    {
        public IEnumerable<IResult> Execute(IMotionControlDevice device)
        {
            if (device.Cpu.Contains("6ES7823-0KE01-1AA0"))
            {
                yield return new KinPlusSoftwareConfiguredResult(device);
            }
        }
    }
}
